/*
 * Animates a sprite sheet by moving the main texture's offset on this object's material. The sheet
 * is a grid of totalColCount by totalRowCount cells, numbered row by row from the top left. Update
 * advances one cell every 1/fps seconds through a run of frames. The SetAnimation overloads and
 * ChangeStillImage pick that run, and one overload can play it once and then hold the last frame.
 */
using UnityEngine;

[DoNotSerialize]
public class SpriteController : MonoBehaviour {
	
	public int 	totalColCount = 4, 
				totalRowCount = 4, 
				totalCells = 4,
				startingIndex,
				startingFrames = 1,
				fps = 1;
				
	private Vector2 	offset,
						size;
	private int animStartIndex,				
				numberOfFrames;
	private double timeBetweenFrames,
				   timeSinceFrameChange;
	
	private int currentIndex;
	private bool playOneShot,
				 changeImage = true;


	public int AnimStartIndex
	{
		set{ animStartIndex = value; }
	}
	
	public int NumberOfFrames
	{
		set{ numberOfFrames = value; }
	}

	// Use this for initialization
	void Awake () 
	{
		animStartIndex = startingIndex;
		numberOfFrames = startingFrames;
		// With fps at 0 this double division gives infinity, so frames change only when
		// changeImage is set.
		timeBetweenFrames = 1.0/fps;
		currentIndex = startingIndex;
		
		// This is the UV size of one cell: a 4 by 4 sheet gives 0.25 by 0.25.
		size = new Vector2(1.0f / totalColCount, 1.0f / totalRowCount);
	}

	void Update () 
	{
		SetSpriteRowAnimation();	
	}

	public void SetAnimation(int index, int numFrames, int firstFrame)
	{
		AnimStartIndex = index;
		currentIndex = firstFrame;
		
		changeImage = true;
		numberOfFrames = numFrames;
		playOneShot = false;
	}
	
	public void SetAnimation(int index, int numFrames)
	{
		AnimStartIndex = index;
		currentIndex = index;
		
		changeImage = true;
		numberOfFrames = numFrames;
		playOneShot = false;
	}
	
	public void SetAnimation(int index, int numFrames, bool playOnce)
	{
		AnimStartIndex = index;
		currentIndex = index;
		
		changeImage = true;
		numberOfFrames = numFrames;
		playOneShot = playOnce;
	}
	
	public void ChangeStillImage(int index)
	{
		AnimStartIndex = index;
		currentIndex = index;
		
		changeImage = true;
		numberOfFrames = 1; 
		playOneShot = false;
	}

	void SetSpriteRowAnimation()
	{	
		timeSinceFrameChange += Time.deltaTime;
		
		// changeImage forces a redraw on the frame after a new animation is chosen, without
		// waiting for the interval.
		if(timeSinceFrameChange >= timeBetweenFrames || changeImage)
		{
			changeImage = false;
			timeSinceFrameChange = 0.0;
			
			// Worked example with 4 columns and a 0.25 cell size: index 6 is column 2, row 1, so
			// the offset is (0.5, 0.75 - 0.25 - 0.01) = (0.5, 0.49).
			int X = currentIndex % totalColCount;
			int Y = currentIndex / totalColCount;
			
			offset = new Vector2(X*size.x, (1 - size.y) - (Y*size.y) - 0.01f);
			renderer.material.SetTextureOffset("_MainTex", offset);
			renderer.material.SetTextureScale("_MainTex", size);
			
			currentIndex++;
			// When a run ends, a one-shot run becomes a single-frame run on the frame just shown,
			// so it holds there. A looping run starts again at its first frame.
			if(currentIndex >= animStartIndex + numberOfFrames)
			{
				if(playOneShot == true)
				{
					numberOfFrames = 1;
					animStartIndex = currentIndex - 1;
					playOneShot = false;
				}
				currentIndex = animStartIndex;
			}
			
			// Any index past the last cell wraps to 0, whatever run is active.
			if(currentIndex >= totalCells)
				currentIndex = 0;
		}
	}
}
