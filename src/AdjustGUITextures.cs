using UnityEngine;

/// <summary>
/// Marks a shop icon made by buildingInterface.AddButtonToActive; no script calls a member of it.
/// </summary>
public class AdjustGUITextures : MonoBehaviour
{
}
