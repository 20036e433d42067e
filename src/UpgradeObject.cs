/*
 * Inspector holder for a shop entry's id, cost label and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeObject : MonoBehaviour
{
    public string id;
    public Text cost;
    public Button CostButton;
}
