/*
 * Uses up one of each owned item at the start of a game and shows the owned counts on the menu.
 * ApplyUpgrade sets each in-use flag when Statistics reports a positive count and takes one away
 * with a -1 update. It then calls CallUpdate to refresh the five labels. The flags and the static
 * Instance set in Awake are public for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMananager : MonoBehaviour
{
    public static UpgradeMananager Instance;

    [Header("Owned counts on the main menu")]
    public Text SpecialReadyAtStartText;
    public Text MoreAmmoText;
    public Text BodyArmorText;
    public Text SpecialRechargeText;
    public Text DobleComboUPText;

    [Header("In use this game")]
    public bool SpecialReadyAtStart;
    public bool MoreAmmo;
    public bool BodyArmor;
    public bool SpecialRecharge;
    public bool DobleComboUP;

    void Awake()
    {
        Instance = this;
    }

    public void ApplyUpgrade()
    {
        Statistics stats = Statistics.Stats;

        // The flag is read before the decrement, so a count of 1 still enables the item and leaves
        // 0; a count of 0 leaves the flag false and the count unchanged.
        SpecialReadyAtStart = stats.SpecialReadyAtStart_Item > 0;
        if (SpecialReadyAtStart)
            stats.Items_Update_SpecialReadyAtStart(-1);

        MoreAmmo = stats.MoreAmmo_Item > 0;
        if (MoreAmmo)
            stats.Items_Update_MoreAmmo(-1);

        BodyArmor = stats.BodyArmor_Item > 0;
        if (BodyArmor)
            stats.Items_Update_BodyArmor(-1);

        SpecialRecharge = stats.SpecialRecharge_Item > 0;
        if (SpecialRecharge)
            stats.Items_Update_SpecialRecharge(-1);

        DobleComboUP = stats.DobleComboUP_Item > 0;
        if (DobleComboUP)
            stats.Items_Update_DobleComboUP(-1);

        CallUpdate();
    }

    /// <summary>
    /// All five Text fields must be assigned, because each is written without a null check.
    /// </summary>
    public void CallUpdate()
    {
        Statistics stats = Statistics.Stats;
        SpecialReadyAtStartText.text = stats.SpecialReadyAtStart_Item.ToString();
        MoreAmmoText.text = stats.MoreAmmo_Item.ToString();
        BodyArmorText.text = stats.BodyArmor_Item.ToString();
        SpecialRechargeText.text = stats.SpecialRecharge_Item.ToString();
        DobleComboUPText.text = stats.DobleComboUP_Item.ToString();
    }
}
