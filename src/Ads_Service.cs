/*
 * Wraps Unity Ads playback for the game. Awake publishes the component as Instance, so Menu and
 * the shop can reach it. ShowAd plays an interstitial only while TimeHelper.Instance.AdsOff is
 * false. The two rewarded paths act only when the result is Finished: one continues the run
 * through Menu.Instance.Continue, and the other pays videoReward supplies and updates the shop.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads_Service : MonoBehaviour
{
    public static Ads_Service Instance;

    public string interstitialPlacement = "video";
    public string rewardedPlacement = "rewardedVideo";
    public int videoReward = 100;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAd()
    {
        if (!TimeHelper.Instance.AdsOff)
        {
            Advertisement.Show(interstitialPlacement);
        }
    }

    public bool RewardReady()
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            // Skipped or failed ads leave the run as it is.
            if (result == ShowResult.Finished)
            {
                Menu.Instance.Continue();
            }
        };
        Advertisement.Show(rewardedPlacement, options);
    }

    public void FreeRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                // The supplies are added first and the video count saved next, before the label
                // and the shop's video check are refreshed from the new values.
                Statistics.Stats.UpdateCurrency(Statistics.Stats.GetCurrency() + videoReward);
                TimeHelper.Instance.timesShopVideo++;
                TimeHelper.Instance.SaveTimeHelper();
                SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
                ShopManager.instance.CallVideoCheck();
            }
        };
        Advertisement.Show(rewardedPlacement, options);
    }
}
