// Small working replacement for the SWS waypoint movers, which can't be had here: the members that
// the game's scripts call, and the waypoints and speed that a scene gives them.
using UnityEngine;
using Holoville.HOTween;

namespace SWS
{
	// The path piece that splineMove and navMove share: waypoints walked in order at a speed.
	public abstract class PathMover : MonoBehaviour
	{
		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5;
		public bool onStart = true;
		protected int next;
		protected bool moving;

		void Start()
		{
			moving = onStart;
		}

		public void Resume()
		{
			moving = true;
		}

		public virtual void ChangeSpeed(float value)
		{
			speed = value;
		}

		protected bool Walking
		{
			get { return moving && next < waypoints.Length; }
		}
	}

	// Moves its object itself.
	public class splineMove : PathMover
	{
		public void Pause()
		{
			moving = false;
		}

		void Update()
		{
			if (!Walking)
				return;
			transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, waypoints[next]) == 0)
				next++;
		}
	}

	// Walks through the object's NavMeshAgent.
	public class navMove : PathMover
	{
		// The agent keeps its destination, so a caller may send it elsewhere while the walk waits.
		public void Pause(bool stop)
		{
			moving = false;
		}

		public override void ChangeSpeed(float value)
		{
			base.ChangeSpeed(value);
			GetComponent<NavMeshAgent>().speed = value;
		}

		void Update()
		{
			if (!Walking)
				return;
			NavMeshAgent agent = GetComponent<NavMeshAgent>();
			agent.speed = speed;
			agent.SetDestination(waypoints[next]);
			if (agent.remainingDistance <= agent.stoppingDistance)
				next++;
		}
	}

	// Moves along its waypoints by a path tween of HOTween.
	public class minimalMove : MonoBehaviour
	{
		public enum OrientToPathType { none, to3D }

		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5;
		public float lookAhead = 0.01f;
		public OrientToPathType orientToPath = OrientToPathType.to3D;
		public Tweener tween;

		public void StartMove()
		{
			tween = new Tweener(transform, Tweener.Length(waypoints) / speed, 1, Move, waypoints);
			HOTween.Add(tween);
			Move(0);
		}

		public void Pause()
		{
			tween.paused = true;
		}

		void Move(float progress)
		{
			transform.position = tween.GetPointOnPath(progress);
			if (orientToPath == OrientToPathType.to3D)
				transform.LookAt(tween.GetPointOnPath(Mathf.Clamp01(progress + lookAhead)));
		}
	}
}
