/*
 * Drives the scenes through Play's typed commands and checks the criminals' timed escapes, catches
 * and scene messages. The checks look at objects' active state, positions, Animator flags and
 * fields of the criminal script. Each test loads its scene first, so every test starts from that
 * scene's start. "send" delivers a message with its arguments to the named object, and "wait"
 * advances game time by the given seconds before the next check.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class CriminalTests
{
	[Fact]
	public void The_timer_counts_down_from_the_level_time()
	{
		Play.Run("load 0", "wait 10");
		// The level starts at 300 seconds, so 10 seconds later the timer reads 290, compared to
		// one decimal place.
		Assert.Equal(300 - 10, Play.Get<Timer>("Timer").seconds, 1);
	}

	// Scenes 0, 2 and 3 run levels 1, 3 and 4, whose escapes wait for the message.
	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	[InlineData(3)]
	public void The_escape_follows_its_timeline_from_initialAnim(int scene)
	{
		// cam_true goes before initialAnim, and the 0.1 wait lets the first frame run. The times
		// below add up from initialAnim: the door is on at 2.9 s and off at 3.1 s, the criminal
		// moves by 5.1 s, the camera is off by 6.1 s and HelpText3 shows by 6.6 s.
		Play.Run("load " + scene, "wait 1", "send Criminal1 cam_true", "send Criminal1 initialAnim BombArea", "wait 0.1");
		GameObject criminal = Play.Find("Criminal1");
		Vector3 held = criminal.transform.position;
		Assert.True(Play.Active("HelpText2"));
		Assert.True(Play.Get<Animator>("Criminal1").GetBool("CriminalActivity"));
		Play.Run("wait 2.8");
		Assert.True(Play.Active("criminal_door"));
		Play.Run("wait 0.2");
		Assert.False(Play.Active("criminal_door"));
		// Until the door closes, the criminal has not moved from where it stood 0.1 s after
		// initialAnim.
		Assert.Equal(held, criminal.transform.position);
		Play.Run("wait 2");
		Assert.NotEqual(held, criminal.transform.position);
		Assert.True((bool)Field("Criminal1", "isGoingFast"));
		Play.Run("wait 0.8");
		Assert.True(Play.Active("criminal_cam"));
		Play.Run("wait 0.2");
		Assert.False(Play.Active("criminal_cam"));
		Assert.False(Play.Active("HelpText3"));
		Play.Run("wait 0.5");
		Assert.True(Play.Active("HelpText3"));
		Assert.False(Play.Active("GameUIController"));
		Play.Run("wait 1.5");
		// At 8.1 s after initialAnim the spline speed has been raised to 8 and the player's
		// controls are back.
		Assert.Equal(8, Play.Get<splineMove>("Criminal1").speed);
		Assert.True(Play.Active("JoyStickController"));
		Assert.True(Play.Active("GameUIController"));
		Assert.True((bool)Field("Criminal1", "gogogo"));
		Play.Run("wait 2");
		Assert.False((bool)Field("Criminal1", "gogogo"));

		// Sending initialAnim again after the whole timeline has run leaves isBombPlaced false.
		Play.Run("send Criminal1 initialAnim BombArea");
		Assert.False((bool)Field("Criminal1", "isBombPlaced"));
	}

	[Fact]
	public void Level_two_escapes_by_itself_from_its_start()
	{
		// Scene 1 starts its escape without any message: isGoingFast is still false at 0.4 s and
		// true at 1.1 s.
		Play.Run("load 1", "wait 0.4");
		Assert.False(Play.Active("criminal_door"));
		Assert.False((bool)Field("Criminal1", "isGoingFast"));
		Play.Run("wait 0.7");
		Assert.True((bool)Field("Criminal1", "isGoingFast"));
		Assert.True(Play.Active("HelpText2"));
		Play.Run("wait 3");
		Assert.Equal(8, Play.Get<splineMove>("Criminal1").speed);
		Play.Run("wait 2");
		Assert.False(Play.Active("HelpText2"));
		Assert.True(Play.Active("HelpText3"));
	}

	[Fact]
	public void A_catch_hands_the_level_to_the_next_criminal()
	{
		// Times from DogAttacked: the finishing camera is on at 0.4 s, gobackText at 7.4 s, the
		// ending camera and a count of 1 at 9.4 s, and Criminal1 is gone at 13.5 s.
		Play.Run("load 0", "wait 1", "send Criminal1 DogAttacked", "wait 0.4");
		Assert.True(Play.Get<Animator>("Criminal1").GetBool("DogCatchCriminal"));
		Assert.True(Play.Active("FinishingCamera"));
		Vector3 caught = Play.Find("Criminal1").transform.position;
		Play.Run("wait 7");
		Assert.True(Play.Active("gobackText"));
		Assert.Equal(caught, Play.Find("Criminal1").transform.position);
		Play.Run("wait 2");
		Assert.True(Play.Active("EndingCamera"));
		Assert.Equal(1, Play.Get<GameController>("GameController").counter);
		Play.Run("wait 4.1");
		Assert.DoesNotContain(Host.Objects, o => o.name == "Criminal1");
		GameObject next = Play.Find("Criminal2");
		Assert.True(next.activeInHierarchy);
		Assert.Equal(300, Play.Get<Timer>("Timer").seconds, 0);
		// After the handover the dog targets the next criminal and the timer is back at the full
		// 300 seconds.
		Assert.Same(next, Play.Get<AnimationController>("Dog").TargetCriminal);
		Transform arrow = Play.Find("Arrow").transform;
		// The arrow's forward must point at the next criminal to within 1 degree.
		Assert.InRange(Vector3.Angle(arrow.forward, next.transform.position - arrow.position), 0, 1);
	}

	[Fact]
	public void Each_level_stops_after_its_own_number_of_criminals()
	{
		// Each pair is a scene index and how many criminals that scene has, for example scene 3
		// with six.
		foreach (int[] level in new[] { new[] { 0, 4 }, new[] { 1, 5 }, new[] { 2, 4 }, new[] { 3, 6 } })
		{
			Play.Run("load " + level[0], "wait 1");
			string log = "";
			for (int caught = 1; caught <= level[1]; caught++)
			{
				Assert.True(Play.Active("Criminal" + caught));
				// Fifteen seconds covers the 13.5 s handover after each catch; the log is kept so
				// that any LogError output, which starts with "Error", fails the test.
				log += Play.Log("send Criminal" + caught + " DogAttacked", "wait 15");
				Assert.Equal(caught, Play.Get<GameController>("GameController").counter);
			}
			// After the last catch no object whose name starts with Criminal is left.
			Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("Criminal"));
			Assert.DoesNotContain("Error", log);
		}
	}

	[Fact]
	public void Scene_messages_do_what_their_code_says()
	{
		Play.Run("load 0", "wait 0.1", "send Criminal1 cam_true", "send Criminal1 BombPlaced");
		Assert.True(Play.Active("criminal_cam"));
		Assert.True(Play.Active("Bomb") && Play.Active("BombREMOTE") && Play.Active("BombImage"));
		Play.Run("send Criminal1 RemoteCatchesDog");
		Assert.False(Play.Active("BombREMOTE"));
		Assert.True(Play.Active("BombREMOTEInDog"));
		Play.Run("send Criminal1 GameCompletee", "send Criminal1 RotateSprite 90", "send Criminal1 ActivateForTime EndingCamera");
		Assert.True(Play.Active("GameCompleteUI"));
		Assert.True(Play.Active("EndingCamera"));
		// RotateSprite 90 turns the criminal to a yaw of 90, checked to two decimals.
		Assert.Equal(90, Play.Find("Criminal1").transform.eulerAngles.y, 2);
		Assert.Contains("hello there", Play.Log("send Criminal1 PrintText hello there"));

		Play.Run("send Criminal1 SetDestination BombArea", "wait 2");
		Play.Near(Play.Find("BombArea").transform.position, Play.Find("Criminal1").transform.position);
		Assert.Equal(4, Play.Get<navMove>("Criminal1").speed);
		// WaittoPressRedButton shows the blackout at once, then the sergeant camera and diffuse
		// button after 2.1 s with the dog at dogPosition, and the deactivation text 2 s later.
		Play.Run("send Criminal1 WaittoPressRedButton");
		Assert.True(Play.Active("BlackOut"));
		Assert.False(Play.Active("SargentFinishingCamera"));
		Play.Run("wait 2.1");
		Assert.True(Play.Active("SargentFinishingCamera") && Play.Active("DiffuseButton"));
		Play.Near(Play.Find("dogPosition").transform.position, Play.Find("Dog").transform.position);
		Assert.False(Play.Active("DeactivationText"));
		Play.Run("wait 2");
		Assert.True(Play.Active("DeactivationText"));
		Assert.Equal(1.5f, Play.Get<navMove>("Criminal1").speed);
		Assert.False(Play.Active("EndingCamera"));
	}

	/// <summary>
	/// Reads a public field by name, through reflection, from the last MonoBehaviour on the object,
	/// which these tests take to be the criminal script; a name that is not a public field gives
	/// null from GetField and so throws.
	/// </summary>
	static object Field(string criminal, string name)
	{
		MonoBehaviour script = Play.Find(criminal).GetComponents<MonoBehaviour>().Last();
		return script.GetType().GetField(name).GetValue(script);
	}
}
