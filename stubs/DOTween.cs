// Stand-in of DOTween: scale tweens and sequences, advanced by the stand-in engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutSine }

	public class Tween
	{
		internal float duration, elapsed;
		/// <summary>
		/// A tween with no SetEase runs linearly here, whereas DOTween's default ease is OutQuad.
		/// </summary>
		internal Ease ease;
		internal Func<Action<float>> begin = () => t => { };
		Action<float> apply;

		public Tween SetEase(Ease value)
		{
			ease = value;
			return this;
		}

		// Returns the time left over once the tween has ended, else a negative number.
		internal virtual float advance(float dt)
		{
			apply = apply ?? begin();
			elapsed += dt;
			float t = Math.Min(elapsed / duration, 1);
			apply(ease == Ease.OutSine ? (float)Math.Sin(t * Math.PI / 2) : t);
			return elapsed - duration;
		}
	}

	public class Sequence : Tween
	{
		List<Tween> parts = new List<Tween>();
		Action complete;

		public Sequence Append(Tween tween)
		{
			DOTween.playing.Remove(tween);
			parts.Add(tween);
			return this;
		}

		public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });

		public Sequence OnComplete(Action action)
		{
			complete = action;
			return this;
		}

		internal override float advance(float dt)
		{
			for (; parts.Count > 0; parts.RemoveAt(0))
				if ((dt = parts[0].advance(dt)) < 0)
					return dt;
			// OnComplete exists only on Sequence here, whereas DOTween offers it on any tween.
			complete?.Invoke();
			return dt;
		}
	}

	public static class DOTween
	{
		internal static List<Tween> playing = new List<Tween>();

		public static Sequence Sequence() => play(new Sequence());

		internal static T play<T>(T tween) where T : Tween
		{
			playing.Add(tween);
			return tween;
		}

		internal static void update(float dt)
		{
			foreach (var tween in playing.ToArray())
				if (tween.advance(dt) >= 0)
					playing.Remove(tween);
		}

		public static Tween DOScale(this Transform transform, float endValue, float duration)
		{
			return play(new Tween
			{
				duration = duration,
				begin = () =>
				{
					Vector3 from = transform.localScale;
					return t => transform.localScale = from + (new Vector3(endValue, endValue, endValue) - from) * t;
				}
			});
		}
	}
}
