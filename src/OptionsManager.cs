/*
 * Runs the options menu: five panels, one shown at a time, are switched by the string passed to
 * OnButtonPress and reset to the main panel by Back. The quality level is staged in a private
 * field, shown as Low, Medium or High, and applied only by ApplyChanges together with the shadow
 * setting, which then returns to the main panel. The etc panel enables the ads button only while
 * TimeHelper still reports ads on, and that button's purchase is forwarded to IAPManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsManager : MonoBehaviour
{
    public ToggleGroup group;

    public GameObject MainPanel;
    public GameObject SoundPanel;
    public GameObject QualityPanel;
    public GameObject EtcPanel;
    public GameObject CreditPanel;

    [Space, Header("Quality")]
    public Text qualityText;
    public Toggle shadowToggle;
    /// <summary>
    /// Staged quality index, read from QualitySettings in Awake; only ApplyChanges applies it.
    /// </summary>
    private int level;

    [Space, Header("Advance")]
    public Button AdsBtn;

    public static OptionsManager instance { get; set; }
    public bool Shadows { get; set; }

    void Awake()
    {
        instance = this;
        // Shows the currently active level before any change is staged.
        GetQualityLevelName();
        level = QualitySettings.GetQualityLevel();
    }

    public void OnButtonPress(string text)
    {
        if(text == "sound")
        {
            MainPanel.SetActive(false);
            SoundPanel.SetActive(true);
            QualityPanel.SetActive(false);
            EtcPanel.SetActive(false);
            CreditPanel.SetActive(false);

            //atualizamos a posicao da barra
            AudioManager.instance.GetMusicLVL();
            AudioManager.instance.GetSFXLVL();
        }

        if (text == "quality")
        {
            MainPanel.SetActive(false);
            SoundPanel.SetActive(false);
            QualityPanel.SetActive(true);
            EtcPanel.SetActive(false);
            CreditPanel.SetActive(false);

            // Shadows read as on when the distance is above 1; ActiveShadows writes either 40 or
            // 0, so the toggle reads back the state that was applied.
            shadowToggle.isOn = (QualitySettings.shadowDistance <= 1f) ? false : true;
            Shadows = shadowToggle.isOn;
        }

        if (text == "etc")
        {
            MainPanel.SetActive(false);
            SoundPanel.SetActive(false);
            QualityPanel.SetActive(false);
            EtcPanel.SetActive(true);
            CreditPanel.SetActive(false);

            // The button is interactable only while ads are still on.
            AdsBtn.interactable = CheckPurchased();
        }

        if (text == "credits")
        {
            MainPanel.SetActive(false);
            SoundPanel.SetActive(false);
            QualityPanel.SetActive(false);
            EtcPanel.SetActive(false);
            CreditPanel.SetActive(true);
        }
    }

    private bool CheckPurchased()
    {
        // Returns the inverse of AdsOff.
        return (TimeHelper.Instance.AdsOff) ? false : true;
    }

    public void IncreaseQualityLevel()
    {
        // Steps up toward 2 and clamps any higher index back to 2; for example, 1 becomes 2, and 2
        // stays 2.
        if (level < 2)
        {
            level++;
        }
        else if (level > 2)
        {
            level = 2;
        }
        GetQualityLevelName(level);
    }

    public void DereaseQualityLevel()
    {
        // Steps down toward 0 and clamps any negative index back to 0.
        if (level > 0)
        {
            level--;
        }
        else if (level < 0)
        {
            level = 0;
        }
        GetQualityLevelName(level);
    }

    public void ActiveShadows()
    {
        // Off writes 0, which the quality panel later reads as off because it is at most 1.
        QualitySettings.shadowDistance = (Shadows) ? 40 : 0;
        
    }

    public void ApplyChanges()
    {
        // The level is set first because quality levels carry their own shadow distance, which
        // ActiveShadows then overrides.
        QualitySettings.SetQualityLevel(level);
        
        ActiveShadows();

        Back();
    }

    public void GetQualityLevelName()
    {
        int i = QualitySettings.GetQualityLevel();

        switch (i)
        {
            case 0:
                qualityText.text = "Low";
                break;
            case 1:
                qualityText.text = "Medium";
                break;
            case 2:
                qualityText.text = "High";
                break;
            // Any index outside 0–2 is labelled High.
            default:
                qualityText.text = "High";
                break;
        }
    }

    /// <summary>
    /// Same mapping, but for the staged level instead of the active one.
    /// </summary>
    public void GetQualityLevelName(int i)
    {
        switch (i)
        {
            case 0:
                qualityText.text = "Low";
                break;
            case 1:
                qualityText.text = "Medium";
                break;
            case 2:
                qualityText.text = "High";
                break;
            default:
                qualityText.text = "High";
                break;
        }
    }

    public void Product_No_Ads()
    {
        IAPManager.Instance.Product_No_Ads();
    }

    public void Back()
    {
        MainPanel.SetActive(true);
        SoundPanel.SetActive(false);
        QualityPanel.SetActive(false);
        EtcPanel.SetActive(false);
        CreditPanel.SetActive(false);
    }
}
