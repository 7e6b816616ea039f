using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player as the example does and plays the example's commands through the
/// game's scripts; what the stand-ins report is read from the captured output.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Host.Start(RuntimePlatform.LinuxPlayer);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Run(line);
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

    protected static SkaterControllerComplete Skater => Get<SkaterControllerComplete>("Skater");

    protected int Reports(string text) => output.ToString().Split(text).Length - 1;

    /// <summary>The skater's greatest height over the given seconds, frame by frame.</summary>
    protected static float Peak(float seconds)
    {
        float peak = 0f;
        for (int frame = 0; frame < seconds * 60f; frame++)
        {
            Host.Wait(1f / 60f);
            peak = Math.Max(peak, At("Skater").y);
        }
        return peak;
    }
}
