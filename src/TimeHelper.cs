/*
 * Gives one daily prize per calendar day and keeps the prize cycle, an ads flag and a shop video
 * count in PlayerPrefs. Awake restores the obtained flags by list index. Start then compares today
 * with LastPrizeDay and, on a new day, marks the first unobtained prize, credits it through
 * GivePrize and saves. Once every prize is obtained, the cycle starts again at the first one.
 */
using System;
using UnityEngine;

public class TimeHelper : MonoBehaviour
{
    public static TimeHelper Instance;

    public PrizeManager prizeManager; // the week's prizes
    public bool AdsOff;
    public int timesShopVideo;

    void Awake()
    {
        Instance = this;
        AdsOff = PlayerPrefs.GetInt("AdsOff", 0) == 1;
        timesShopVideo = PlayerPrefs.GetInt("TimesShopVideo", 0);
        // Flags are stored under Prize0, Prize1 and so on by list position, so reordering prizes
        // in the inspector changes which ones count as obtained. prizeManager must be assigned.
        for (int i = 0; i < prizeManager.prizesList.Count; i++)
        {
            prizeManager.prizesList[i].obtained = PlayerPrefs.GetInt("Prize" + i, 0) == 1;
        }
    }

    void Start()
    {
        // yyyyMMdd digits read as an int keep calendar order, so a later day always gives a larger
        // number.
        int today = int.Parse(DateTime.Today.ToString("yyyyMMdd"));
        if (PlayerPrefs.GetInt("LastPrizeDay", 0) >= today)
            return;

        // The shop video count lasts one day and is cleared only here, on the first run of a new
        // day.
        timesShopVideo = 0;
        DailyPrize daily = prizeManager.prizesList.Find(p => !p.obtained);
        if (daily == null) // the week is over, it starts again
        {
            foreach (DailyPrize p in prizeManager.prizesList)
            {
                p.obtained = false;
            }
            // The list must hold at least one prize: with an empty list Find gives null and this
            // index throws.
            daily = prizeManager.prizesList[0];
        }
        daily.obtained = true;
        GivePrize(daily.prize);

        PlayerPrefs.SetInt("LastPrizeDay", today);
        SaveTimeHelper();
    }

    /// <summary>
    /// Coin prizes add Reward to the current currency and ignore powerUp. Other prizes pass Reward
    /// to the matching item update, and PowerUp.None gives nothing.
    /// </summary>
    void GivePrize(Prize prize)
    {
        Statistics stats = Statistics.Stats;
        if (prize.prizeType == Prize.PrizeType.Coin)
        {
            stats.UpdateCurrency(stats.GetCurrency() + prize.Reward);
            return;
        }
        switch (prize.powerUp)
        {
            case Prize.PowerUp.SpecialStartReady:
                stats.Items_Update_SpecialReadyAtStart(prize.Reward);
                break;
            case Prize.PowerUp.SpecialRecharge:
                stats.Items_Update_SpecialRecharge(prize.Reward);
                break;
            case Prize.PowerUp.MagP:
                stats.Items_Update_MoreAmmo(prize.Reward);
                break;
            case Prize.PowerUp.BodyArmor:
                stats.Items_Update_BodyArmor(prize.Reward);
                break;
            case Prize.PowerUp.DobleCombo:
                stats.Items_Update_DobleComboUP(prize.Reward);
                break;
        }
    }

    public void SaveTimeHelper()
    {
        PlayerPrefs.SetInt("AdsOff", AdsOff ? 1 : 0);
        PlayerPrefs.SetInt("TimesShopVideo", timesShopVideo);
        for (int i = 0; i < prizeManager.prizesList.Count; i++)
        {
            PlayerPrefs.SetInt("Prize" + i, prizeManager.prizesList[i].obtained ? 1 : 0);
        }
    }
}
