using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Tween helpers. Each one tweens the object it is given (the Transform or the widget), so
/// HOTween.Kill on that object stops it. onComplete runs when the tween ends; delay is in seconds.
/// </summary>
public class CSCommonFunctionScript {

	public static void LocalMoveTo(Transform target, Vector3 position, float time, EaseType ease, TweenDelegate.TweenCallback onComplete = null, float delay = 0f) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, false).Prop("localPosition", position));
	}

	/// <summary>
	/// With ignoreTimeScale the tween runs while Time.timeScale is 0 (paused screens).
	/// </summary>
	public static void LocalScaleTo(Transform target, Vector3 scale, float time, EaseType ease, TweenDelegate.TweenCallback onComplete = null, float delay = 0f, bool ignoreTimeScale = false) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, ignoreTimeScale).Prop("localScale", scale));
	}

	public static void ColorTo(UIWidget target, Color color, float time, EaseType ease, TweenDelegate.TweenCallback onComplete = null, float delay = 0f, bool ignoreTimeScale = false) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, ignoreTimeScale).Prop("color", color));
	}

	/// <summary>
	/// Tweens the label's text colour and its outline/shadow colour together.
	/// </summary>
	public static void FontColorTo(UILabel target, Color color, Color effectColor, float time, EaseType ease, TweenDelegate.TweenCallback onComplete, float delay) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, false).Prop("color", color).Prop("effectColor", effectColor));
	}

	/// <summary>
	/// Tweens the float named property (e.g. a panel's "alpha", a slider's "sliderValue") to 1.
	/// </summary>
	public static void BlendingToOne(object target, string property, float time, EaseType ease, TweenDelegate.TweenCallback onComplete = null, float delay = 0f) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, false).Prop(property, 1f));
	}

	public static void BlendingToZero(object target, string property, float time, EaseType ease, TweenDelegate.TweenCallback onComplete = null, float delay = 0f) {
		HOTween.To(target, time, Parms(ease, onComplete, delay, false).Prop(property, 0f));
	}

	/// <summary>
	/// The first descendant named exactly childName, searched depth first; null if none.
	/// </summary>
	public static Transform GetChildByEquals(Transform parent, string childName) {
		foreach (Transform child in parent) {
			if (child.name.Equals(childName)) {
				return child;
			}
			Transform found = GetChildByEquals(child, childName);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	protected static TweenParms Parms(EaseType ease, TweenDelegate.TweenCallback onComplete, float delay, bool ignoreTimeScale) {
		TweenParms parms = new TweenParms().Ease(ease).Delay(delay).OnComplete(onComplete);
		if (ignoreTimeScale) {
			parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		}
		return parms;
	}
}
