/*
 * The first test checks the Endless level: the camera pans in, enemies keep coming with no end
 * screen or progress bar, and the Horizontal axis scrolls the view between limits. The second test
 * checks that the zoom camera and scope plane appear only while Fire1 is held on an enemy and Use
 * Scope is on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests {
	[Fact]
	public void EndlessPansInSpawnsForeverAndScrolls() {
		Run run = Run.AtLevel("endlessLevelTexture");
		Assert.Equal("Endless", Application.loadedLevelName);
		Assert.Contains("\"Endless Level\"", run.Screen());
		Transform cam = Camera.main.transform;
		// The camera starts near x 200 to 210 and settles at about 33 within two seconds. That is
		// also the right-hand stop, because 10 seconds of Horizontal +1 don't move it past 34.
		Assert.InRange(cam.position.x, 200, 210);
		run.Do("wait 1");
		Assert.InRange(cam.position.x, 100, 120);
		run.Do("wait 1");
		Assert.InRange(cam.position.x, 32, 34);

		run.Do("wait 30");
		Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Length >= 3);
		Assert.False(GameControlScript.isOnLevelScreen);
		Assert.DoesNotContain("barFullTexture", run.Screen());

		run.Do("axis Horizontal -1", "wait 2");
		Assert.InRange(cam.position.x, 50, 80);
		run.Do("axis Horizontal 1", "wait 10");
		Assert.InRange(cam.position.x, 32, 34);
		run.Do("axis Horizontal 0", "wait 1");
		Assert.InRange(cam.position.x, 32, 34);
		Assert.Equal("", run.Errors.ToString());
	}

	[Fact]
	public void ScopeShowsWhileDrawingOnAnEnemy() {
		Run run = Run.AtLevel("forestIcons[0]", "<UseScope=1");
		run.Do("wait 2");
		Camera zoom = GameObject.Find("ZoomCamera").GetComponent<Camera>();
		Renderer plane = GameObject.Find("ScopePlane").GetComponent<Renderer>();
		GameObject target = GameObject.FindGameObjectsWithTag("Enemy")[0].transform.Find("TorsoCollider").gameObject;
		Assert.False(zoom.enabled);
		run.Do("hold Fire1");
		for (int i = 0; i < 40; i++) run.Aim(target);
		Assert.True(zoom.enabled);
		Assert.True(plane.enabled);
		Assert.Contains("camera Main Camera/ZoomCamera", run.Screen());
		run.Do("release Fire1", "wait 0.1");
		Assert.False(zoom.enabled);
		Assert.False(plane.enabled);

		run.Do("key p", "wait 0.1");
		// UseScope=1 in the saved data starts with the scope on, so clicking Use Scope here turns
		// it off and the zoom camera stays disabled while drawing.
		run.Do("click " + run.Control("Use Scope"), "wait 0.1", "key p", "wait 0.1", "hold Fire1");
		for (int i = 0; i < 40; i++) run.Aim(target);
		Assert.False(zoom.enabled);
		Assert.Equal("", run.Errors.ToString());
	}
}
