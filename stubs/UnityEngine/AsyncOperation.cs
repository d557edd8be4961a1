// Stand-in for UnityEngine.AsyncOperation (Unity engine): a scene load that EngineLoop advances a step a frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : IEngineWait
    {
        internal int scene;
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        bool IEngineWait.keepWaiting => !isDone;

        internal void Advance()
        {
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            if (!allowSceneActivation) return;
            EngineLoop.loads.Remove(this);
            Application.Activate(scene);
            progress = 1;
            isDone = true;
        }
    }
}
