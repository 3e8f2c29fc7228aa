// Small working replacement for the HOTween tweening library, which can't be had here: the members
// that the game's scripts call. HOTween's own kept object advances every tween each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }

	// Each loop adds the change of the first one.
	public enum LoopType { Incremental }

	public class TweenParms
	{
		internal string property;
		internal Vector3 endValue;
		internal int loops = 1;

		public TweenParms Prop(string propertyName, object endValue)
		{
			property = propertyName;
			this.endValue = (Vector3)endValue;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			return this;
		}

		public TweenParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			return this;
		}
	}

	public class Tweener
	{
		readonly UnityEngine.Object target;
		readonly float duration;
		readonly int loops;
		readonly Action<float> apply;
		readonly Vector3[] path;
		float elapsed;
		internal bool paused;

		// apply takes the loops done so far, fraction included.
		internal Tweener(UnityEngine.Object target, float duration, int loops, Action<float> apply, Vector3[] path = null)
		{
			this.target = target;
			this.duration = duration;
			this.loops = loops;
			this.apply = apply;
			this.path = path;
		}

		internal static float Length(Vector3[] points)
		{
			float length = 0;
			for (int i = 1; i < points.Length; i++)
				length += Vector3.Distance(points[i - 1], points[i]);
			return length;
		}

		public Vector3 GetPointOnPath(float t)
		{
			float left = t * Length(path);
			for (int i = 1; i < path.Length; i++)
			{
				float piece = Vector3.Distance(path[i - 1], path[i]);
				if (left <= piece)
					return Vector3.MoveTowards(path[i - 1], path[i], left);
				left -= piece;
			}
			return path[path.Length - 1];
		}

		// False once the tween is done or its target is gone.
		internal bool Advance(float deltaTime)
		{
			if (!target)
				return false;
			if (paused)
				return true;
			elapsed += deltaTime;
			float progress = elapsed / duration;
			bool done = loops >= 0 && progress >= loops;
			apply(done ? loops : progress);
			return !done;
		}
	}

	public static class HOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		static TweenRunner runner;

		// A Vector3 for a Quaternion property is taken as Euler angles.
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			PropertyInfo property = target.GetType().GetProperty(parms.property);
			bool euler = property.PropertyType == typeof(Quaternion);
			object start = property.GetValue(target);
			Vector3 from = euler ? ((Quaternion)start).eulerAngles : (Vector3)start;
			Vector3 change = parms.endValue - from;
			Tweener tween = new Tweener((UnityEngine.Object)target, duration, parms.loops, progress =>
			{
				Vector3 value = from + change * progress;
				property.SetValue(target, euler ? Quaternion.Euler(value) : (object)value);
			});
			Add(tween);
			return tween;
		}

		internal static void Add(Tweener tween)
		{
			if (!runner)
			{
				GameObject kept = new GameObject("HOTween");
				UnityEngine.Object.DontDestroyOnLoad(kept);
				runner = kept.AddComponent<TweenRunner>();
			}
			tweens.Add(tween);
		}
	}

	class TweenRunner : MonoBehaviour
	{
		void Update()
		{
			foreach (Tweener tween in HOTween.tweens.ToArray())
				if (!tween.Advance(Time.deltaTime))
					HOTween.tweens.Remove(tween);
		}
	}
}
