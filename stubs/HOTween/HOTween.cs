// Stand-in for the HOTween tween library: To moves a transform's localPosition, localScale or
// localRotation (given as Euler angles) to a value over the frame time, after its delay and with its
// ease, calling OnPlay as it starts and OnComplete at its end. Not the library.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public delegate void TweenCallback();
}

namespace Holoville.HOTween
{
	public enum EaseType { EaseOutQuad, EaseOutBounce }

	public class TweenParms
	{
		internal string property;
		internal Vector3 to;
		internal EaseType ease;
		internal float delay;
		internal TweenCallback onPlay, onComplete;

		public TweenParms Prop(string propertyName, Vector3 endValue) { property = propertyName; to = endValue; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms OnPlay(TweenCallback callback) { onPlay = callback; return this; }
		public TweenParms OnComplete(TweenCallback callback) { onComplete = callback; return this; }
	}

	public class Tweener
	{
		internal Transform target;
		internal TweenParms parms;
		internal float duration, elapsed;
		internal bool playing, killed;
		Vector3 from;
		Quaternion fromRotation;

		// Moves on by the frame time; true once complete.
		internal bool Advance(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < parms.delay)
				return false;
			if (!playing)
			{
				playing = true;
				from = parms.property == "localScale" ? target.localScale : target.localPosition;
				fromRotation = target.localRotation;
				parms.onPlay?.Invoke();
			}
			float k = duration <= 0 ? 1f : Mathf.Clamp((elapsed - parms.delay) / duration, 0f, 1f);
			float e = k == 1f ? 1f : parms.ease == EaseType.EaseOutBounce ? Bounce(k) : 1 - (1 - k) * (1 - k);
			if (killed || !target)
				return true;
			if (parms.property == "localRotation")
				target.localRotation = Quaternion.Slerp(fromRotation, Quaternion.Euler(parms.to), e);
			else if (parms.property == "localScale")
				target.localScale = from + (parms.to - from) * e;
			else
				target.localPosition = from + (parms.to - from) * e;
			if (k < 1f)
				return false;
			parms.onComplete?.Invoke();
			return true;
		}

		static float Bounce(float k)
		{
			if (k < 1 / 2.75f)
				return 7.5625f * k * k;
			if (k < 2 / 2.75f)
				return 7.5625f * (k -= 1.5f / 2.75f) * k + 0.75f;
			if (k < 2.5f / 2.75f)
				return 7.5625f * (k -= 2.25f / 2.75f) * k + 0.9375f;
			return 7.5625f * (k -= 2.625f / 2.75f) * k + 0.984375f;
		}
	}

	public static class HOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var t = new Tweener { target = (Transform)target, duration = duration, parms = parms };
			tweens.Add(t);
			return t;
		}

		public static int Kill(object target)
		{
			foreach (var t in tweens)
				if ((object)t.target == target)
					t.killed = true;
			return tweens.RemoveAll(t => t.killed);
		}

		internal static void Update()
		{
			foreach (var t in tweens.ToArray())
				if (!t.killed && t.Advance(Time.deltaTime))
					tweens.Remove(t);
		}
	}
}
