// Stand-in for DOTween (DG.Tweening): a small tween engine that moves values over simulated time,
// driven each frame by a component of its own as DOTween is. Only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum Ease {
		InSine,
		OutSine,
		InOutSine,
		InBack,
		OutBack
	}

	public enum RotateMode {
		Fast,
		FastBeyond360,
		LocalAxisAdd
	}

	/// <summary>
	/// Plays at once unless put in a sequence. Reads its start value when it starts, after its
	/// delay, then moves to its end value over its duration along its ease.
	/// </summary>
	public class Tween {
		internal readonly object target;
		internal float duration;
		internal float delay;
		internal Ease? ease;
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback onUpdate;
		internal TweenCallback onComplete;
		internal float clock;
		internal float offset;
		internal bool done;
		bool started;

		internal Tween(object target, float duration) {
			this.target = target;
			this.duration = duration;
			DOTween.Play(this);
		}

		internal float Length {
			get { return delay + duration; }
		}

		/// <summary>
		/// Moves to the given time since the tween began.
		/// </summary>
		internal virtual void Goto(float time) {
			if (done || time < delay) {
				return;
			}
			if (!started) {
				started = true;
				if (begin != null) {
					begin();
				}
			}
			float progress = duration > 0f ? Math.Min(1f, (time - delay) / duration) : 1f;
			if (apply != null) {
				apply(Eased(progress));
			}
			if (onUpdate != null) {
				onUpdate();
			}
			if (progress >= 1f) {
				done = true;
				if (onComplete != null) {
					onComplete();
				}
			}
		}

		float Eased(float p) {
			const float c1 = 1.70158f;
			const float c3 = c1 + 1f;
			switch (ease) {
			case Ease.InSine:
				return 1f - (float)Math.Cos(p * Math.PI / 2);
			case Ease.OutSine:
				return (float)Math.Sin(p * Math.PI / 2);
			case Ease.InOutSine:
				return -((float)Math.Cos(Math.PI * p) - 1f) / 2f;
			case Ease.InBack:
				return c3 * p * p * p - c1 * p * p;
			case Ease.OutBack:
				return 1f + c3 * (p - 1f) * (p - 1f) * (p - 1f) + c1 * (p - 1f) * (p - 1f);
			default:
				return p;
			}
		}
	}

	/// <summary>
	/// Plays its tweens each at its place: Append after all that is there, Join at the start of
	/// the last one appended, AppendInterval a pause.
	/// </summary>
	public sealed class Sequence : Tween {
		readonly List<Tween> parts = new List<Tween>();
		float lastStart;

		internal Sequence() : base(null, 0f) {
		}

		public Sequence Append(Tween tween) {
			return Insert(duration, tween);
		}

		public Sequence Join(Tween tween) {
			return Insert(lastStart, tween);
		}

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		Sequence Insert(float at, Tween tween) {
			DOTween.playing.Remove(tween);
			tween.offset = at;
			lastStart = at;
			parts.Add(tween);
			duration = Math.Max(duration, at + tween.Length);
			return this;
		}

		internal override void Goto(float time) {
			if (done || time < delay) {
				return;
			}
			foreach (Tween part in parts.ToArray()) {
				if (time - delay >= part.offset) {
					part.Goto(time - delay - part.offset);
				}
			}
			if (onUpdate != null) {
				onUpdate();
			}
			if (time - delay >= duration) {
				done = true;
				if (onComplete != null) {
					onComplete();
				}
			}
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> playing = new List<Tween>();
		static GameObject driver;

		public static Sequence Sequence() {
			return new Sequence();
		}

		public static Tween ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration) {
			Color from = default(Color);
			return new Tween(null, duration) {
				begin = () => from = getter(),
				apply = p => setter(new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * p))
			};
		}

		internal static void Play(Tween tween) {
			if (!driver) {
				driver = new GameObject("[DOTween]");
				driver.persistent = true;
				driver.AddComponent<DOTweenComponent>();
			}
			playing.Add(tween);
		}

		/// <summary>
		/// Advances every playing tween by one frame; a tween whose target is destroyed is killed.
		/// </summary>
		internal static void Advance(float deltaTime) {
			foreach (Tween tween in playing.ToArray()) {
				Transform transform = tween.target as Transform;
				if (!playing.Contains(tween) || (!ReferenceEquals(transform, null) && !transform)) {
					playing.Remove(tween);
					continue;
				}
				tween.clock += deltaTime;
				tween.Goto(tween.clock);
				if (tween.done) {
					playing.Remove(tween);
				}
			}
		}
	}

	class DOTweenComponent : MonoBehaviour {
		void Update() {
			DOTween.Advance(EngineLoop.FrameTime);
		}
	}

	public static class DOVirtual {
		public static Tween DelayedCall(float delay, TweenCallback callback) {
			return new Tween(null, 0f) { delay = delay, onComplete = callback };
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween {
			tween.ease = ease;
			return tween;
		}

		public static T SetDelay<T>(this T tween, float delay) where T : Tween {
			tween.delay = delay;
			return tween;
		}

		public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween {
			tween.onUpdate = action;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween {
			tween.onComplete = action;
			return tween;
		}
	}

	public static class ShortcutExtensions {
		public static Tween DOLocalMoveX(this Transform transform, float endValue, float duration, bool snapping = false) {
			float from = 0f;
			return new Tween(transform, duration) {
				begin = () => from = transform.localPosition.x,
				apply = p => {
					Vector3 position = transform.localPosition;
					position.x = from + (endValue - from) * p;
					transform.localPosition = position;
				}
			};
		}

		public static Tween DOLocalRotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return DORotate(transform, endValue, duration, mode);
		}

		/// <summary>
		/// Fast turns the short way to the angles, FastBeyond360 through the whole difference,
		/// LocalAxisAdd by the angles given.
		/// </summary>
		public static Tween DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			Vector3 from = Vector3.zero;
			Vector3 by = Vector3.zero;
			return new Tween(transform, duration) {
				begin = () => {
					from = transform.rotation.eulerAngles;
					by = mode == RotateMode.LocalAxisAdd ? endValue : endValue - from;
					if (mode == RotateMode.Fast) {
						by = new Vector3(Shortest(by.x), Shortest(by.y), Shortest(by.z));
					}
				},
				apply = p => transform.rotation = Quaternion.Euler(from + by * p)
			};
		}

		static float Shortest(float angle) {
			angle %= 360f;
			return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
		}

		public static Tween DOScale(this Transform transform, Vector3 endValue, float duration) {
			return To(transform, () => transform.localScale, value => transform.localScale = value, endValue, duration);
		}

		public static Tween DOMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false) {
			return To(transform, () => transform.position, value => transform.position = value, endValue, duration);
		}

		static Tween To(Transform transform, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) {
			Vector3 from = Vector3.zero;
			return new Tween(transform, duration) {
				begin = () => from = getter(),
				apply = p => setter(from + (endValue - from) * p)
			};
		}

		/// <summary>
		/// Stops the tweens on this transform, without their OnComplete.
		/// </summary>
		public static void DOKill(this Transform transform) {
			DOTween.playing.RemoveAll(tween => ReferenceEquals(tween.target, transform));
		}
	}
}
