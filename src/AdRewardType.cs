/// <summary>
/// Two ad reward kinds numbered from one, so zero matches neither.
/// </summary>
public enum AdRewardType
{
	rewardMovieAds_MainPresetAndProps = 1,
	rewardMovieAds_HeadAndHands = 2
}
