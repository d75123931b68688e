// Stand-in for HOTween (Holoville.HOTween): a small working tween engine. HOTween.Init adds the
// object whose Update advances every tween by Time.deltaTime, so a time scale of 0 freezes them.
// Tweens set the named property or field by reflection, easing Vector3 and Color values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		/// <summary>
		/// Moves on by deltaTime; true once finished.
		/// </summary>
		internal abstract bool Advance(float deltaTime);
	}
}

namespace Holoville.HOTween
{
	/// <summary>
	/// This stub defines only these six ease types and two loop types out of HOTween's larger sets.
	/// </summary>
	public enum EaseType { EaseOutQuad, EaseInSine, EaseInQuart, EaseOutExpo, EaseInBounce, EaseOutBounce }

	public enum LoopType { Restart, Yoyo }

	public interface IHOTweenComponent
	{
	}

	public static class HOTween
	{
		static List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static GameObject updater;
		static bool overwrite;

		class Updater : MonoBehaviour
		{
			void Update()
			{
				foreach (ABSTweenComponent tween in tweens.ToArray())
					if (tweens.Contains(tween) && tween.Advance(Time.deltaTime))
						tweens.Remove(tween);
			}
		}

		/// <summary>
		/// This stub ignores permanentInstance and renameInstanceToCountTweens: its updater is
		/// neither kept across scene loads nor renamed, as HOTween does when they are true.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			overwrite = allowOverwriteManager;
			if (!updater)
			{
				updater = new GameObject("HOTween");
				updater.AddComponent<Updater>();
			}
		}

		public static void EnableOverwriteManager(bool active)
		{
			overwrite = active;
		}

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		/// <summary>
		/// isRelative is ignored in this stub, so endValue is always absolute; in HOTween a
		/// relative endValue is added to the start value.
		/// </summary>
		public static Tweener To(object target, float duration, string propName, object endValue, bool isRelative, EaseType easeType, float delay)
		{
			TweenParms parms = new TweenParms().Prop(propName, endValue).Ease(easeType);
			parms.delay = delay;
			return To(target, duration, parms);
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tween = new Tweener(target, duration, parms);
			tweens.Add(tween);
			return tween;
		}

		internal static void Add(ABSTweenComponent tween)
		{
			tweens.Add(tween);
		}

		internal static void Remove(ABSTweenComponent tween)
		{
			tweens.Remove(tween);
		}

		/// <summary>
		/// With the overwrite manager on, a tween that starts ends the running tweens of the same
		/// property of the same target.
		/// </summary>
		internal static void Overwrite(Tweener started)
		{
			if (overwrite)
				tweens.RemoveAll(t => t != started && t is Tweener && ((Tweener)t).Shares(started));
		}
	}

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endVal)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}
	}

	public class Tweener : ABSTweenComponent
	{
		object target;
		internal float duration;
		TweenParms parms;
		object[] from;
		float elapsed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		internal bool Shares(Tweener other)
		{
			return target == other.target && parms.props.Exists(p => other.parms.props.Exists(o => o.Key == p.Key));
		}

		internal bool TargetDestroyed
		{
			get { return target is UnityEngine.Object && !(UnityEngine.Object)target; }
		}

		internal override bool Advance(float deltaTime)
		{
			if (TargetDestroyed)
				return true;
			elapsed += deltaTime;
			if (elapsed < parms.delay)
				return false;
			if (from == null)
				HOTween.Overwrite(this);
			float t = duration > 0 ? Math.Min(1, (elapsed - parms.delay) / duration) : 1;
			Goto(t);
			if (t < 1)
				return false;
			if (parms.onComplete != null)
				parms.onComplete();
			return true;
		}

		/// <summary>
		/// Sets the properties at fraction t of the tween; the start values are taken on first use.
		/// </summary>
		internal void Goto(float t)
		{
			if (from == null)
				from = parms.props.ConvertAll(p => Member(p.Key, null)).ToArray();
			float eased = Ease(parms.ease, t);
			for (int i = 0; i < from.Length; ++i)
				Member(parms.props[i].Key, Lerp(from[i], parms.props[i].Value, eased));
		}

		internal void Rewind()
		{
			from = null;
		}

		/// <summary>
		/// Reads the named property or field, or writes it when value is given.
		/// </summary>
		object Member(string name, object value)
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			FieldInfo f = target.GetType().GetField(name);
			if (value != null && p != null)
				p.SetValue(target, value);
			else if (value != null)
				f.SetValue(target, value);
			return p != null ? p.GetValue(target) : f.GetValue(target);
		}

		/// <summary>
		/// Only Color and Vector3 are interpolated here; any other type, such as a float, fails the
		/// cast, while HOTween also tweens floats, ints, Vector2, Quaternion and more.
		/// </summary>
		static object Lerp(object a, object b, float t)
		{
			if (a is Color)
			{
				Color c = (Color)a, d = (Color)b;
				return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
			}
			Vector3 v = (Vector3)a;
			return v + ((Vector3)b - v) * t;
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
			case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.EaseInQuart: return t * t * t * t;
			case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.EaseInBounce: return 1 - Bounce(1 - t);
			case EaseType.EaseOutBounce: return Bounce(t);
			default: return t * (2 - t);
			}
		}

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f)
				return 7.5625f * t * t;
			if (t < 2 / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}

	public class SequenceParms
	{
		internal int loops = 1;
		internal LoopType loopType;

		public SequenceParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}
	}

	/// <summary>
	/// Plays its tweens one after another; -1 loops forever, Yoyo plays every other loop backwards.
	/// </summary>
	public class Sequence : ABSTweenComponent
	{
		SequenceParms parms;
		List<Tweener> items = new List<Tweener>();
		float duration, elapsed;
		bool playing = true;

		public Sequence(SequenceParms parms)
		{
			this.parms = parms;
			HOTween.Add(this);
		}

		public float Append(IHOTweenComponent twMember)
		{
			Tweener tween = (Tweener)twMember;
			HOTween.Remove(tween);
			items.Add(tween);
			duration += tween.duration;
			return duration;
		}

		public void Restart()
		{
			elapsed = 0;
			playing = true;
			items.ForEach(t => t.Rewind());
		}

		public void Pause()
		{
			playing = false;
		}

		internal override bool Advance(float deltaTime)
		{
			if (items.Exists(t => t.TargetDestroyed))
				return true;
			if (!playing || duration <= 0)
				return false;
			elapsed += deltaTime;
			int loop = (int)(elapsed / duration);
			bool done = parms.loops >= 0 && loop >= parms.loops;
			float time = done ? duration : elapsed - loop * duration;
			if (parms.loopType == LoopType.Yoyo && (done ? parms.loops - 1 : loop) % 2 == 1)
				time = duration - time;
			float start = 0;
			foreach (Tweener tween in items)
			{
				if (time <= start + tween.duration || tween == items[items.Count - 1])
				{
					tween.Goto(Math.Min(1, (time - start) / tween.duration));
					break;
				}
				start += tween.duration;
			}
			return done;
		}
	}
}
