// Plays Unity's part: builds the scene, loads it, runs the frames, presses the start button once it shows,
// and prints what the player sees: the broadcasts as they come, then the end menu's labels.
// Argument: the most seconds of game time to play (default 600).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 600;
        SceneBuilder scene = SceneBuilder.Build();
        scene.Load();
        scene.StartMatch().ForEach(Console.WriteLine);

        var seen = new HashSet<UILabel>();
        Transform messages = scene.broadcastSystem.transform;
        UnityHost.RunUntil(() =>
        {
            for (int i = 0; i < messages.childCount; i++)
            {
                UILabel message = messages.GetChild(i).GetComponent<UILabel>();
                if (seen.Add(message)) Console.WriteLine("[" + FormatConvetor.TimeFormatTo_hh_mm_ss((int)Time.time) + "] " + message.text);
            }
            return scene.gameOverMenu.gameObject.activeSelf || scene.gameWinMenu.gameObject.activeSelf;
        }, seconds);
        UnityHost.Run(8);

        if (scene.gameOverMenu.gameObject.activeSelf)
        {
            Console.WriteLine("Game Over");
            foreach (string name in new[] { "Survivor", "Kill", "GetMoney", "Best", "Time" }) Console.WriteLine(name + ": " + scene.labels[name].text);
        }
        else if (scene.gameWinMenu.gameObject.activeSelf)
        {
            Console.WriteLine(scene.labels[Localization.language == "简体中文" ? "Win_cn" : "Win_en"].text);
            Console.WriteLine("Money: " + scene.labels["WinPlayerMoney"].text);
        }
        else Console.WriteLine("Survivors left: " + GameManager.leftSurvivorCount);
    }
}
