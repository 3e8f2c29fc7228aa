using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using SWS;

/// <summary>
/// Builds each scene in code, as Unity would load it: 0 to 3 are levels 1 to 4, 4 the path input
/// showcase, 5 the rotation showcase, 6 and 7 the floor alone.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(0, () => Level<JustinMessageReceiver>(4));
		Host.RegisterScene(1, () => Level<level2>(5));
		Host.RegisterScene(2, () => Level<level3>(4));
		Host.RegisterScene(3, () => Level<level4>(6));
		Host.RegisterScene(4, PathInput);
		Host.RegisterScene(5, Rotation);
		Host.RegisterScene(6, Floor);
		Host.RegisterScene(7, Floor);
	}

	// The object of that name in the scene, made when there is none.
	public static GameObject Named(string name)
	{
		return Host.Objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name);
	}

	static void Floor()
	{
		new GameObject("ShowcaseGUI").AddComponent<ShowcaseGUI>();
		GameObject floor = new GameObject("Floor_Tile");
		for (int i = 1; i <= 3; i++)
		{
			GameObject tile = new GameObject("Tile" + i);
			tile.transform.parent = floor.transform;
			tile.SetActive(false);
		}
	}

	static Animation Clips(GameObject owner, string clips)
	{
		Animation animation = owner.AddComponent<Animation>();
		foreach (string clip in clips.Split(' '))
			animation.AddClip(new AnimationClip { length = float.Parse(clip.Split(':')[1], CultureInfo.InvariantCulture) }, clip.Split(':')[0]);
		return animation;
	}

	static void Level<T>(int count) where T : MonoBehaviour, new()
	{
		Floor();
		GameObject dog = new GameObject("Dog");
		dog.transform.position = new Vector3(0, 0.5f, 0);
		Clips(dog, "Idle:1 Walk:1 Run:0.8 Jump:0.5 fall:1 Land:0.4 Attack:1 Smelling:2 Barking:1");
		dog.AddComponent<Rigidbody>();
		dog.AddComponent<ThirdPersonController>();
		AnimationController animation = dog.AddComponent<AnimationController>();
		animation.root = dog.transform;
		animation.spine = Named("spine").transform;
		animation.hub = Named("hub").transform;
		animation.dogPosition = Named("dogPosition").transform;
		animation.dogPosition.position = new Vector3(2, 0, -2);
		animation.dogAnimatinWalk = Named("dogAnimatinWalk");
		Clips(animation.dogAnimatinWalk, "Walk:1").Play("Walk");

		Named("BombArea").transform.position = new Vector3(0, 0, 20);
		GameObject mainCamera = Named("MainCamera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<SoundController>();
		GameController game = Named("GameController").AddComponent<GameController>();
		game.GameCompleteUI = Named("GameCompleteUI");
		game.GameCompleteUI.SetActive(false);
		ArrowHandler arrow = Named("Arrow").AddComponent<ArrowHandler>();
		arrow.gamecontroller_script = game;
		Timer timer = Named("Timer").AddComponent<Timer>();

		game.criminals = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject criminal = new GameObject("Criminal" + (i + 1));
			Vector3 start = new Vector3(10 * i, 0, 10);
			Vector3[] path = { start + new Vector3(0, 0, 10), start + new Vector3(0, 0, 40), start + new Vector3(30, 0, 70), start + new Vector3(60, 0, 100) };
			criminal.transform.position = start;
			splineMove spline = criminal.AddComponent<splineMove>();
			spline.waypoints = path;
			spline.speed = 2;
			navMove nav = criminal.AddComponent<navMove>();
			nav.waypoints = path;
			nav.onStart = false;
			criminal.AddComponent<NavMeshAgent>();
			criminal.AddComponent<Animator>();
			T script = criminal.AddComponent<T>();
			script.GetType().GetField("justin").SetValue(script, criminal);
			Fill(script, arrow, timer, game, animation);
			criminal.SetActive(i == 0);
			game.criminals[i] = criminal;
		}
		animation.targetArr = game.criminals;
		arrow.target = game.criminals[0];
	}

	// Sets each empty public field as the scene's editor would: a GameObject or Transform to the
	// object named as the field, a script to the one given of its type.
	static void Fill(MonoBehaviour script, params Component[] shared)
	{
		foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Named(field.Name));
			else if (field.FieldType == typeof(Transform))
				field.SetValue(script, Named(field.Name).transform);
			else
				field.SetValue(script, shared.FirstOrDefault(c => field.FieldType.IsInstanceOfType(c)));
		}
	}

	static void PathInput()
	{
		Floor();
		GameObject walker = new GameObject("Walker");
		walker.AddComponent<minimalMove>().waypoints = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
		walker.AddComponent<Animator>();
		walker.AddComponent<PathInputDemo>();
	}

	static void Rotation()
	{
		Floor();
		RotationHelper rotator = new GameObject("Rotator").AddComponent<RotationHelper>();
		rotator.duration = 2;
		rotator.rotation = 90;
	}
}
