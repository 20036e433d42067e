/*
 * Runs the shop screen. Switching tabs shows either the upgrade panel or the supplies panel. The
 * upgrade tab gathers its child upgrade entries and labels each with a price, and the buy methods
 * charge that same price through Menu, raise a count in Statistics and relabel. A discount flag
 * and fraction, shared by updatePrices and Price, set both what is shown and what is charged. The
 * supplies tab enables the rewarded-video button only while the shop video count is under five and
 * an ad reward is ready, and the product methods pass straight to IAPManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    //tabs toggle
    public ToggleGroup group;
    public GameObject UpgradePanel, SuppliesPanel, PuchasePanel;

    //_____shop settins_____
    //Video
    [Space]
    public Button videoSupplies;

    //upgrade
    [Space]
    public int Cost_ARAS = 500, Cost_AR = 750, Cost_MP = 1000, Cost_BA = 2000, Cost_DC = 2500;
    /// <summary>
    /// When true, each of the five upgrade prices drops by DiscountPercent of its cost, both on the
    /// labels and at purchase.
    /// </summary>
    public bool DiscountApplied;
    /// <summary>
    /// Fraction of the cost taken off, with the cut truncated to an int: Cost_AR 750 gives 187.5,
    /// so it loses 187 and shows 563.
    /// </summary>
    public float DiscountPercent = 0.25f;
    /// <summary>
    /// Filled when the Upgrade tab opens, and updatePrices walks it, so it must be filled before
    /// any buy method runs.
    /// </summary>
    List<UpgradeObject> upgradeObjects;

    //Panel Purchase Settigns
    bool decide;

    /// <summary>
    /// Set in Awake to the last ShopManager woken, so other code can reach it without holding a
    /// reference.
    /// </summary>
    public static ShopManager instance { get; set; }

    private void Awake()
    {
        instance = this;
    }

    //Play Toggle
    public void OnChangeTab()
    {
        // Tabs are matched by the toggle GameObject's name, so renaming those objects in the scene
        // stops the panels from switching.
        var activeToggle = group.GetActive();

        if (activeToggle.name == "Upgrade")
        {
            UpgradePanel.SetActive(true);
            SuppliesPanel.SetActive(false);

            // Gathered only after UpgradePanel is activated, because GetComponentsInChildren skips
            // inactive objects by default.
            upgradeObjects = GetComponentsInChildren<UpgradeObject>().ToList();
            updatePrices();            
        }    
        
        if(activeToggle.name == "Supplies")
        {
            UpgradePanel.SetActive(false);
            SuppliesPanel.SetActive(true);
            // Hands the CurrencyText of the first SupplyText found to the static GetCurrency, as
            // updatePrices also does after relabelling.
            SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);

            // The video button is rechecked each time the supplies tab opens.
            CallVideoCheck();
        }
    }

    /// <summary>
    /// Matches each entry's id to one of five costs and writes the price with thousands separators
    /// (N0 turns 2500 into 2,500). It then lets Menu.CanBuy set the entry's button for that same
    /// price. Entries with any other id are left as they are.
    /// </summary>
    void updatePrices()
    {
        
        for (int i = 0; i < upgradeObjects.Count; i++)
        {
            switch (upgradeObjects[i].id)
            {
                case "ARAS":
                    if (!DiscountApplied)
                    {
                        upgradeObjects[i].cost.text = Cost_ARAS.ToString("N0");
                        Menu.Instance.CanBuy(Cost_ARAS, upgradeObjects[i].CostButton);
                    }
                    else
                    {
                        int NewPrice = Cost_ARAS;
                        // With the default 0.25, ARAS costs 500, the cut is 125 and the label
                        // shows 375.
                        float DiscountPrice = DiscountPercent * NewPrice;
                        NewPrice -= (int)DiscountPrice;

                        upgradeObjects[i].cost.text = NewPrice.ToString("N0");
                        Menu.Instance.CanBuy(NewPrice, upgradeObjects[i].CostButton);
                    }
                    break;

                case "AR":
                    if (!DiscountApplied)
                    {
                        upgradeObjects[i].cost.text = Cost_AR.ToString("N0");
                        Menu.Instance.CanBuy(Cost_AR, upgradeObjects[i].CostButton);
                    }
                    else
                    {
                        int NewPrice = Cost_AR;
                        float DiscountPrice = DiscountPercent * NewPrice;
                        NewPrice -= (int)DiscountPrice;

                        upgradeObjects[i].cost.text = NewPrice.ToString("N0");
                        Menu.Instance.CanBuy(NewPrice, upgradeObjects[i].CostButton);
                    }

                    break;

                case "MP":
                    if (!DiscountApplied)
                    {
                        upgradeObjects[i].cost.text = Cost_MP.ToString("N0");
                        Menu.Instance.CanBuy(Cost_MP, upgradeObjects[i].CostButton);
                    }
                    else
                    {
                        int NewPrice = Cost_MP;
                        float DiscountPrice = DiscountPercent * NewPrice;
                        NewPrice -= (int)DiscountPrice;

                        upgradeObjects[i].cost.text = NewPrice.ToString("N0");
                        Menu.Instance.CanBuy(NewPrice, upgradeObjects[i].CostButton);
                    }
                    break;

                case "BA":
                    if (!DiscountApplied)
                    {
                        upgradeObjects[i].cost.text = Cost_BA.ToString("N0");
                        Menu.Instance.CanBuy(Cost_BA, upgradeObjects[i].CostButton);
                    }
                    else
                    {
                        int NewPrice = Cost_BA;
                        float DiscountPrice = DiscountPercent * NewPrice;
                        NewPrice -= (int)DiscountPrice;

                        upgradeObjects[i].cost.text = NewPrice.ToString("N0");
                        Menu.Instance.CanBuy(NewPrice, upgradeObjects[i].CostButton);
                    }
                    break;

                case "DC":
                    if (!DiscountApplied)
                    {
                        upgradeObjects[i].cost.text = Cost_DC.ToString("N0");
                        Menu.Instance.CanBuy(Cost_DC, upgradeObjects[i].CostButton);
                    }
                    else
                    {
                        int NewPrice = Cost_DC;
                        float DiscountPrice = DiscountPercent * NewPrice;
                        NewPrice -= (int)DiscountPrice;

                        upgradeObjects[i].cost.text = NewPrice.ToString("N0");
                        Menu.Instance.CanBuy(NewPrice, upgradeObjects[i].CostButton);
                    }
                    break;
            }
        }

        SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
    }

    // the price charged: the cost, less the discount when it is applied, as updatePrices shows it
    int Price(int cost)
    {
        return DiscountApplied ? cost - (int)(DiscountPercent * cost) : cost;
    }

    //Purchase Transition
    IEnumerator PurchaseTransition()
    {
        while (decide == false)
        {
            yield return new WaitForEndOfFrame();
        }
        decide = false;
    }

    public void ConfirmPurchase()
    {
        decide = true;
    }
    public void CancelPurchase()
    {
        decide = true;
    }

    public void Items_Buy_SpecialReadyAtStart()
    {
        // Charges Price so the amount matches the label; the Statistics count rises only when
        // Menu.Buy returns true, while labels and buttons are refreshed either way.
        if (Menu.Instance.Buy(Price(Cost_ARAS)))
        {
            Statistics.Stats.Items_Update_SpecialReadyAtStart(1);
        }

        updatePrices();
    }

    public void Items_Update_MoreAmmo()
    {
        // The cost fields pair with the upgrades as follows: MP with MoreAmmo, AR with
        // SpecialRecharge, ARAS with SpecialReadyAtStart, BA with BodyArmor and DC with
        // DobleComboUP. A new upgrade needs both a buy method and a matching case in updatePrices.
        if (Menu.Instance.Buy(Price(Cost_MP)))
        {
            Statistics.Stats.Items_Update_MoreAmmo(1);
        }

        updatePrices();
    }

    public void Items_Update_BodyArmor()
    {
        if (Menu.Instance.Buy(Price(Cost_BA)))
        {
            Statistics.Stats.Items_Update_BodyArmor(1);
        }

        updatePrices();
    }

    public void Items_Update_SpecialRecharge()
    {
        if (Menu.Instance.Buy(Price(Cost_AR)))            
        {
            Statistics.Stats.Items_Update_SpecialRecharge(1);
        }

        updatePrices();
    }

    public void Items_Update_DobleComboUP()
    {
        if (Menu.Instance.Buy(Price(Cost_DC)))
        {
            Statistics.Stats.Items_Update_DobleComboUP(1);
        }

        updatePrices();
    }

    //verifica se pode pegar um novo video
    public void CallVideoCheck()
    {
        videoSupplies.interactable = isAvalable();
    }

    public bool isAvalable()
    {
        // Available only below five shop videos and while the ad service reports a reward ready.
        return TimeHelper.Instance.timesShopVideo < 5 && Ads_Service.Instance.RewardReady();
    }

    public void Video_100_Supplies()
    {
        // The ad starts only under the cap, and the count is read again afterwards so the button
        // is disabled once it reaches five.
        if (TimeHelper.Instance.timesShopVideo < 5)
        {
            Ads_Service.Instance.FreeRewardedAd();
        }

        if (TimeHelper.Instance.timesShopVideo >= 5)
        {
            videoSupplies.interactable = false;
        }
    }

    // IAP
    public void Product_1000_Supplies()
    {
        // Each product button forwards to the IAPManager method of the same name, with no price or
        // balance handling here.
        IAPManager.Instance.Product_1000_Supplies();
    }
    public void Product_6000_Supplies()
    {
        IAPManager.Instance.Product_6000_Supplies();
    }
    public void Product_14000_Supplies()
    {
        IAPManager.Instance.Product_14000_Supplies();
    }
    public void Product_30000_Supplies()
    {
        IAPManager.Instance.Product_30000_Supplies();
    }
}

// Get Toggle Active In One Line =)
public static class ToggleGroupExtension
{
    /// <summary>
    /// Returns the first toggle that is on, or null when none is.
    /// </summary>
    public static Toggle GetActive(this ToggleGroup aGroup)
    {
        return aGroup.ActiveToggles().FirstOrDefault();
    }
}
