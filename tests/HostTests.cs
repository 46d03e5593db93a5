/*
 * Runs the console host in-process by swapping Console.In for a string of command lines and
 * Console.Out for a StringWriter. The tests then check the printed text and the game state the
 * host leaves behind. The assembly attribute turns off xUnit parallel runs, since every test
 * shares the console and the game singletons. NewGame is the command sequence that walks through
 * the new-game screens.
 */
using System;
using Object = UnityEngine.Object;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostTests
{
	/// <summary>Runs the host on the given commands and returns what it printed.</summary>
	public static string RunHost(string commands)
	{
		var input = Console.In;
		var output = Console.Out;
		var printed = new StringWriter();
		try
		{
			Console.SetIn(new StringReader(commands));
			Console.SetOut(printed);
			Program.Main();
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
		}
		return printed.ToString();
	}

	[Fact]
	public void StartBootsAndAnswersCommands()
	{
		// Main stops at quit, so the trailing show prints nothing and the output stays at three
		// lines.
		string printed = RunHost("wait 1\nbogus\nquit\nshow\n");
		Assert.StartsWith("ready", printed);
		Assert.Contains("unknown command: bogus", printed);
		Assert.DoesNotContain("error", printed);
		Assert.Equal(3, printed.Trim().Split('\n').Length);
	}

	/// <summary>
	/// This sequence is replayed before later commands, so those commands run in a started game.
	/// </summary>
	const string NewGame = "open CreateSchool\nclick FinishBtn\nclick ConfirmBtn\nclick YesBtn\nkey Return\nkey Return\n";

	[Fact]
	public void NewGameScreenKeepsOneNatureAndTheDefaultSchoolName()
	{
		// The existing UI root is destroyed so the host builds its own.
		Object.Destroy(UIManager.Instance.gameObject);
		string printed = RunHost("open CreateSchool\nclick NatureList/2\nclick NatureList/4\nshow\nclick FinishBtn\nclick ConfirmBtn\nshow\nquit\n");
		// Clicking nature 2 and then 4 leaves only 4 on. Distinct folds the repeats that the two
		// show commands print.
		Assert.Equal(new[] { "  NatureList/4: on" }, printed.Split('\n').Where(line => line.StartsWith("  NatureList/") && line.EndsWith(": on")).Distinct());
		Assert.Contains("[Prompt]", printed);
	}

	[Fact]
	public void DialogOpenedByTheHostAnswersItsTrigger()
	{
		TestGame.NewGame();
		Object.Destroy(UIManager.Instance.gameObject);
		// The dialog ID picks the trigger run by its button. 0_nobody leaves the player at the new
		// game's gate, while 0_welcome moves the player to the town inn.
		RunHost(NewGame + "open Dialog 0_nobody 嗯 好\nclick ButtonList/0\nquit\n");
		Assert.False(UIManager.Instance.OpenPanels.Any(p => p.PanelID == (int)PanelEnum.Dialog));
		Assert.Equal(("initialmap0", "gate"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
		string printed = RunHost("open Dialog 0_welcome 欢迎 好\nshow\nclick ButtonList/0\nquit\n");
		Assert.Contains("  TitleText: 欢迎\n", printed);
		Assert.Contains("  ButtonList/0/Text: 好\n", printed);
		Assert.False(UIManager.Instance.OpenPanels.Any(p => p.PanelID == (int)PanelEnum.Dialog));
		Assert.Equal(("town", "inn"), (MapModel.Instance.mUserData.CurMapID, MapModel.Instance.mUserData.CurRegionID));
	}

	[Fact]
	public void CharactersAndTechniquesOpenAsArguments()
	{
		TestGame.NewGame();
		Object.Destroy(UIManager.Instance.gameObject);
		RunHost(NewGame + "quit\n");
		var leader = CharacterModel.Instance.GetLeader();
		// Index 0 of the player list is the leader, so index 1 is the first disciple.
		var disciple = CharacterModel.Instance.GetChrByID(CharacterModel.Instance.mUserData.PlayerChrIDList[1]);
		leader.MartialSkills["taiji"] = new MartialSkillData { ID = "taiji", Lvl = 5 };
		// "chr:" passes a character object. An unknown ID prints an error line, and the next
		// command still runs.
		string printed = RunHost($"open DiscipleToolTip chr:{disciple.ID} true false\nshow\nopen DiscipleToolTip chr:99999 true false\nopen MartialDetail {leader.ID} taiji\nshow\nopen MartialDetail {disciple.ID} basic1\nshow\nquit\n");
		Assert.Contains("  StaminaText: 10\n", printed);
		Assert.Contains($"  ChrNameText: {disciple.GetName()}\n  PosText: 云门山山门\n  StatusText: 空闲\n  RankText: 不入流\n", printed);
		Assert.Contains("no such character: 99999\nopened MartialDetail", printed);
		Assert.Contains("  MartialNameText: <color=#00ff00>太极拳</color>\n  MartialDescText: 以柔克刚\n  MartialGradeText: 中乘\n  MartialTypeText: 拳掌\n", printed);
		Assert.Contains("  EffectRoot/0/Desc: （1重解锁）伤害提高五成，冷却3回合\n", printed);
		Assert.Contains("  MoveRoot/0/Name: <color=#00ffff>揽雀尾</color>\n", printed);
		Assert.Contains("  MartialNameText: <color=#ffffff>基本指爪</color>\n", printed);
		Assert.Contains("  MartialTypeText: 指爪\n", printed);
		// An unknown character ID given to MartialDetail falls back to the leader. Reflection
		// reads the panel's private Chr field to show this.
		var sheet = UIManager.Instance.OpenUnique(PanelEnum.MartialDetail, 99999, "taiji");
		Assert.Equal(leader, typeof(MartialDetailUI).GetField("Chr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sheet.GetComponent<MartialDetailUI>()));
	}
}
