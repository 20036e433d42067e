/*
 * Static helper that writes the player's currency into a given Text as a whole number with group
 * separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupplyText : MonoBehaviour
{
    public Text CurrencyText;

    public static void GetCurrency(Text currencyText)
    {
        currencyText.text = Statistics.Stats.GetCurrency().ToString("N0");
    }
}
