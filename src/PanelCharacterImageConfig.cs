/*
 * Builds one row per image part from CharacterModel's game data once, in Init. Show takes the set
 * to edit and the callback from args, then draws. Every step changes the stored set and redraws
 * all of the values.
 */
using System;

/// <summary>
/// Edits a portrait set: each part's row steps through that part's choices (PrevBtn, NextBtn);
/// ConfirmBtn closes and calls back with the set, CancelBtn closes without.
/// </summary>
public class PanelCharacterImageConfig : PanelBase
{
	public ItemList PartList;

	private CharacterImageSet mImageSet;

	private Action<CharacterImageSet> mCallback;

	public override void Init(params object[] args)
	{
		mContainer["ConfirmBtn"].SetButtonOnClick(OnConfirm);
		mContainer["CancelBtn"].SetButtonOnClick(OnCancel);
		PartList.Init();
		for (int i = 0; i < SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.ImagePartAppearances.Count; i++)
		{
			// A per-iteration copy, so each row's lambdas step their own part rather than the
			// final loop value.
			int index = i;
			var item = mContainer[PartList.InstantiateItem()];
			item["Name"].TextMeshProUGUI.text = LocalizationManager.Instance.FormatTextID("ImagePart", i);
			item["PrevBtn"].SetButtonOnClick(() => Step(index, -1));
			item["NextBtn"].SetButtonOnClick(() => Step(index, 1));
		}
	}

	public override void Show(params object[] args)
	{
		mImageSet = (CharacterImageSet)args[0];
		mCallback = (Action<CharacterImageSet>)args[1];
		Draw();
	}

	private void Step(int part, int step)
	{
		int count = SingletonMonoBehaviour<CharacterModel>.Instance.mGameData.ImagePartAppearances[part].Count;
		// Adding count first keeps the result non-negative: with 5 choices, 0 minus 1 gives 4, and
		// 4 plus 1 gives 0.
		mImageSet.Parts[part] = (mImageSet.Parts[part] + step + count) % count;
		Draw();
	}

	private void Draw()
	{
		for (int i = 0; i < PartList.Count; i++)
			mContainer[PartList.GetItem(i)]["Value"].TextMeshProUGUI.text = mImageSet.Parts[i].ToString();
	}

	public override void OnConfirm()
	{
		SingletonMonoBehaviour<UIManager>.Instance.Close(this);
		mCallback(mImageSet);
	}
}
