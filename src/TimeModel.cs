using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game time in minutes. It runs with the frame loop (one quarter, 15 minutes, per second); each new
/// quarter broadcasts "Time.UpdateQuarter" and fires the time events of the triggers. A day has 96
/// quarters, a month 30 days, a year 12 months.
/// </summary>
public class TimeModel : ModelBase<TimeModel>, IModel
{
	public const int QuarterMinutes = 15;

	public const int QuartersPerDay = 96;

	public const float MinutesPerSecond = 15;

	private TimeUserData mUserData;

	private double mMinuteFraction;

	public int TotalMinutes => mUserData != null ? mUserData.TotalMinutes : 0;

	public int TotalQuarters => TotalMinutes / QuarterMinutes;

	/// <summary>
	/// A date written as year*1000000 + month*10000 + day*100 + quarter of the day (year, month and
	/// day from 1) as a count of quarters from the start.
	/// </summary>
	public int CalcTotalQuarters(int time)
	{
		int year = time / 1000000, month = time / 10000 % 100, day = time / 100 % 100, quarter = time % 100;
		return (((year - 1) * 12 + month - 1) * 30 + day - 1) * QuartersPerDay + quarter;
	}

	/// <summary>
	/// "第Y年M月D日" for a time in minutes.
	/// </summary>
	public string ConvertToShortChineseDate(int time)
	{
		int days = time / (QuarterMinutes * QuartersPerDay);
		return Singleton<LocalizationManager>.Instance.Format("第{0}年{1}月{2}日", days / 360 + 1, days / 30 % 12 + 1, days % 30 + 1);
	}

	private void Update()
	{
		if (mUserData == null)
			return;
		mMinuteFraction += Time.deltaTime * MinutesPerSecond;
		int minutes = (int)(mMinuteFraction + 1e-4);
		mMinuteFraction -= minutes;
		for (int i = 0; i < minutes; i++)
		{
			mUserData.TotalMinutes++;
			if (mUserData.TotalMinutes % QuarterMinutes == 0)
				OnNewQuarter();
		}
	}

	private void OnNewQuarter()
	{
		EventDispatcher.Broadcast("Time.UpdateQuarter");
		var context = SingletonMonoBehaviour<ContextModel>.Instance.GetContext();
		SingletonMonoBehaviour<TriggerModel>.Instance.TriggerEvent(CustomFunctionType.TimeEvent, context);
		SingletonMonoBehaviour<TriggerModel>.Instance.TriggerEvent(CustomFunctionType.ElapsedTimeEvent, context);
		SingletonMonoBehaviour<ContextModel>.Instance.Recycle(context);
	}

	void IModel.InitModel(ILogService logService)
	{
		mName = "Time";
	}

	void IModel.LoadUserData(string path, List<ulong> srcModList, List<ulong> newModList)
	{
		mMinuteFraction = 0;
		mUserData = LoadUserData<TimeUserData>(path);
	}

	void IModel.UnloadUserData()
	{
		mUserData = null;
	}

	void IModel.SaveGame(string path)
	{
		SaveUserData(path, mUserData);
	}
}
