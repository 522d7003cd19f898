using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scene on typed commands and keeps what it printed.</summary>
public class Play
{
    public readonly GameData Data;
    readonly StringWriter log = new StringWriter();

    public Play(bool dice = false)
    {
        Console.SetOut(log);
        if (dice) DiceScene.Build();
        else Data = GameScene.Build();
        // The same customers are drawn and the same fights replayed on every run.
        UnityEngine.Random.InitState(25);
    }

    public string Log { get { return log.ToString(); } }

    public Play Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
        return this;
    }

    public static GameObject Find(string path) { return Commands.Find(path); }

    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    public static string Text(string path) { return Get<TMPro.TextMeshProUGUI>(path).text; }

    /// <summary>From the opening to the crafting panel.</summary>
    public Play ToCrafting()
    {
        return Do("wait 2", "click PlayButton", "wait 17");
    }
}
