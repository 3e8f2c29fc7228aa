/*
 * Checks the dog's third-person control: held keys move and turn it, and its speed, jumps, attacks
 * and eating pick its Animation clip. Because the tests inherit KeysTest, every key is released
 * when each test ends. Timings are short waits after each key change, so clip checks see the state
 * a few frames later.
 */
using UnityEngine;
using Xunit;

public class DogTests : KeysTest
{
	[Fact]
	public void Keys_move_the_dog_and_its_speed_picks_the_clip()
	{
		Play.Run("load 0", "wait 1");
		Assert.Equal("Walk", Play.Clip("Dog"));
		Play.Run("hold up", "wait 1");
		Assert.Equal("Walk", Play.Clip("Dog"));
		// One second of walking forward moves the dog between 0.5 and 0.7 along z.
		Assert.InRange(Play.Find("Dog").transform.position.z, 0.5f, 0.7f);
		Play.Run("hold left shift", "wait 0.5");
		Assert.Equal("Run", Play.Clip("Dog"));
		// A 0.1 s tap of right while slowing down, then 0.06 s more, already shows the Land clip;
		// one second later the dog faces a yaw of 90.
		Play.Run("release up", "release left shift", "wait 0.3", "hold right", "wait 0.1", "release right", "wait 0.06");
		Assert.Equal("Land", Play.Clip("Dog"));
		Play.Run("wait 1");
		Assert.Equal(90, Play.Find("Dog").transform.eulerAngles.y, 1);
		Assert.Equal("Walk", Play.Clip("Dog"));
	}

	[Fact]
	public void A_jump_lands_only_after_the_body_has_left_the_ground()
	{
		Play.Run("load 0", "wait 1", "hold space", "wait 0.06");
		Assert.Equal("Jump", Play.Clip("Dog"));
		Play.Run("wait 0.5");
		// The jump plays Jump at 0.06 s, fall at 0.56 s and Land at 1.06 s, and the dog ends on
		// the ground at y = 0.
		Assert.Equal("fall", Play.Clip("Dog"));
		Play.Run("wait 0.5");
		Assert.Equal("Land", Play.Clip("Dog"));
		Play.Run("release space", "wait 0.5");
		Assert.Equal("Walk", Play.Clip("Dog"));
		Assert.Equal(0, Play.Find("Dog").transform.position.y);
	}

	[Fact]
	public void Attack_and_eating_end_with_their_clips()
	{
		Play.Run("load 0", "wait 1", "hold a", "wait 0.1");
		ThirdPersonController controller = Play.Get<ThirdPersonController>("Dog");
		Assert.Equal("Attack", Play.Clip("Dog"));
		Assert.True(controller.isAttacking);
		// Log captures the console output, which is where Debug.Log writes.
		Assert.Contains("AttackScoreCalculate score 5", Play.Log("wait 0.5"));
		Play.Run("wait 0.5", "release a");
		Assert.False(controller.isAttacking);
		Assert.Equal("Walk", Play.Clip("Dog"));

		Play.Run("hold e", "wait 0.1");
		Assert.Equal("Smelling", Play.Clip("Dog"));
		// The controller turns itself off while the dog eats and stays off until 0.8 s after e is
		// released.
		Assert.False(controller.enabled);
		Assert.Contains("EatScoreCalculate score 5", Play.Log("wait 1"));
		Play.Run("wait 1", "release e");
		Assert.False(controller.isEating);
		Assert.False(controller.enabled);
		Play.Run("wait 0.8");
		Assert.True(controller.enabled);
	}

	[Fact]
	public void The_lean_turns_hub_and_spine_opposite_ways_and_folds_backward_travel()
	{
		Play.Run("load 0", "wait 1", "hold up", "hold left shift", "wait 0.5", "hold right", "release up", "wait 0.1", "release right", "release left shift");
		float hub = Play.Find("hub").transform.eulerAngles.y, spine = Play.Find("spine").transform.eulerAngles.y;
		Assert.InRange(hub, 1, 359);
		// A sum near 0 modulo 360 means the spine turned against the hub; for example a hub yaw of
		// 10 and a spine yaw of 350 give 360, remainder 0.
		Assert.InRange(System.Math.IEEERemainder(hub + spine, 360), -0.1, 0.1);

		Play.Run("load 0", "wait 1");
		// With turning stopped, walking backward must leave the hub within 0.1 degree of no
		// rotation.
		Play.Get<ThirdPersonController>("Dog").turningSpeed = 0;
		Play.Run("hold down", "wait 0.5", "release down");
		Assert.InRange(Quaternion.Angle(Play.Find("hub").transform.rotation, Quaternion.identity), 0, 0.1f);
	}

	[Fact]
	public void The_dog_barks_runs_and_idles_with_its_criminals_escape()
	{
		// At 5.2 s after initialAnim the dog barks while dogAnimatinWalk stands at dogPosition;
		// the dog runs by 8.2 s and idles by 10.2 s.
		Play.Run("load 0", "wait 1", "send Criminal1 initialAnim BombArea", "wait 5.2");
		Assert.Equal("Barking", Play.Clip("Dog"));
		Assert.Equal("none", Play.Clip("dogAnimatinWalk"));
		Play.Near(Play.Find("dogPosition").transform.position, Play.Find("dogAnimatinWalk").transform.position);
		Play.Run("wait 3");
		Assert.Equal("Run", Play.Clip("Dog"));
		Play.Run("wait 2");
		Assert.Equal("Idle", Play.Clip("Dog"));
	}
}
