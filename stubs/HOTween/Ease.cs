// Stand-in for the tween library (HOTween 1.x): the ease curves the game names (the usual Penner equations),
// for t in 0..1.
using System;

namespace Holoville.HOTween
{
	internal static class Ease
	{
		public static float Apply(EaseType e, float t)
		{
			switch (e)
			{
			case EaseType.EaseOutSine: return MathF.Sin(t * MathF.PI / 2f);
			case EaseType.EaseInQuad: return t * t;
			case EaseType.EaseOutQuad: return Out(t, 2);
			case EaseType.EaseInOutQuad: return InOut(t, 2);
			case EaseType.EaseOutQuart: return Out(t, 4);
			case EaseType.EaseInOutQuart: return InOut(t, 4);
			case EaseType.EaseInOutCirc:
				return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f
					: (MathF.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			case EaseType.EaseInBack:
				const float s = 1.70158f;
				return t * t * ((s + 1f) * t - s);
			case EaseType.EaseOutBounce: return OutBounce(t);
			// Any other value is eased linearly; HOTween's own EaseType has many more curves, such
			// as the cubic, expo and elastic ones.
			default: return t;
			}
		}

		static float Out(float t, int p) { return 1f - MathF.Pow(1f - t, p); }
		static float InOut(float t, int p)
		{
			return t < 0.5f ? MathF.Pow(2f, p - 1) * MathF.Pow(t, p) : 1f - MathF.Pow(2f - 2f * t, p) / 2f;
		}

		static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
