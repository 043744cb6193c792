// Stand-in for the tween library (HOTween 1.x): one running tween. Each frame it waits out the delay, then
// (start values read on the first step after it) sets each field or property of the target along the ease,
// loop by loop; at the end it sets the end values and calls OnComplete.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only stepping is modelled here: the tween has no Play, Pause, Restart or Kill of its own,
	/// and TweenParms.autoKill is never read, so HOTween.Update always drops an ended tween,
	/// whereas HOTween keeps one made with AutoKill(false).
	/// </summary>
	public class Tweener
	{
		class PropTween
		{
			public Func<object> get;
			public Action<object> set;
			public object start, end, change;   // change: end - start; for a Quaternion, Euler angles or null
			public bool eulerChange;
		}

		readonly object mTarget;
		readonly float mDuration;
		readonly TweenParms mParms;
		List<PropTween> mProps;
		float mDelayLeft, mElapsed;
		int mLoopsDone;

		public object target { get { return mTarget; } }
		public float duration { get { return mDuration; } }
		public bool destroyed { get; internal set; }

		internal Tweener(object target, float duration, TweenParms p)
		{
			mTarget = target;
			mDuration = duration;
			mParms = p;
			mDelayLeft = p.delay;
		}

		internal bool TimeScaleIndependent { get { return mParms.updateType == UpdateType.TimeScaleIndependentUpdate; } }

		/// <summary>Advances by dt seconds; returns true when the tween has ended.</summary>
		internal bool Step(float dt)
		{
			if (mDelayLeft > 0f)
			{
				mDelayLeft -= dt;
				if (mDelayLeft > 0f) return false;
				dt = -mDelayLeft;
			}
			if (mProps == null) Startup();

			mElapsed += dt;
			int loops = mParms.loops == 0 ? 1 : mParms.loops;
			while (mDuration > 0f && mElapsed >= mDuration && (loops < 0 || mLoopsDone < loops - 1))
			{
				mElapsed -= mDuration;
				mLoopsDone++;
			}
			bool done = loops > 0 && mLoopsDone >= loops - 1 && mElapsed >= mDuration;
			float t = done || mDuration <= 0f ? 1f : mElapsed / mDuration;
			if (mParms.loopType == LoopType.Yoyo && mLoopsDone % 2 == 1) t = 1f - t;
			float e = done ? t : Ease.Apply(mParms.easeType, t);
			foreach (PropTween pt in mProps) pt.set(Lerp(pt, e));
			return done;
		}

		internal void Complete()
		{
			if (mParms.onComplete != null) mParms.onComplete();
			GameObject go = mParms.messageTarget;
			if (go != null && !string.IsNullOrEmpty(mParms.messageName))
				go.SendMessage(mParms.messageName, mParms.messageValue, mParms.messageOptions);
		}

		void Startup()
		{
			mProps = new List<PropTween>();
			Type type = mTarget.GetType();
			foreach (TweenParms.PropParm pp in mParms.props)
			{
				PropTween pt = new PropTween();
				PropertyInfo pi = type.GetProperty(pp.name, BindingFlags.Public | BindingFlags.Instance);
				if (pi != null)
				{
					pt.get = () => pi.GetValue(mTarget, null);
					pt.set = v => pi.SetValue(mTarget, v, null);
				}
				else
				{
					FieldInfo fi = type.GetField(pp.name, BindingFlags.Public | BindingFlags.Instance);
					if (fi == null) throw new ArgumentException("HOTween: " + type.Name + " has no field or property " + pp.name);
					pt.get = () => fi.GetValue(mTarget);
					pt.set = v => fi.SetValue(mTarget, v);
				}
				pt.start = pt.get();
				if (pt.start is Quaternion)
				{
					Quaternion q = (Quaternion)pt.start;
					if (pp.value is Vector3)
					{
						pt.eulerChange = pp.isRelative;
						pt.change = pp.value;
						pt.end = pp.isRelative ? q * Quaternion.Euler((Vector3)pp.value) : Quaternion.Euler((Vector3)pp.value);
					}
					else pt.end = pp.isRelative ? q * (Quaternion)pp.value : pp.value;
				}
				else
				{
					pt.end = pp.isRelative ? Combine(pt.start, pp.value, 1f) : Convert(pt.start, pp.value);
					pt.change = Combine(pt.end, pt.start, -1f);
				}
				mProps.Add(pt);
			}
		}

		static object Convert(object like, object v)
		{
			if (like is float) return System.Convert.ToSingle(v);
			return v;
		}

		static object Lerp(PropTween pt, float e)
		{
			if (pt.start is Quaternion)
			{
				Quaternion q = (Quaternion)pt.start;
				if (pt.eulerChange) return q * Quaternion.Euler(Scale((Vector3)pt.change, e));
				return Quaternion.Slerp(q, (Quaternion)pt.end, e);
			}
			return Combine(pt.start, pt.change, e);
		}

		static Vector3 Scale(Vector3 v, float k) { return new Vector3(v.x * k, v.y * k, v.z * k); }

		/// <summary>a + b * k, for float, Vector3, Vector4 and Color.</summary>
		static object Combine(object a, object b, float k)
		{
			if (a is float) return (float)a + System.Convert.ToSingle(b) * k;
			if (a is Vector3)
			{
				Vector3 x = (Vector3)a, y = (Vector3)b;
				return new Vector3(x.x + y.x * k, x.y + y.y * k, x.z + y.z * k);
			}
			if (a is Vector4)
			{
				Vector4 x = (Vector4)a, y = (Vector4)b;
				return new Vector4(x.x + y.x * k, x.y + y.y * k, x.z + y.z * k, x.w + y.w * k);
			}
			if (a is Color)
			{
				Color x = (Color)a, y = (Color)b;
				return new Color(x.r + y.r * k, x.g + y.g * k, x.b + y.b * k, x.a + y.a * k);
			}
			// Types that HOTween tweens through its other plugins, such as int, Vector2, Rect or
			// string, throw here instead.
			throw new ArgumentException("HOTween: cannot tween a " + a.GetType().Name);
		}
	}
}
