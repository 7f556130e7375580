using UnityEngine;

/// <summary>
/// The tutorial's steps, moved on as the player learns each control.
/// </summary>
public class Tutorial : MonoBehaviour
{
	private static Tutorial mInst;
	
	public int step;
	
	public static Tutorial Instance()
	{
		return mInst;
	}
	
	void Awake()
	{
		if (!mInst)
		{
			mInst = this;
		}
	}
	
	public void Next()
	{
		step++;
		Debug.Log("Tutorial step " + step);
	}
}
