/// <summary>
/// Keys for the timestamps in ChrSocialData.TimeMap: NextTravel is 0 and Mourning is 1.
/// </summary>
public enum SocialTimeEnum
{
	NextTravel,
	Mourning,
}
