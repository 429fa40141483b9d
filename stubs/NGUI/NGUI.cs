// Stand-in for NGUI (the UI package from the asset store): labels, sprites, localization read from the
// project's Localization.csv, and the tweens, which run from their start to their end over their duration.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public static class Localization
{
    static Dictionary<string, string[]> table;
    static string[] languages;

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); }
    }

    public static string Get(string key)
    {
        if (table == null)
        {
            table = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
            languages = lines[0].Split(',');
            // Cells are split at every comma, so a quoted cell that holds a comma is cut apart
            // here, while NGUI's own CSV reader keeps quoted cells whole.
            for (int i = 1; i < lines.Length; i++) { string[] row = lines[i].Split(','); table[row[0]] = row; }
        }
        int column = Array.IndexOf(languages, language);
        return table.TryGetValue(key, out string[] values) && column > 0 && column < values.Length ? values[column] : key;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
    }
}

// A method that a tween calls when it finishes, set in the scene.
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;

    public void ResetToBeginning() { factor = 0; Sample(0); }
    public void Play() { enabled = true; }

    /// <summary>
    /// A tween here runs once and only forward, from its first enabled frame, while NGUI's tweeners
    /// also have a start delay and loop and ping-pong styles.
    /// </summary>
    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        Sample(factor);
        if (factor < 1) return;
        enabled = false;
        foreach (EventDelegate d in onFinished) UnityHost.Send(d.target, d.methodName);
    }

    protected abstract void Sample(float t);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void Sample(float t)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localEulerAngles = from + (to - from) * t; }
}
