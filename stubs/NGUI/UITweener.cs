// Stand-in for the UI library (NGUI 2.x): the base of the UI tweens. Runs for real in Update: waits `delay`,
// then moves a factor from 0 to 1 over `duration` (scaled time, or unscaled with ignoreTimeScale), shaped by
// `method`, and hands it to Sample. Style.Once: at the end it disables itself and sends callWhenFinished
// (with the tween as argument) to eventReceiver. Loop restarts; PingPong goes back and forth.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public bool steeperCurves = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	[System.NonSerialized] float mDelayed = 0f;
	[System.NonSerialized] float mFactor = 0f;
	[System.NonSerialized] float mDirection = 1f;

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (mDelayed < delay)
		{
			mDelayed += dt;
			if (mDelayed < delay) return;
			dt = mDelayed - delay;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;

		if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}

		bool finished = style == Style.Once && mFactor >= 1f;
		if (finished) mFactor = 1f;
		Sample(mFactor, finished);
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Applies the curve of `method` to the factor and updates the tweened value.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
		case Method.EaseIn:
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
			if (steeperCurves) val *= val;
			break;
		case Method.EaseOut:
			val = Mathf.Sin(0.5f * Mathf.PI * val);
			if (steeperCurves) val = 1f - (1f - val) * (1f - val);
			break;
		case Method.EaseInOut:
			val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
			if (steeperCurves)
			{
				// Steepen each half around the middle.
				float v = val * 2f - 1f;
				float sign = v < 0f ? -1f : 1f;
				float r = 1f - Mathf.Abs(v);
				val = sign * (1f - r * r) * 0.5f + 0.5f;
			}
			break;
		case Method.BounceIn:
			val = 1f - Bounce(1f - val);
			break;
		case Method.BounceOut:
			val = Bounce(val);
			break;
		}
		OnUpdate(val, isFinished);
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	/// <summary>Sets the tweened value for the shaped factor (0 = start, 1 = end).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}
