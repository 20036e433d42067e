/*
 * Hands out random tips without repeating the last one, which is remembered in PlayerPrefs across
 * sessions.
 */
using UnityEngine;

public class Tips_Scripts : MonoBehaviour
{
    public string[] Texts;
   

    private int lastTip;
    // Use this for initialization
    void Start()
    {
        lastTip = PlayerPrefs.GetInt("lastTip", 0);
    }

    public string GetTip()
    {
        int i = Random.Range(0, Texts.Length);
        // With one tip the loop is skipped and that tip is returned every time.
        while (i == lastTip && Texts.Length > 1)
        {
            i = Random.Range(0, Texts.Length);
        }
        lastTip = i;
        PlayerPrefs.SetInt("lastTip", i);
        return Texts[i];
    }
}
