// The host's part of Unity: it loads the scene (scene 0 of the build), runs frames at 60 a second,
// sends the zombies' attack event that their clip would send, and turns typed touches into clicks.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Maps each zombie that is close to the player to the Time.time at which its next "AT" message
    /// is due. Frame rebuilds this map on every call, so a zombie that is gone or no longer close
    /// loses its entry and attacks at once when it next comes close.
    /// </summary>
    static Dictionary<Enemy, float> bites = new Dictionary<Enemy, float>();

    /// <summary>Builds the scene with its saves in saveFolder, ends the build and runs a frame.</summary>
    public static void Launch(string saveFolder, bool debug)
    {
        // With the invariant culture, float.Parse in Program and the number formatting in Screen
        // use '.' as the decimal separator on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = saveFolder;
        Directory.CreateDirectory(saveFolder);
        World.Reset();
        // Registers the builder under scene index 0, the index the LoadScene button passes, and
        // then builds the scene once now, before EndBuild closes the build.
        World.AddScene(0, () => Scene.Build(debug));
        Scene.Build(debug);
        World.EndBuild();
        Frame();
    }

    /// <summary>
    /// Advances the world by one 60th of a second, then sends "AT" to each zombie whose Animator
    /// has "Close To Player" set, once when it first turns close and then once a second. For
    /// example, a zombie that turns close at time 5.0 gets "AT" at 5.0, its due time moves to 6.0,
    /// and it gets "AT" again 60 frames later.
    /// </summary>
    public static void Frame()
    {
        World.Step(1 / 60f);
        var next = new Dictionary<Enemy, float>();
        // Both lists are copied before the loop, so a handler that changes a list does not upset
        // the iteration.
        foreach (Transform zombie in Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight).ToArray())
        {
            Enemy enemy = zombie.GetComponent<Enemy>();
            if (!enemy.GetComponent<Animator>().GetBool("Close To Player"))
                continue;
            if (!bites.TryGetValue(enemy, out float due))
                due = Time.time;
            if (Time.time >= due)
            {
                zombie.gameObject.SendMessage("AT");
                // Adding one second to the old due time, rather than to Time.time, keeps the
                // one-second rhythm from drifting.
                due += 1;
            }
            next[enemy] = due;
        }
        bites = next;
    }

    public static void Wait(float seconds)
    {
        // Runs seconds × 60 frames, with at least 1 and at most a million. For example, 0.5 gives
        // 30 frames and 0 gives 1 frame.
        for (int i = 0; i < Mathf.Clamp(seconds * 60, 1, 1e6f); i++)
            Frame();
    }

    /// <summary>Clicks a button on the screen; says why not when it can't.</summary>
    public static string Click(string name)
    {
        // Returns null on success and a reason otherwise; Program prints only non-null results.
        Button button = OnScreen<Button>(name);
        if (button == null)
            return name + " is not on the screen";
        if (!button.interactable)
            return name + " is off";
        button.onClick.Invoke();
        return null;
    }

    public static string Toggle(string name)
    {
        Toggle toggle = OnScreen<Toggle>(name);
        if (toggle == null)
            return name + " is not on the screen";
        // A toggle in a group is always switched on, the way a tab is chosen. A toggle without a
        // group flips its state.
        toggle.isOn = toggle.group != null || !toggle.isOn;
        return null;
    }

    public static string Slide(string name, float value)
    {
        Slider slider = OnScreen<Slider>(name);
        if (slider == null)
            return name + " is not on the screen";
        slider.value = value;
        return null;
    }

    /// <summary>
    /// Several objects share a name, such as the many "Back" buttons, so this takes the first match
    /// whose object is active in the hierarchy.
    /// </summary>
    static T OnScreen<T>(string name) where T : Component =>
        World.All<T>().FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy);

    public static void Key(string key)
    {
        Input.Hold(key);
        Frame();
    }

    /// <summary>
    /// Writes one line for each active component that shows something: texts that are not empty,
    /// buttons with their off state, toggles, sliders to two decimals, and images that have a
    /// sprite or are partly filled. Any Graphic with alpha under 0.01 is skipped, such as the combo
    /// sign, which starts as Color.clear.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (Component c in World.All<Component>().Where(c => c.gameObject.activeInHierarchy))
        {
            if (c is Graphic g && g.color.a < 0.01f)
                continue;
            if (c is Text text && text.text != "")
                screen.AppendLine(text.name + ": " + text.text);
            else if (c is Button button)
                screen.AppendLine("[" + button.name + "]" + (button.interactable ? "" : " (off)"));
            else if (c is Toggle toggle)
                screen.AppendLine("<" + toggle.name + (toggle.isOn ? ": on>" : ": off>"));
            else if (c is Slider slider)
                screen.AppendLine(slider.name + " = " + slider.value.ToString("0.00"));
            else if (c is Image image && (image.sprite != null || image.fillAmount < 1))
                screen.AppendLine(image.name + (image.sprite != null ? " (" + image.sprite.name + ")" : "") + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("P0") : ""));
        }
        // Unity's bool test on the player is false while no player is set, so the status line and
        // Side's use of Menu.player stay behind this check.
        if (Menu.player)
        {
            screen.AppendLine("Zombies left " + Side(Manager.ListOfEnemiesLeft) + ", right " + Side(Manager.ListOfEnemiesRight)
                + " | health " + Menu.player.GetPlayerHealth() + ", ammo " + Menu.player.ammo);
        }
        return screen.ToString();
    }

    static string Side(List<Transform> zombies)
    {
        // An empty list returns "0" early, because Min on an empty sequence throws.
        if (zombies.Count == 0)
            return "0";
        return zombies.Count + " (nearest " + zombies.Min(z => Vector3.Distance(z.position, Menu.player.transform.position)).ToString("0.0") + ")";
    }
}
