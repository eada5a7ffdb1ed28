// Stand-in for DOTween (DG.Tweening): tweens run linear in scaled time from a runner object, whatever the ease.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// The MonoBehaviour that advances every tween each frame.
	public class DOTweenComponent : MonoBehaviour
	{
		internal List<Tween> tweens = new List<Tween>();

		private void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.active && !t.Step(Time.deltaTime))
				{
					t.active = false;
				}
			}
			tweens.RemoveAll(t => !t.active);
		}
	}
}

namespace DG.Tweening
{
	/// <summary>
	/// DOTween has many more eases; only these three exist here.
	/// </summary>
	public enum Ease { Linear, InBack, OutBack }

	/// <summary>
	/// DOTween also has LoopType.Incremental, which this stub lacks.
	/// </summary>
	public enum LoopType { Restart, Yoyo }

	/// <summary>
	/// DOTween also has Fast, WorldAxisAdd and LocalAxisAdd; only FastBeyond360 exists here.
	/// </summary>
	public enum RotateMode { FastBeyond360 }

	public delegate void TweenCallback();

	public class Tween
	{
		internal bool active = true;
		internal UnityEngine.Object target;
		internal bool hasTarget;
		internal Func<Action<float>> setup; // reads the start value, returns the setter of progress 0..1
		internal Action<float> apply;
		internal float duration, delay, time;
		internal int loops = 1, loop;
		internal LoopType loopType;
		internal TweenCallback onComplete;

		static DOTweenComponent runner;

		internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			hasTarget = target != null;
			this.duration = duration;
			this.setup = setup;
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			runner.tweens.Add(this);
		}

		float Progress(int n, float p)
		{
			return loopType == LoopType.Yoyo && n % 2 == 1 ? 1f - p : p;
		}

		// False once the tween is over: finished, or its target destroyed.
		internal bool Step(float dt)
		{
			if (hasTarget && target == null)
			{
				return false;
			}
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
				{
					return true;
				}
				dt = -delay;
				delay = 0f;
			}
			time += dt;
			while (time >= duration)
			{
				if (loops >= 0 && loop + 1 >= loops)
				{
					Finish();
					return false;
				}
				loop++;
				time -= duration;
			}
			Apply(Progress(loop, time / duration));
			return true;
		}

		// The start value is read on the first step, after the delay.
		Action<float> Apply
		{
			get { return apply ??= setup(); }
		}

		void Finish()
		{
			Apply(Progress(loops < 0 ? 0 : loops - 1, 1f));
			active = false;
			onComplete?.Invoke();
		}

		// Jumps to the end, calls OnComplete and kills the tween.
		public void Complete()
		{
			if (active && !(hasTarget && target == null))
			{
				Finish();
			}
			active = false;
		}
	}

	public static class DOTween
	{
		public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new Tween(null, duration, () =>
			{
				int from = getter();
				return p => setter((int)Math.Round(from + (endValue - from) * p));
			});
		}
	}

	public static class TweenExtensions
	{
		// An extension, so a null tween can be killed.
		public static void Kill(this Tween t, bool complete)
		{
			if (t == null)
			{
				return;
			}
			if (complete)
			{
				t.Complete();
			}
			t.active = false;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		static Func<Action<float>> Lerp(Func<Vector3> get, Action<Vector3> set, Vector3 to)
		{
			return () =>
			{
				Vector3 from = get();
				return p => set(from + (to - from) * p);
			};
		}

		static Func<Action<float>> Lerp(Func<float> get, Action<float> set, float to)
		{
			return () =>
			{
				float from = get();
				return p => set(from + (to - from) * p);
			};
		}

		public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return new Tween(t, duration, Lerp(() => t.position, v => t.position = v, endValue));
		}

		/// <summary>
		/// snapping is ignored here, while DOTween rounds the tweened values to integers when it is
		/// true.
		/// </summary>
		public static Tween DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return new Tween(t, duration, Lerp(() => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue));
		}

		public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
		{
			return new Tween(t, duration, Lerp(() => t.localPosition, v => t.localPosition = v, endValue));
		}

		/// <summary>
		/// snapping is ignored, unlike DOTween, which snaps to integers when it is true.
		/// </summary>
		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return new Tween(t, duration, Lerp(() => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue));
		}

		public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return new Tween(t, duration, Lerp(() => t.localScale, v => t.localScale = v, endValue));
		}

		public static Tween DOScale(this Transform t, float endValue, float duration)
		{
			return t.DOScale(Vector3.one * endValue, duration);
		}

		// FastBeyond360: the angles go straight from the start to endValue, past 360 if asked.
		public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
		{
			return new Tween(t, duration, Lerp(() => t.rotation.Angles(), v => t.rotation = Quaternion.Euler(v), endValue));
		}

		public static Tween DOFade(this tk2dBaseSprite s, float endValue, float duration)
		{
			return new Tween(s, duration, Lerp(() => s.color.a, a => s.color = new Color(s.color.r, s.color.g, s.color.b, a), endValue));
		}

		public static Tween DOScale(this tk2dBaseSprite s, Vector3 endValue, float duration)
		{
			return new Tween(s, duration, Lerp(() => s.scale, v => s.scale = v, endValue));
		}

		public static Tween DOScale(this tk2dTextMesh s, Vector3 endValue, float duration)
		{
			return new Tween(s, duration, Lerp(() => s.scale, v => s.scale = v, endValue));
		}
	}
}
