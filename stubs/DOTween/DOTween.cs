// Stand-in for the DOTween plug-in (DG.Tweening): fades, scales and moves that run each frame, own plain code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public enum Ease { OutBack, OutCubic }

	public delegate void TweenCallback();

	public class Tweener
	{
		internal UnityEngine.Object target;
		internal Func<float> getter;
		internal Action<float> setter;
		internal float from, to, duration, delay, elapsed;
		internal bool started, unscaled, killed;
		internal TweenCallback onComplete;

		/// <summary>
		/// SetEase is ignored in this stub, so every tween runs linearly; DOTween itself applies
		/// the chosen curve, such as the overshoot of OutBack.
		/// </summary>
		public Tweener SetEase(Ease ease) { return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public void Kill() { killed = true; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return TweenRunner.Add(target, () => target.color.a, a => target.color.a = a, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return TweenRunner.Add(target, () => target.localScale.x, s => target.localScale = new Vector3(s, s, s), endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return TweenRunner.Add(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenRunner : MonoBehaviour
	{
		static TweenRunner s_runner;
		static List<Tweener> s_tweens = new List<Tweener>();

		internal static Tweener Add(UnityEngine.Object target, Func<float> getter, Action<float> setter, float to, float duration)
		{
			if (s_runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				s_tweens.Clear();
				s_runner = go.AddComponent<TweenRunner>();
			}
			Tweener t = new Tweener();
			t.target = target;
			t.getter = getter;
			t.setter = setter;
			t.to = to;
			t.duration = duration;
			s_tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (Tweener t in s_tweens.ToArray())
			{
				if (t.killed || t.target == null)
				{
					s_tweens.Remove(t);
					continue;
				}
				float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.delay > 0)
				{
					t.delay -= dt;
					continue;
				}
				if (!t.started)
				{
					t.started = true;
					t.from = t.getter();
				}
				t.elapsed += dt;
				float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
				t.setter(t.from + (t.to - t.from) * k);
				if (k >= 1)
				{
					s_tweens.Remove(t);
					if (t.onComplete != null)
						t.onComplete();
				}
			}
		}
	}
}
