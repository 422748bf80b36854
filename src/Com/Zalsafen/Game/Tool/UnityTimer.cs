/*
 * Repeats a callback: Start launches a coroutine on UnityTools.yxClient that waits interval
 * seconds, checks that it is still current, and raises Elapsed. Stop and Dispose only clear flags,
 * and runId lets a stopped and restarted timer leave its old coroutine to end on its own.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// A repeating timer on the game's clock: while started it raises Elapsed with the interval
    /// every interval seconds, on the main thread.
    /// </summary>
    public class UnityTimer : IDisposable
    {
        private float interval;

        //每次Start加一，旧的计时协程据此结束
        private int runId = 0;
        private bool running = false;
        private bool disposed = false;

        public event VoidFloatDelegate Elapsed;

        public UnityTimer(float interval)
        {
            this.interval = interval;
        }

        public void Start()
        {
            // Start while running does nothing, and a disposed timer never starts again.
            if (disposed || running)
            {
                return;
            }
            if (UnityTools.yxClient == null)
            {
                DebugTool.LogError("[UnityTimer.Start] no client to run on .");
                return;
            }
            running = true;
            runId++;
            UnityTools.yxClient.StartCoroutine(Run(runId));
        }

        public void Stop()
        {
            running = false;
        }

        public void Dispose()
        {
            running = false;
            disposed = true;
        }

        private IEnumerator Run(int id)
        {
            while (running && id == runId)
            {
                yield return new WaitForSeconds(interval);
                // Checked again after the wait so a Stop during it raises nothing; after Stop and
                // Start within one wait, runId has moved on and the old loop ends.
                if (!running || id != runId)
                {
                    yield break;
                }
                // Copied first so that a handler removed meanwhile can't leave a null call.
                VoidFloatDelegate call = Elapsed;
                if (call != null)
                {
                    call(interval);
                }
            }
        }
    }
}
