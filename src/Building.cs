using UnityEngine;

/// <summary>
/// The build pop-up's panel: the shop, and the payment panel with its debit or credit choice and
/// its pay control.
/// </summary>
public class Building : MonoBehaviour
{
	public bool shopShown = true;
	private bool isPaying;
	private bool isDebit = true;
	
	public bool IsPaying
	{
		get{ return isPaying; }
	}
	
	/// <summary>
	/// Shows the payment panel in place of the shop, or the shop again.
	/// </summary>
	public void Toggle(bool paying)
	{
		isPaying = paying;
		shopShown = !paying;
	}
	
	/// <summary>
	/// Hides the shop while the camera moves to the chosen spot.
	/// </summary>
	public void TurnOff()
	{
		shopShown = false;
	}
	
	public bool IsDebit()
	{
		return isDebit;
	}
	
	public void ChooseDebit(bool debit)
	{
		isDebit = debit;
	}
	
	public void Pay()
	{
		buildingInterface.Instance().PayTime();
	}
}
