using System;
using System.IO;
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
		string printed = RunHost("wait 1\nbogus\nquit\nshow\n");
		Assert.StartsWith("ready", printed);
		Assert.Contains("unknown command: bogus", printed);
		Assert.DoesNotContain("error", printed);
		Assert.Equal(3, printed.Trim().Split('\n').Length);
	}
}
