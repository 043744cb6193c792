// Stand-in for the tween library (HOTween 1.x): starts and kills tweens and runs them all once a frame on the
// engine's frame hook (Player.FrameTick) with Time.deltaTime, or Time.unscaledDeltaTime for
// UpdateType.TimeScaleIndependentUpdate. A tween whose target has been destroyed is dropped silently.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tweener> s_Tweens = new List<Tweener>();

		static HOTween()
		{
			Player.FrameTick += Update;
		}

		/// <summary>Tweens the properties named in p of target to their values over duration seconds.</summary>
		public static Tweener To(object target, float duration, TweenParms p)
		{
			Tweener t = new Tweener(target, duration, p);
			s_Tweens.Add(t);
			return t;
		}

		/// <summary>Stops, without completing them, the tweens of target; returns how many.</summary>
		public static int Kill(object target)
		{
			int n = 0;
			foreach (Tweener t in s_Tweens)
				if (!t.destroyed && ReferenceEquals(t.target, target)) { t.destroyed = true; n++; }
			s_Tweens.RemoveAll(t => t.destroyed);
			return n;
		}

		static void Update()
		{
			foreach (Tweener t in s_Tweens.ToArray())
			{
				if (t.destroyed) continue;
				UnityEngine.Object unityObject = t.target as UnityEngine.Object;
				if (t.target == null || (ReferenceEquals(unityObject, null) == false && unityObject == null))
				{
					t.destroyed = true;
					continue;
				}
				bool finished;
				try { finished = t.Step(t.TimeScaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime); }
				catch { t.destroyed = true; throw; }   // a faulty tween is reported once, then dropped
				if (finished)
				{
					t.destroyed = true;
					t.Complete();
				}
			}
			s_Tweens.RemoveAll(t => t.destroyed);
		}
	}
}
