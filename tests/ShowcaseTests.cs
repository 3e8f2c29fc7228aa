/*
 * Checks the showcase scenes: the walker moved along its path by arrow keys, the rotator's steady
 * turn, and the scene switcher's buttons. The switcher is clicked at screen points, and each click
 * must load the right scene while the same switcher objects and floor tiles survive the load.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class ShowcaseTests : KeysTest
{
	[Fact]
	public void Arrow_keys_move_the_walker_along_its_path()
	{
		Play.Run("load 4", "wait 0.1");
		Transform walker = Play.Find("Walker").transform;
		Animator animator = Play.Get<Animator>("Walker");
		Assert.Equal(Vector3.zero, walker.position);
		Play.Run("hold right", "wait 1");
		// One second of right arrow gives progress 0.1 and the point (3, 0, 0); the Animator's
		// Speed matches the mover's speed while moving and drops to 0 at the end of the path.
		Assert.Equal(0.1f, Play.Get<PathInputDemo>("Walker").progress, 3);
		Play.Near(new Vector3(3, 0, 0), walker.position);
		Assert.Equal(90, walker.eulerAngles.y, 1);
		Assert.Equal(Play.Get<minimalMove>("Walker").speed, animator.GetFloat("Speed"));
		Play.Run("wait 10");
		Assert.Equal(1, Play.Get<PathInputDemo>("Walker").progress);
		Assert.Equal(0, animator.GetFloat("Speed"));
		Play.Run("release right", "hold left", "wait 1");
		// Holding left for one second from the end of the path reaches (3, 0, 10) with the yaw
		// still 90.
		Play.Near(new Vector3(3, 0, 10), walker.position);
		Assert.Equal(90, walker.eulerAngles.y, 1);
		Play.Run("release left", "wait 0.1");
		Assert.Equal(0, animator.GetFloat("Speed"));
	}

	[Fact]
	public void The_rotator_keeps_turning_about_x()
	{
		Play.Run("load 5", "wait 5");
		Transform rotator = Play.Find("Rotator").transform;
		// 225 degrees at 5 s and 270 at 6 s means 45 degrees a second about x, with 2 degrees of
		// slack.
		Assert.InRange(Quaternion.Angle(rotator.rotation, Quaternion.Euler(new Vector3(225, 0, 0))), 0, 2);
		Play.Run("wait 1");
		Assert.InRange(Quaternion.Angle(rotator.rotation, Quaternion.Euler(new Vector3(270, 0, 0))), 0, 2);
	}

	[Fact]
	public void The_switcher_steps_through_eight_scenes_and_wraps()
	{
		Play.Run("load 0", "wait 0.1");
		GameObject[] kept = Switchers();
		Assert.Single(kept);
		Assert.Contains("Scene:\n1 / 8", Host.Boxes);
		// Clicks at x = 999 go forward and at x = 909 back, wrapping both ways: 0 to 1, 1 to 0, 0
		// to 7, 7 to 0; the box shows the index plus one, out of 8.
		foreach (string[] step in new[] { new[] { "999", "1" }, new[] { "909", "0" }, new[] { "909", "7" }, new[] { "999", "0" } })
		{
			Play.Run("click " + step[0] + " 30");
			Assert.Equal(int.Parse(step[1]), Application.loadedLevel);
			Assert.Contains("Scene:\n" + (Application.loadedLevel + 1) + " / 8", Host.Boxes);
			// The same switcher objects must still be the only ones after every load.
			Assert.Equal(kept, Switchers());
			Assert.All(Play.Find("Floor_Tile").transform.Cast<Transform>(), tile => Assert.True(tile.gameObject.activeInHierarchy));
		}
	}

	/// <summary>
	/// Every object in the host that has a ShowcaseGUI component.
	/// </summary>
	static GameObject[] Switchers()
	{
		return Host.Objects.Where(o => o.GetComponent<ShowcaseGUI>()).ToArray();
	}
}
