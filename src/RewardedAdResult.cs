/// <summary>
/// How an AdMob rewarded video ended, handed to the handler of AdsManager.ShowAdmobRewardedVideo.
/// </summary>
public enum RewardedAdResult
{
    Finished,
    Skipped,
    Failed
}
