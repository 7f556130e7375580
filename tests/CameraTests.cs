/*
 * Tests of the camera rig, the main camera's parent: drag panning with coasting and clamping, no
 * panning under a GUI texture or when sliding is off, stopping, and scroll zoom.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	private static Vector3 Rig
	{
		get { return Camera.main.transform.parent.position; }
	}

	[Fact]
	public void DraggingPansAndCoastsWithinBounds()
	{
		Play.Start();

		Play.Run("drag 600 300 500 300 10");
		Vector3 released = Rig;
		Assert.True(released.x < 70f && released.z > 70f);
		Play.Run("wait 30");
		Assert.True(Rig.x < released.x && Rig.z > released.z);

		// The rig starts one unit inside a corner, so a drag plus coasting must stop at x -60 and
		// z 200 without changing height.
		Camera.main.transform.parent.position = new Vector3(-59f, 80f, 199f);
		Play.Run("drag 600 300 300 300 10", "wait 100");
		Assert.Equal(-60f, Rig.x);
		Assert.Equal(200f, Rig.z);
		Assert.Equal(80f, Rig.y);
	}

	[Fact]
	public void NoPanningUnderAGuiTextureOrWhenSlidingIsOff()
	{
		Play.Start();

		Play.Run("drag 150 700 50 700 10", "wait 10");
		Assert.Equal(new Vector3(70f, 80f, 70f), Rig);

		cameraSliding.Instance().SetCanSlide(false);
		Play.Run("drag 600 300 500 300 10", "wait 10");
		Assert.Equal(new Vector3(70f, 80f, 70f), Rig);
	}

	[Fact]
	public void ClearStopsCoasting()
	{
		Play.Start();

		Play.Run("drag 600 300 500 300 10");
		cameraSliding.Instance().Clear();
		Vector3 released = Rig;
		Play.Run("wait 10");

		Assert.Equal(released, Rig);
	}

	[Fact]
	public void ScrollingZoomsWithinBoundsAndStartsTheTutorialStep()
	{
		Play.Start();
		cameraSliding.Instance().StartTut();

		Play.Run("tap 600 300", "scroll -1 5", "wait 80");
		Assert.Equal(new Vector3(50f, 100f, 50f), cameraSliding.Instance().follow.localPosition);
		Assert.True(Vector3.Distance(new Vector3(50f, 100f, 50f), Camera.main.transform.localPosition) < 0.1f);
		Assert.Equal(1, Tutorial.Instance().step);

		Play.Run("scroll 1 10", "wait 80");
		// Zooming out past the limit holds the follow point at (-35, -70, -35), and the tutorial
		// step stays at 1.
		Assert.Equal(new Vector3(-35f, -70f, -35f), cameraSliding.Instance().follow.localPosition);
		Assert.Equal(1, Tutorial.Instance().step);
	}
}
