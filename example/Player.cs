using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the game as a person would: runs frames of 1/60 s, puts the finger down and up, clicks buttons,
/// and tells what the screen shows.
/// </summary>
public class Player
{
    public const float FrameTime = 1f / 60;

    static readonly string[] Panels = { "Title_UI", "Img_TutorialAim", "Continue_UI", "GameOver_UI", "Img_Loading", "MissEffect" };

    bool flying;

    /// <summary>Runs one command; returns the screen after it, or why it was refused.</summary>
    public string Run(string line)
    {
        string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        float[] number = new float[2];
        bool numbers(int count)
        {
            if (word.Length != count + 1) return false;
            for (int i = 0; i < count; i++)
                if (!float.TryParse(word[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number[i])) return false;
            return true;
        }

        if (word.Length == 0) return "refused: empty line (commands: wait S, down X Y, up, tap X Y, click NAME)";
        switch (word[0])
        {
            case "wait" when numbers(1) && number[0] >= 0:
                Wait(number[0]);
                break;
            case "down" when numbers(2):
                Down(number[0], number[1]);
                break;
            case "up" when word.Length == 1:
                Up();
                break;
            case "tap" when numbers(2):
                Down(number[0], number[1]);
                Up();
                break;
            case "click" when word.Length == 2:
                if (!Scenes.Buttons.ContainsKey(word[1]) || GameObject.Find(word[1]) == null) return "refused: no button " + word[1] + " on screen";
                Click(word[1]);
                break;
            default:
                return "refused: " + line.Trim() + " (commands: wait S, down X Y, up, tap X Y, click NAME)";
        }
        return Status();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
    }

    /// <summary>The finger lands on no button, so the EventSystem selects nothing.</summary>
    public void Down(float x, float y)
    {
        EventSystem.current?.SetSelectedGameObject(null);
        Engine.Press(x, y);
        Frame();
    }

    public void Up()
    {
        Engine.Release();
        Frame();
    }

    /// <summary>The EventSystem selects the button under the finger; its handler runs as the finger lifts.</summary>
    public void Click(string name)
    {
        GameObject button = GameObject.Find(name);
        EventSystem.current.SetSelectedGameObject(button);
        Vector3 point = Camera.main.WorldToScreenPoint(button.transform.position);
        Engine.Press(point.x, point.y);
        Frame();
        Scenes.Buttons[name]();
        Up();
    }

    void Frame()
    {
        GameObject arrow = GameObject.Find("Arrow");
        Vector3 before = arrow ? arrow.transform.position : Vector3.zero;
        Engine.Frame(FrameTime);
        flying = arrow && Vector3.Distance(before, arrow.transform.position) > 1e-4f;
    }

    /// <summary>One line: time, scene, what is up, the texts, the background and the arrow's head in screen pixels.</summary>
    public string Status()
    {
        List<string> up = new List<string>();
        foreach (string name in Panels)
            if (GameObject.Find(name)) up.Add(name);
        GameObject miss = GameObject.Find("MissEffect");
        if (miss) up[up.IndexOf("MissEffect")] = "MissEffect" + Pixel(miss.transform.position);
        foreach (string name in Scenes.Buttons.Keys)
            if (GameObject.Find(name)) up.Add(name);
        string status = $"[{Time.time:0.00}s] {Engine.SceneName} | up: {string.Join(" ", up)}";
        if (Engine.SceneName != "GameScene") return status;

        int shown = 1;
        for (int i = 2; i <= 7; i++)
            if (Find<Image>("Bg" + i).color.a > Find<Image>("Bg" + shown).color.a) shown = i;
        return status + $" | count {Shown("Text_Count")} | stage {Shown("Text_Stage")} | percent {Shown("Text_Percent")} | total {Shown("Text_TotalScore")}"
            + $" | bg {shown} | sound bgm {Sound("BackSoundOn")}, effect {Sound("EffectSoundOn")} | head {Pixel(GameObject.Find("Arrow_Head").transform.position)} {(flying ? "flying" : "still")}";
    }

    static string Pixel(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        return $"({p.x:0}, {p.y:0})";
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Sound(string button) => Find<Image>(button).sprite?.name == "SoundOff" ? "off" : "on";

    /// <summary>A text that is on screen and not shrunk away, or "-".</summary>
    static string Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go && go.transform.localScale.x > 0.01f ? go.GetComponent<Text>().text : "-";
    }
}
