/*
 * Drives SpriteController frame by frame with Time.Frame and reads the offset and scale it writes
 * to the renderer's material. The sheet is treated as a 4×4 grid of 0.25-sized cells.
 */
using UnityEngine;
using Xunit;

public class SpriteControllerTests
{
	private static Vector2 Cell(int index)
	{
		// Cells run left to right from the top row. Index 5 gives x 0.25 and y 0.75 - 0.25 - 0.01
		// = 0.49.
		return new Vector2(index % 4 * 0.25f, 0.75f - index / 4 * 0.25f - 0.01f);
	}

	private static SpriteController NewSprite(Material sheet)
	{
		Play.Start();
		GameObject go = new GameObject("Sprite");
		go.AddComponent<Renderer>().material = sheet;
		return go.AddComponent<SpriteController>();
	}

	[Fact]
	public void AnimationsStepThroughTheSheetOncePerFrameTime()
	{
		Material sheet = new Material(null);
		SpriteController sprite = NewSprite(sheet);

		sprite.SetAnimation(1, 2);
		// A short first frame shows the start cell before a full frame time passes.
		Time.Frame(0.01f);
		Assert.Equal(Cell(1), sheet.mainTextureOffset);
		Assert.Equal(new Vector2(0.25f, 0.25f), sheet.mainTextureScale);
		Time.Frame(1f);
		// Start 1 with 2 frames steps 1, 2 and then back to 1, one cell per second.
		Assert.Equal(Cell(2), sheet.mainTextureOffset);
		Time.Frame(1f);
		Assert.Equal(Cell(1), sheet.mainTextureOffset);

		// With the extra 2, cell 0 is still shown after a second, where the two-argument form had
		// moved on.
		sprite.SetAnimation(0, 3, 2);
		Time.Frame(0.01f);
		Time.Frame(1f);
		Assert.Equal(Cell(0), sheet.mainTextureOffset);

		sprite.ChangeStillImage(3);
		Time.Frame(0.01f);
		Time.Frame(1f);
		Assert.Equal(Cell(3), sheet.mainTextureOffset);
	}

	[Fact]
	public void OneShotHoldsItsLastFrame()
	{
		Material sheet = new Material(null);
		SpriteController sprite = NewSprite(sheet);

		// The true flag plays cells 0 to 2 once and then holds cell 2 instead of wrapping.
		sprite.SetAnimation(0, 3, true);
		for (int i = 0; i < 6; i++)
		{
			Time.Frame(1f);
		}

		Assert.Equal(Cell(2), sheet.mainTextureOffset);
	}
}
