// Stand-in for the tween library (HOTween 1.x): the ease curves (the usual Penner equations), for t in 0..1.
using System;

namespace Holoville.HOTween
{
	internal static class Ease
	{
		const float PI = MathF.PI;

		public static float Apply(EaseType e, float t)
		{
			switch (e)
			{
			case EaseType.EaseInSine: return 1f - MathF.Cos(t * PI / 2f);
			case EaseType.EaseOutSine: return MathF.Sin(t * PI / 2f);
			case EaseType.EaseInOutSine: return -(MathF.Cos(PI * t) - 1f) / 2f;
			case EaseType.EaseInQuad: return In(t, 2);
			case EaseType.EaseOutQuad: return Out(t, 2);
			case EaseType.EaseInOutQuad: return InOut(t, 2);
			case EaseType.EaseInCubic: return In(t, 3);
			case EaseType.EaseOutCubic: return Out(t, 3);
			case EaseType.EaseInOutCubic: return InOut(t, 3);
			case EaseType.EaseInQuart: return In(t, 4);
			case EaseType.EaseOutQuart: return Out(t, 4);
			case EaseType.EaseInOutQuart: return InOut(t, 4);
			case EaseType.EaseInQuint: return In(t, 5);
			case EaseType.EaseOutQuint: return Out(t, 5);
			case EaseType.EaseInOutQuint: return InOut(t, 5);
			case EaseType.EaseInExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * t - 10f);
			case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
			case EaseType.EaseInOutExpo:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.EaseInCirc: return 1f - MathF.Sqrt(1f - t * t);
			case EaseType.EaseOutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.EaseInOutCirc:
				return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f
					: (MathF.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			case EaseType.EaseInElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((10f * t - 10.75f) * (2f * PI / 3f));
			case EaseType.EaseOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return MathF.Pow(2f, -10f * t) * MathF.Sin((10f * t - 0.75f) * (2f * PI / 3f)) + 1f;
			case EaseType.EaseInOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				float c5 = 2f * PI / 4.5f;
				return t < 0.5f ? -(MathF.Pow(2f, 20f * t - 10f) * MathF.Sin((20f * t - 11.125f) * c5)) / 2f
					: MathF.Pow(2f, -20f * t + 10f) * MathF.Sin((20f * t - 11.125f) * c5) / 2f + 1f;
			case EaseType.EaseInBack: return 1 - OutBack(1f - t);
			case EaseType.EaseOutBack: return OutBack(t);
			case EaseType.EaseInOutBack:
				float s = 1.70158f * 1.525f;
				return t < 0.5f ? (2f * t) * (2f * t) * ((s + 1f) * 2f * t - s) / 2f
					: ((2f * t - 2f) * (2f * t - 2f) * ((s + 1f) * (2f * t - 2f) + s) + 2f) / 2f;
			case EaseType.EaseInBounce: return 1f - OutBounce(1f - t);
			case EaseType.EaseOutBounce: return OutBounce(t);
			case EaseType.EaseInOutBounce:
				return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
			default: return t;
			}
		}

		static float In(float t, int p) { return MathF.Pow(t, p); }
		static float Out(float t, int p) { return 1f - MathF.Pow(1f - t, p); }
		static float InOut(float t, int p)
		{
			return t < 0.5f ? MathF.Pow(2f, p - 1) * MathF.Pow(t, p) : 1f - MathF.Pow(2f - 2f * t, p) / 2f;
		}

		static float OutBack(float t)
		{
			const float s = 1.70158f;
			float u = t - 1f;
			return 1f + (s + 1f) * u * u * u + s * u * u;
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
