// Stand-in for DOTween's shortcut and settings extension methods (DG.Tweening: DOMove, DOScale, SetEase, OnComplete, …) the code calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { if (!t.started) t.loops = loops == 0 ? 1 : loops; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

		static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
		{
			Vector3 from = default;
			return new Tweener(target, duration, () => from = get(), e => set(Lerp(from, end, e)));
		}

		static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
		{
			float from = 0;
			return new Tweener(target, duration, () => from = get(), e => set(from + (end - from) * e));
		}

		// Transform
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
			To(t, duration, () => t.position, v => t.position = v, endValue);
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
			To(t, duration, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue);
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			To(t, duration, () => t.localScale, v => t.localScale = v, endValue);
		public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
			To(t, duration, () => t.localScale.y, y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, endValue);
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Rotate(t, endValue, duration, mode, false);
		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Rotate(t, endValue, duration, mode, true);

		// Fast: each angle takes the short way round (at most 180°); FastBeyond360: goes from the current angles to the given ones as written.
		static Tweener Rotate(Transform t, Vector3 end, float duration, RotateMode mode, bool local)
		{
			Vector3 from = default, to = end;
			return new Tweener(t, duration,
				() =>
				{
					from = local ? t.localEulerAngles : t.eulerAngles;
					if (mode == RotateMode.Fast) to = new Vector3(Near(from.x, end.x), Near(from.y, end.y), Near(from.z, end.z));
				},
				e => { if (local) t.localEulerAngles = Lerp(from, to, e); else t.eulerAngles = Lerp(from, to, e); });
		}

		static float Near(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
			return from + d;
		}

		// Moves through the waypoints, starting from the current position, at even speed along the polyline.
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
		{
			Vector3[] p = null;
			float[] len = null;
			return new Tweener(t, duration,
				() =>
				{
					p = new Vector3[path.Length + 1];
					p[0] = t.position;
					Array.Copy(path, 0, p, 1, path.Length);
					len = new float[p.Length];
					for (int i = 1; i < p.Length; i++) len[i] = len[i - 1] + (p[i] - p[i - 1]).magnitude;
				},
				e => t.position = PathPoint(p, len, pathType, e));
		}

		static Vector3 PathPoint(Vector3[] p, float[] len, PathType type, float e)
		{
			if (p.Length == 1) return p[0];
			float dist = e * len[len.Length - 1];
			int i = 1;
			while (i < p.Length - 1 && len[i] < dist) i++;
			float seg = len[i] - len[i - 1];
			float s = seg > 0 ? (dist - len[i - 1]) / seg : 1f;
			if (type == PathType.Linear) return Lerp(p[i - 1], p[i], s);
			Vector3 a = p[Math.Max(i - 2, 0)], b = p[i - 1], c = p[i], d = p[Math.Min(i + 1, p.Length - 1)];
			return (b * 2f + (c - a) * s + (a * 2f - b * 5f + c * 4f - d) * (s * s) + (b * 3f - a - c * 3f + d) * (s * s * s)) * 0.5f;
		}

		// Pulses the scale around its start value `vibrato` times, fading out if asked, and ends on the start value.
		public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			Vector3 from = default;
			return new Tweener(t, duration, () => from = t.localScale, e =>
			{
				// The randomness argument is ignored in this stub: every axis gets the same sine
				// pulse, while DOTween's shake varies each pulse by a random amount.
				float k = e >= 1f ? 0f : strength * (fadeOut ? 1f - e : 1f) * (float)Math.Sin(2 * Math.PI * vibrato * e);
				t.localScale = from + Vector3.one * k;
			}).SetEase(Ease.Linear);
		}

		// Jumps every running tween of this transform to its end (firing OnComplete); returns how many.
		public static int DOComplete(this Transform t)
		{
			int n = 0;
			foreach (Tween tw in TweenManager.WithTarget(t)) { tw.Complete(); n++; }
			return n;
		}

		// Kills every running tween of this component, without completing it; returns how many.
		public static int DOKill(this Component c)
		{
			int n = 0;
			foreach (Tween tw in TweenManager.WithTarget(c)) { tw.Kill(); n++; }
			return n;
		}

		// UI and other components
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
		{
			Vector2 from = default;
			return new Tweener(t, duration, () => from = t.anchoredPosition, e => t.anchoredPosition = from + (endValue - from) * e);
		}

		public static Tweener DOMove(this Rigidbody2D rb, Vector2 endValue, float duration)
		{
			Vector2 from = default;
			return new Tweener(rb, duration, () => from = rb.position, e => rb.position = from + (endValue - from) * e);
		}

		public static Tweener DOColor(this Image image, Color endValue, float duration)
		{
			Color from = default;
			return new Tweener(image, duration, () => from = image.color, e => image.color = new Color(
				from.r + (endValue.r - from.r) * e, from.g + (endValue.g - from.g) * e,
				from.b + (endValue.b - from.b) * e, from.a + (endValue.a - from.a) * e));
		}

		public static Tweener DOFade(this Image image, float endValue, float duration) =>
			To(image, duration, () => image.color.a, a => { Color c = image.color; c.a = a; image.color = c; }, endValue);
		public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
			To(image, duration, () => image.fillAmount, v => image.fillAmount = v, endValue);
		public static Tweener DOFade(this CanvasGroup group, float endValue, float duration) =>
			To(group, duration, () => group.alpha, a => group.alpha = a, endValue);
		public static Tweener DOOrthoSize(this Camera camera, float endValue, float duration) =>
			To(camera, duration, () => camera.orthographicSize, v => camera.orthographicSize = v, endValue);
		public static Tweener DOValue(this Slider slider, float endValue, float duration, bool snapping = false) =>
			To(slider, duration, () => slider.value, v => slider.value = snapping ? (float)Math.Round(v) : v, endValue);
	}
}
