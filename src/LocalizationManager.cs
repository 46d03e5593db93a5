using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Resolves text IDs through the text table in data/Text/Texts.json and fills "{n}" placeholders.
/// </summary>
public class LocalizationManager : Singleton<LocalizationManager>
{
	private static readonly Regex sFormatItemRegex = new Regex(@"\{(\d+)\}");

	private Dictionary<string, string> mTextMap;

	public string GetText(string id)
	{
		if (mTextMap == null)
			mTextMap = Singleton<DataManager>.Instance.Load<Dictionary<string, string>>("Text/Texts", DataType.Game) ?? new Dictionary<string, string>();
		if (id != null && mTextMap.TryGetValue(id, out var text))
			return text;
		return id;
	}

	/// <summary>
	/// Replaces each "{n}" with the n-th argument; other braces are left as they are. A float
	/// reads as in the engine's runtime, to seven significant digits (50000 * 0.001f is 50).
	/// </summary>
	public string Format(string format, params object[] args)
	{
		if (string.IsNullOrEmpty(format) || args == null || args.Length == 0)
			return format;
		return sFormatItemRegex.Replace(format, m =>
		{
			int index = int.Parse(m.Groups[1].Value);
			return index < args.Length ? (args[index] is float f ? f.ToString("G7") : args[index]?.ToString() ?? "") : m.Value;
		});
	}

	/// <summary>
	/// The texts of one object, stored under Localization/&lt;type&gt;/&lt;id&gt;.
	/// </summary>
	public LanguageData LoadLanguageData(int type, string id, DataType dataType, ulong modID)
	{
		return Singleton<DataManager>.Instance.Load<LanguageData>(GameDataDirType.Localization + "/" + type + "/" + id, dataType, null, modID);
	}

	public void SaveLanguageData(int type, string id, LanguageData data, ulong modID)
	{
		var dataType = Custom.Distribution.ModManager.GetDataTypeByModID(modID);
		Singleton<DataManager>.Instance.Save(GameDataDirType.Localization + "/" + type + "/" + id, data, dataType, null, modID);
	}

	public string FormatTextID(string id, params object[] args)
	{
		return Format(GetText(id), args);
	}

	/// <summary>
	/// The name parts in data/Text/Names.json: surnames, and personal names by gender.
	/// </summary>
	public class NameData
	{
		public List<string> Surnames = new List<string>();
		public Dictionary<int, List<string>> PersonalNames = new Dictionary<int, List<string>>();
	}

	private NameData mNameData;

	private NameData Names => mNameData = mNameData ?? Singleton<DataManager>.Instance.Load<NameData>("Text/Names", DataType.Game) ?? new NameData();

	public string GenerateSurname()
	{
		return Names.Surnames.GetRandomValue();
	}

	public string GeneratePersonalName(int gender)
	{
		return Names.PersonalNames.TryGetValue(gender, out var names) ? names.GetRandomValue() : Names.PersonalNames[0].GetRandomValue();
	}

	/// <summary>
	/// The number in Chinese numerals, such as 二十三 for 23 (below 10000).
	/// </summary>
	public string GetChineseNumber(int number)
	{
		const string digits = "零一二三四五六七八九", units = "千百十";
		if (number < 10)
			return digits[System.Math.Max(number, 0)].ToString();
		var text = new System.Text.StringBuilder();
		bool zero = false;
		for (int i = 0, div = 1000; div > 0; i++, div /= 10)
		{
			int d = number / div % 10;
			if (d == 0)
			{
				zero = text.Length > 0;
				continue;
			}
			if (zero)
				text.Append('零');
			zero = false;
			if (!(d == 1 && div == 10 && text.Length == 0))
				text.Append(digits[d]);
			if (div > 1)
				text.Append(units[i]);
		}
		return text.ToString();
	}

	/// <summary>
	/// Writes the number with the unit 万 (ten thousand) or 亿 (a hundred million) once it reaches
	/// it: 12000 becomes "1.2万".
	/// </summary>
	public void FormatNumberWithChineseUnit(TMPro.TextMeshProUGUI text, int number)
	{
		text.text = number >= 100000000 ? (number / 100000000f).ToString("0.#") + "亿"
			: number >= 10000 ? (number / 10000f).ToString("0.#") + "万" : number.ToString();
	}

	public string GetAgeDesc(int age)
	{
		return FormatTextID("AgeDesc", age);
	}

	/// <summary>
	/// The placeholder that Format fills with argument k.
	/// </summary>
	public string GetFormatItem(int k)
	{
		return "{" + k + "}";
	}
}
