using UnityEngine;

/// <summary>
/// Present while a saved game loads.
/// </summary>
public class LoadGame : MonoBehaviour
{
}
