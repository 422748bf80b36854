using System;
using System.Threading;
using UnityEngine;

// The start: does the engine player's part. It loads the game's first scene, "Global", and runs the
// frame loop until Application.Quit; a frame count may be given as the first argument.
public static class Program
{
    private const float FrameSeconds = 1f / 30f;

    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
        Application.LoadLevel("Global");
        for (int n = 0; n < frames && !EngineLoop.quit; n++)
        {
            EngineLoop.Step(FrameSeconds);
            Thread.Sleep((int)(FrameSeconds * 1000));
        }
    }
}
