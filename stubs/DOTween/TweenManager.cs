// Stand-in for DOTween (DG.Tweening), written for this project from the game's calls.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Keeps the running top-level tweens and advances them once per frame.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.AfterUpdate += Update;
            Engine.OnReset += Clear;
        }

        internal static void Add(Tween tween)
        {
            tween.createdTime = Time.time;
            _tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        private static void Update()
        {
            if (_tweens.Count == 0)
                return;
            float now = Time.time;
            float deltaTime = Time.deltaTime;
            Tween[] snapshot = _tweens.ToArray();
            foreach (Tween tween in snapshot)
            {
                if (!tween.active || tween.parent != null)
                    continue;
                // created during this frame: first step in the next frame
                if (tween.createdTime == now)
                    continue;
                tween.Step(deltaTime);
            }
        }

        private static void Clear()
        {
            foreach (Tween tween in _tweens.ToArray())
                tween.active = false;
            _tweens.Clear();
        }
    }
}
