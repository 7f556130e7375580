using System;
using Object = UnityEngine.Object;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scene, runs its frames, and passes on the
/// player's actions read from standard input, one a line.
/// </summary>
public static class Program
{
	public const float FrameTime = 0.05f;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Act(line, Console.Out);
		}
	}

	/// <summary>
	/// Builds the scene, then a second of frames lets the scripts start and load their resources.
	/// </summary>
	public static void Start()
	{
		Scene.Build();
		Frames(20);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Time.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Runs one action: wait N, shop, tap PATH|X Y, drag X1 Y1 X2 Y2 [N], scroll AMOUNT [N],
	/// click NAME, show.
	/// </summary>
	public static void Act(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		float[] numbers = Array.ConvertAll(rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), Number);
		try
		{
			switch (words[0])
			{
			case "":
				break;
			case "wait":
				Frames((int)numbers[0]);
				break;
			case "shop":
				buildingInterface.Instance().Active = true;
				Frames(1);
				break;
			case "tap":
				Press(numbers.Length == 2 && !float.IsNaN(numbers[0]) ? new Vector3(numbers[0], numbers[1], 0f) : Camera.main.WorldToScreenPoint(Find(rest).transform.position));
				Release();
				break;
			case "drag":
				int steps = numbers.Length > 4 ? (int)numbers[4] : 10;
				Press(new Vector3(numbers[0], numbers[1], 0f));
				for (int i = 1; i <= steps; i++)
				{
					Input.mousePosition = new Vector3(numbers[0] + (numbers[2] - numbers[0]) * i / steps, numbers[1] + (numbers[3] - numbers[1]) * i / steps, 0f);
					Frames(1);
				}
				Release();
				break;
			case "scroll":
				for (int i = 0; i < (numbers.Length > 1 ? (int)numbers[1] : 1); i++)
				{
					Input.SetScroll(numbers[0]);
					Frames(1);
				}
				Frames(1);
				break;
			case "click":
				Click(rest);
				Frames(1);
				break;
			case "show":
				Show(output);
				break;
			default:
				output.WriteLine("Unknown action: " + line.Trim());
				break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("Failed: " + line.Trim() + ": " + e.Message);
		}
	}

	private static float Number(string word)
	{
		float value;
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.NaN;
	}

	private static void Press(Vector3 screenPoint)
	{
		Input.mousePosition = screenPoint;
		Input.SetMouseButton(0, true);
		Frames(1);
	}

	private static void Release()
	{
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	/// <summary>
	/// A scene object by its path of names, starting from any object in the scene.
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			Transform found = ((GameObject)o).transform;
			for (int i = 0; i < names.Length && found != null; i++)
			{
				found = i == 0 ? (found.name == names[0] ? found : null) : found.FindChild(names[i]);
			}
			if (found != null)
			{
				return found.gameObject;
			}
		}
		throw new ArgumentException("no object " + path);
	}

	/// <summary>
	/// Clicks a control of an open pop-up: a shop entry, or the build panel's Debit, Credit, Pay or
	/// Cancel.
	/// </summary>
	private static void Click(string name)
	{
		GameObject control = Find("Manager Interface").transform.FindChild("Build PopUp").FindChild(name).gameObject;
		Building panel = control.transform.parent.GetComponent<Building>();
		BuildingButton entry = control.GetComponent<BuildingButton>();
		if (entry)
		{
			entry.OnClick();
		}
		else if (name == "Pay")
		{
			panel.Pay();
		}
		else if (name == "Cancel")
		{
			buildingInterface.Instance().CancelPlacement(false);
		}
		else
		{
			panel.ChooseDebit(name == "Debit");
		}
	}

	private static void Show(TextWriter output)
	{
		managerInterface manager = Find("Manager Interface").GetComponent<managerInterface>();
		output.WriteLine("funds " + manager.funds + ", credit " + manager.credit + ", house paid " + manager.housePaid);
		foreach (tile t in manager.mainRef.TileData.GetDatabase())
		{
			string rooms = string.Empty;
			foreach (room r in t.Rooms)
			{
				rooms += " " + (r == null ? "-" : r.RoomObject.name);
			}
			output.WriteLine("tile " + t.tileType + " " + t.Location + (t.tileType == tileTypes.grass ? string.Empty : ":" + rooms));
		}
		foreach (Transform popUp in manager.transform)
		{
			Building panel = popUp.GetComponent<Building>();
			output.WriteLine("pop-up " + popUp.name + (panel ? (panel.IsPaying ? " paying by " + (panel.IsDebit() ? "debit" : "credit") : (panel.shopShown ? " shop" : " hidden")) : string.Empty));
		}
		foreach (Object o in Object.FindSceneObjectsOfType(typeof(GameObject)))
		{
			GameObject go = (GameObject)o;
			if (go.name == "greenTile" || go.name == "redTile")
			{
				Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
				output.WriteLine("highlight " + go.name + " " + go.transform.position + " at screen " + (int)screen.x + " " + (int)screen.y);
			}
		}
		output.WriteLine("camera rig " + Camera.main.transform.parent.position + ", camera " + Camera.main.transform.localPosition);
	}
}
