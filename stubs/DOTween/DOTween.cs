// Stand-in for DOTween's core (DG.Tweening: DOTween, Tween, Tweener, Sequence, Ease), advanced by the engine stand-in's frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// This stub has only these eases, far fewer than DOTween's Ease; Unset eases as OutQuad, which
	/// is DOTween's default ease.
	/// </summary>
	public enum Ease { Unset, Linear, InCubic, OutCirc, InBack, OutBack, OutElastic, InOutElastic, InBounce, InOutBounce }
	public enum RotateMode { Fast, FastBeyond360 }
	public enum PathType { Linear, CatmullRom }

	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// A running tween. Its time counts from creation: first the delay, then `loops` runs of `duration` (-1 loops = forever).
	public abstract class Tween
	{
		internal UnityEngine.Object target;   // killed once this object is destroyed (null: no target)
		internal float duration, delay, time;
		internal int loops = 1, loopIndex;
		internal Ease ease = Ease.Unset;
		internal TweenCallback onComplete;
		internal bool started, playing = true, complete, killed, nested;

		internal const float Epsilon = 1e-4f;   // frame times add up with float rounding

		internal float TotalDuration => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

		public void Play() { if (!killed) playing = true; }
		public void Pause() { playing = false; }

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete && !this.complete) Complete();
			killed = true;
		}

		public void Complete() { if (!killed && !complete && loops >= 0) Goto(TotalDuration); }

		// Positions the tween at `t` seconds from its creation: applies the value, fires callbacks in order.
		internal void Goto(float t)
		{
			if (killed || complete) return;
			time = t;
			float local = t - delay;
			if (local < -Epsilon) return;
			try
			{
				if (!started) { started = true; Begin(); }
				if (loops >= 0 && local >= duration * loops - Epsilon)
				{
					Apply(duration);
					complete = true;
					onComplete?.Invoke();
					return;
				}
				int index = duration > 0 ? (int)((local + Epsilon) / duration) : 0;
				if (index > loopIndex)
				{
					Apply(duration);   // finish the previous loop, then restart
					loopIndex = index;
					Rewind();
				}
				Apply(Math.Max(0f, local - index * duration));
			}
			catch (Exception e)
			{
				Debug.LogError("[DOTween] tween killed after an error in its target or callback: " + e);
				killed = true;
			}
		}

		internal virtual void Begin() { }
		internal virtual void Rewind() { }
		internal abstract void Apply(float t);
	}

	// A tween that drives one value from its start (read when it starts) to an end value.
	public class Tweener : Tween
	{
		readonly Action begin;
		readonly Action<float> apply;
		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
			TweenManager.Add(this);
		}
		internal override void Begin() => begin?.Invoke();
		internal override void Apply(float t) => apply(Easing.Evaluate(ease, duration > 0 ? t / duration : 1f));
	}

	// Tweens, intervals and callbacks placed on one timeline. Nothing can be added once it has started.
	public class Sequence : Tween
	{
		sealed class Entry { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
		readonly List<Entry> entries = new List<Entry>();

		internal Sequence() { TweenManager.Add(this); }

		bool Locked(string what)
		{
			if (!started && !killed && !nested) return false;
			Debug.LogWarning("[DOTween] " + what + " ignored: the sequence has already started or was killed");
			return true;
		}

		public Sequence Append(Tween t) => Insert(duration, t);
		public Sequence Insert(float atPosition, Tween t)
		{
			if (t == null || Locked("Insert")) return this;
			t.nested = true;
			TweenManager.Remove(t);
			entries.Add(new Entry { at = atPosition, tween = t });
			duration = Math.Max(duration, atPosition + t.TotalDuration);
			return this;
		}
		public Sequence AppendInterval(float interval)
		{
			if (!Locked("AppendInterval")) duration += interval;
			return this;
		}
		public Sequence AppendCallback(TweenCallback callback)
		{
			if (callback != null && !Locked("AppendCallback")) entries.Add(new Entry { at = duration, callback = callback });
			return this;
		}

		internal override void Rewind()
		{
			foreach (Entry e in entries)
			{
				e.fired = false;
				if (e.tween != null) { e.tween.complete = false; e.tween.loopIndex = 0; }
			}
		}

		internal override void Apply(float t)
		{
			foreach (Entry e in entries)
			{
				if (t < e.at - Epsilon) continue;
				if (e.callback != null) { if (!e.fired) { e.fired = true; e.callback(); } }
				else if (e.tween.target is object && e.tween.target == null) e.tween.killed = true;
				else e.tween.Goto(Math.Min(t - e.at, e.tween.TotalDuration));
			}
		}
	}

	public delegate void TweenCallback();

	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float from = 0;
			return new Tweener(null, duration, () => from = getter(), e => setter(from + (endValue - from) * e));
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			int from = 0;
			return new Tweener(null, duration, () => from = getter(), e => setter((int)Math.Round(from + (endValue - from) * (double)e)));
		}
	}

	// Keeps the live top-level tweens and advances them from a hidden object's Update by Time.deltaTime.
	internal static class TweenManager
	{
		static readonly List<Tween> s_Live = new List<Tween>();
		static DOTweenComponent s_Runner;

		internal static void Add(Tween t)
		{
			s_Live.Add(t);
			if (s_Runner == null)
			{
				var go = new GameObject("[DOTween]");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<DOTweenComponent>();
			}
		}

		internal static void Remove(Tween t) => s_Live.Remove(t);

		internal static IEnumerable<Tween> WithTarget(object target) => s_Live.FindAll(t => !t.killed && ReferenceEquals(t.target, target));

		internal static void Update(float dt)
		{
			foreach (Tween t in s_Live.ToArray())
			{
				if (t.target is object && t.target == null) t.killed = true;   // its object was destroyed
				if (!t.killed && t.playing) t.Goto(t.time + dt);
			}
			s_Live.RemoveAll(t => t.killed || t.complete);
		}
	}

	public sealed class DOTweenComponent : MonoBehaviour
	{
		void Update() => TweenManager.Update(Time.deltaTime);
	}

	// Plain easing curves, t in [0,1].
	internal static class Easing
	{
		const float C1 = 1.70158f, C3 = C1 + 1;

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InBack: return C3 * t * t * t - C1 * t * t;
				case Ease.OutBack: return 1 + C3 * (t - 1) * (t - 1) * (t - 1) + C1 * (t - 1) * (t - 1);
				case Ease.OutElastic: return OutElastic(t);
				case Ease.InOutElastic: return t < 0.5f ? (1 - OutElastic(1 - 2 * t)) / 2 : (1 + OutElastic(2 * t - 1)) / 2;
				case Ease.InBounce: return 1 - OutBounce(1 - t);
				case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
				default: return 1 - (1 - t) * (1 - t);   // OutQuad, the default ease
			}
		}

		static float OutElastic(float t) =>
			t <= 0 ? 0 : t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
