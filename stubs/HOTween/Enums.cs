// Stand-in for the tween library (HOTween 1.x): the ease, loop and update types.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear, EaseOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutQuart, EaseInOutQuart,
		EaseInOutCirc, EaseInBack, EaseOutBounce,
	}

	/// <summary>Restart: each loop starts over; Yoyo: every other loop plays backwards.</summary>
	public enum LoopType { Restart, Yoyo }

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
