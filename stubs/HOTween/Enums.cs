// Stand-in for the tween library (HOTween 1.x): the ease, loop and update types.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInSine, EaseOutSine, EaseInOutSine,
		EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseInCubic, EaseOutCubic, EaseInOutCubic,
		EaseInQuart, EaseOutQuart, EaseInOutQuart,
		EaseInQuint, EaseOutQuint, EaseInOutQuint,
		EaseInExpo, EaseOutExpo, EaseInOutExpo,
		EaseInCirc, EaseOutCirc, EaseInOutCirc,
		EaseInElastic, EaseOutElastic, EaseInOutElastic,
		EaseInBack, EaseOutBack, EaseInOutBack,
		EaseInBounce, EaseOutBounce, EaseInOutBounce,
	}

	/// <summary>Restart: each loop starts over; Yoyo: every other loop plays backwards; Incremental: each loop
	/// goes on from where the last one ended.</summary>
	public enum LoopType { Restart, Yoyo, Incremental }

	/// <summary>All run once a frame; TimeScaleIndependentUpdate ignores Time.timeScale.</summary>
	public enum UpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween.Plugins
{
	// HOTween's plugins namespace; the game names it in a using but calls no plugin.
	internal static class PluginsPlaceholder { }
}
