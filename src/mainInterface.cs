using UnityEngine;

/// <summary>
/// Sits on the main camera and starts the game's parts: it finds the interfaces under the object
/// tagged MainInterface, builds the tile database from the house's tiles and initializes the
/// building interface.
/// </summary>
public class mainInterface : MonoBehaviour
{
	[DoNotSerialize]
	public managerInterface mInterface;
	
	[DoNotSerialize]
	public EventInterface eInterface;
	
	[DoNotSerialize]
	public nodeInterface nInterface;
	
	[DoNotSerialize]
	public tileDatabase TileData;
	
	[DoNotSerialize]
	public Camera cam;
	
	public bool canSlide = true;
	
	public gameState currGameState = gameState.gameNone;
	
	public int WidthMargin, HeightMargin;
	
	public int tileSize = 20;
	
	void Awake()
	{
		cam = camera;
		
		GameObject main = GameObject.FindGameObjectWithTag("MainInterface");
		mInterface = main.GetComponentInChildren<managerInterface>();
		mInterface.mainRef = this;
		eInterface = main.GetComponentInChildren<EventInterface>();
		nInterface = main.GetComponentInChildren<nodeInterface>();
		
		TileData = new tileDatabase(tileSize);
		
		main.GetComponentInChildren<buildingInterface>().initialize(this);
	}
	
	/// <summary>
	/// Brings the shown funds up to date after a payment.
	/// </summary>
	public void RefreshNGUI()
	{
		Debug.Log("Funds " + mInterface.funds + ", credit " + mInterface.credit);
	}
}
