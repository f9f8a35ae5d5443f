/*
 * Builds a new camera with a MouseLook in each axis mode and feeds it mouse axes for fixed times.
 * Angles are read as 0 to 360 Euler values, so 360 - 45 stands for a pitch of -45.
 */
using UnityEngine;
using Xunit;

public class MouseLookTests {
	static MouseLook Look(Run run, MouseLook.RotationAxes axes) {
		GameObject camera = new GameObject("Look");
		camera.AddComponent<Camera>();
		MouseLook look = camera.AddComponent<MouseLook>();
		look.axes = axes;
		run.Do("wait 0.02");
		return look;
	}

	[Fact]
	public void MouseLookFollowsTheAxesWithinItsLimits() {
		Run run = new Run();
		run.Do("wait 0.1");
		Transform both = Look(run, MouseLook.RotationAxes.MouseXAndY).transform;
		run.Do("axis Mouse X 1", "axis Mouse Y 1", "wait 0.06");
		Assert.Equal(45, both.localEulerAngles.y, 2);
		// After 0.06 s at full axes, yaw is 45 and pitch -45. After 0.2 s more, pitch stops at -60
		// while yaw goes on to 195, so only pitch is held within ±60.
		Assert.Equal(360 - 45, both.localEulerAngles.x, 2);
		run.Do("wait 0.2");
		Assert.Equal(360 - 60, both.localEulerAngles.x, 2);
		Assert.Equal(195, both.localEulerAngles.y, 2);
		run.Do("axis Mouse X 0", "axis Mouse Y -1", "wait 0.2");
		Assert.Equal(60, both.localEulerAngles.x, 2);
		Assert.Equal(195, both.localEulerAngles.y, 2);
		run.Do("axis Mouse Y 0");

		Transform yaw = Look(run, MouseLook.RotationAxes.MouseX).transform;
		run.Do("axis Mouse X -1", "axis Mouse Y 1", "wait 0.04", "axis Mouse X 0", "axis Mouse Y 0");
		// X-only mode ignores Mouse Y: 0.04 s at -1 gives a yaw of -30, read as 330.
		Assert.Equal(330, yaw.localEulerAngles.y, 2);
		Assert.Equal(0, yaw.localEulerAngles.x, 2);

		Transform pitch = Look(run, MouseLook.RotationAxes.MouseY).transform;
		pitch.localEulerAngles = new Vector3(0, 90, 0);
		run.Do("axis Mouse X 1", "axis Mouse Y 1", "wait 0.1");
		Assert.Equal(360 - 60, pitch.localEulerAngles.x, 2);
		Assert.Equal(90, pitch.localEulerAngles.y, 2);
		Assert.Equal("", run.Errors.ToString());
	}
}
