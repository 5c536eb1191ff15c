using UnityEngine;

/// <summary>
/// Holds the level that Game.loadLevel instantiated.
/// </summary>
public class Player : MonoBehaviour {
	public GameObject level;

	/// <summary>
	/// The level's child of that name, active or not; null when there is none.
	/// </summary>
	public GameObject getLevelObj(string name){
		var obj = level.transform.FindChild(name);
		return obj ? obj.gameObject : null;
	}
}
