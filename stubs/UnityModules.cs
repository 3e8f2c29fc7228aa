// Stand-in for UnityEngine's components and services (Transform, Animation, Animator, Rigidbody,
// Physics, NavMeshAgent, Input, GUI, Screen, Debug): plain working versions of the members that the
// game's scripts call. There is no renderer; the only collider is a flat ground at y = 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	// World position and rotation; a child doesn't follow its parent's moves.
	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 0)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
	}

	// Keeps which clip plays; the clips are set by the scene.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get { AnimationState state; return states.TryGetValue(name, out state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}

		/// <summary>
		/// Unlike Unity, which returns false when no clip has that name, this returns true for any
		/// name and marks it as playing.
		/// </summary>
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			playing = animation;
		}

		public void Stop()
		{
			playing = null;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.GetEnumerator();
		}
	}

	public enum AnimatorControllerParameterType { Float, Bool }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		/// <summary>
		/// Unlike Unity, where this lists the controller's declared parameters, the stub builds the
		/// list from the names passed to SetBool and SetFloat, so a parameter shows up only once it
		/// has been set.
		/// </summary>
		public AnimatorControllerParameter[] parameters
		{
			get
			{
				return bools.Keys.Select(n => new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Bool })
					.Concat(floats.Keys.Select(n => new AnimatorControllerParameter { name = n, type = AnimatorControllerParameterType.Float })).ToArray();
			}
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		/// <summary>
		/// A name that was never set gives false here without the warning Unity logs for a
		/// parameter the controller lacks.
		/// </summary>
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float value; return floats.TryGetValue(name, out value) ? value : 0; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// One physics step: gravity, then the move, stopped by the ground.
		internal void Step()
		{
			velocity.y -= 9.81f * Time.deltaTime;
			Vector3 next = transform.position + velocity * Time.deltaTime;
			if (next.y < 0)
			{
				next.y = 0;
				velocity.y = 0;
			}
			transform.position = next;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 n = direction.normalized;
			return n.y < 0 && origin.y >= 0 && origin.y / -n.y <= maxDistance;
		}
	}

	public enum NavMeshPathStatus { PathComplete }

	// The ground is open, so every path is complete and straight.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? destination;

		public bool pathPending { get { return false; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public float remainingDistance { get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : Mathf.Infinity; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		/// <summary>
		/// Moves straight toward the destination until it is reached, ignoring stoppingDistance,
		/// acceleration and the agent's rotation, all of which Unity applies.
		/// </summary>
		internal void Step()
		{
			if (destination.HasValue)
				transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
		}
	}

	public class Light : Behaviour
	{
	}

	public class Collision
	{
	}

	public static class Input
	{
		public static bool GetKey(string name)
		{
			return Host.held.Contains(name);
		}

		public static bool GetKeyDown(string name)
		{
			return Host.down.Contains(name);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024, where Unity gives the real window width.
		/// </summary>
		public static int width { get { return 1024; } }
	}

	public static class GUI
	{
		// True once, for the host's click inside the button.
		public static bool Button(Rect position, string text)
		{
			if (!Host.clicked || !position.Contains(Host.clickX, Host.clickY))
				return false;
			Host.clicked = false;
			return true;
		}

		public static void Box(Rect position, string text)
		{
			Host.Boxes.Add(text);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}
	}
}
