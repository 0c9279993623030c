// Stand-in for HOTween (Holoville.HOTween): tweens of a transform's position along a path of points,
// by speed or by time, with update, step, completion and rewind calls; ticked by the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal Vector3[] path = new Vector3[0];
        internal bool speedBased;
        internal Action onUpdate;
        internal Action onStepComplete;
        internal Action onComplete;
        internal Action onRewinded;

        /// <summary>
        /// The property name is ignored, and every tween here moves the target's position, while
        /// HOTween tweens the property it is given.
        /// </summary>
        public TweenParms Prop(string property, Plugins.PlugVector3Path plugin)
        {
            path = plugin.path;
            return this;
        }

        public TweenParms OnUpdate(Action function)
        {
            onUpdate = function;
            return this;
        }

        public TweenParms OnStepComplete(Action function)
        {
            onStepComplete = function;
            return this;
        }

        public TweenParms OnComplete(Action function)
        {
            onComplete = function;
            return this;
        }

        public TweenParms OnRewinded(Action function)
        {
            onRewinded = function;
            return this;
        }

        public TweenParms SpeedBased()
        {
            speedBased = true;
            return this;
        }
    }

    public static class HOTween
    {
        class Tween
        {
            public Transform target;
            public TweenParms parms;
            public Vector3[] points;
            public float length;
            public float duration;
            public float elapsed;
            public bool reversed;

            /// <summary>The point at this distance along the path.</summary>
            public Vector3 At(float distance)
            {
                // The path is followed in straight legs between the points, unlike HOTween, whose
                // path plugin curves through them by default.
                for (int i = 1; i < points.Length; i++)
                {
                    float leg = (points[i] - points[i - 1]).magnitude;
                    if (distance <= leg && leg > 0)
                        return points[i - 1] + (points[i] - points[i - 1]) * (distance / leg);
                    distance -= leg;
                }
                return points[points.Length - 1];
            }
        }

        static List<Tween> tweens = new List<Tween>();

        /// <summary>Moves the target from where it is through the path's points; speedOrTime is units a second when SpeedBased, else seconds.</summary>
        public static void To(Transform target, float speedOrTime, TweenParms parms)
        {
            Tween tween = new Tween { target = target, parms = parms };
            tween.points = new[] { target.position }.Concat(parms.path).ToArray();
            for (int i = 1; i < tween.points.Length; i++)
                tween.length += (tween.points[i] - tween.points[i - 1]).magnitude;
            tween.duration = parms.speedBased ? tween.length / speedOrTime : speedOrTime;
            tweens.Add(tween);
        }

        /// <summary>Plays the target's tweens back to their start, then calls OnRewinded.</summary>
        public static void Reverse(Transform target)
        {
            foreach (Tween tween in tweens.Where(t => t.target == target))
                tween.reversed = true;
        }

        public static void Kill(Transform target)
        {
            tweens.RemoveAll(t => t.target == target);
        }

        internal static void Clear()
        {
            tweens.Clear();
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tweens.Contains(tween))
                    continue;
                tween.elapsed = Math.Max(0, Math.Min(tween.duration, tween.elapsed + (tween.reversed ? -deltaTime : deltaTime)));
                float share = tween.duration > 0 ? tween.elapsed / tween.duration : 1;
                tween.target.position = tween.At(share * tween.length);
                Call(tween.parms.onUpdate);
                if (!tween.reversed && share >= 1)
                {
                    tweens.Remove(tween);
                    Call(tween.parms.onStepComplete);
                    Call(tween.parms.onComplete);
                }
                else if (tween.reversed && share <= 0)
                {
                    tweens.Remove(tween);
                    Call(tween.parms.onRewinded);
                }
            }
        }

        static void Call(Action function)
        {
            if (function == null)
                return;
            try
            {
                function();
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    public class PlugVector3Path
    {
        internal Vector3[] path;

        public PlugVector3Path(Vector3[] path)
        {
            this.path = path;
        }
    }
}
