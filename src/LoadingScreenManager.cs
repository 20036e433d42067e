/*
 * Through the instance set in Awake, the static LoadScene shows the loading panel, fills its text
 * with a tip from Tips_Scripts.GetTip, and loads the scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreenManager : MonoBehaviour
{
    public static LoadingScreenManager instance;

    public GameObject loadingPanel;
    public Text tipText;
    public Tips_Scripts tips;

    void Awake()
    {
        instance = this;
    }

    public static void LoadScene(int num)
    {
        instance.loadingPanel.SetActive(true);
        instance.tipText.text = instance.tips.GetTip();
        SceneManager.LoadScene(num);
    }
}
