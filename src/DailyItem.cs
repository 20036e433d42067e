/*
 * One daily-prize tile: SetDaily reads its DailyPrize to pick an icon, write the reward count and
 * show the obtained mark, while ToggleImage flips that mark by hand and GetDailyImage hands the
 * current icon to other UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
    public DailyPrize dailyPrize;

    public Image dailyImage;

    public bool isOn = false;
    public Image toogleImage;

    public Text dailyText;

    [Header("Images")]
    public Sprite[] Images;

    public void ImageChange(Sprite newImage)
    {
        dailyImage.sprite = newImage;
    }

    public Sprite GetDailyImage()
    {
        return dailyImage.sprite;
    }

    public void ToggleImage()
    {
        isOn = !isOn;
        toogleImage.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// Coin uses Images[0]; power-ups SpecialStartReady through DobleCombo use Images[1] to
    /// Images[5], so the array needs six sprites, and None keeps the current sprite.
    /// </summary>
    public void SetDaily()
    {
        if (dailyPrize.prize.prizeType == Prize.PrizeType.Coin)
        {
            ImageChange(Images[0]);
        }
        else if (dailyPrize.prize.prizeType == Prize.PrizeType.PowerUp)
        {
            switch (dailyPrize.prize.powerUp)
            {
                case Prize.PowerUp.None:
                    break;
                case Prize.PowerUp.SpecialStartReady:
                    ImageChange(Images[1]);
                    break;
                case Prize.PowerUp.SpecialRecharge:
                    ImageChange(Images[2]);
                    break;
                case Prize.PowerUp.MagP:
                    ImageChange(Images[3]);
                    break;
                case Prize.PowerUp.BodyArmor:
                    ImageChange(Images[4]);
                    break;
                case Prize.PowerUp.DobleCombo:
                    ImageChange(Images[5]);
                    break;
                default:
                    break;
            }
        }


        // A reward of 50 shows as "x50".
        dailyText.text = "x" + dailyPrize.prize.Reward;

        // Sets the mark straight from obtained without touching isOn, so a later ToggleImage flips
        // from isOn's old value.
        toogleImage.gameObject.SetActive(dailyPrize.obtained);
    }
}
