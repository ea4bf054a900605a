using UnityEngine;

/// <summary>
/// ステージクラス
/// </summary>
public class Stage : MonoBehaviour {

	/// <summary>
	/// Empty lifecycle methods; the class only marks a stage object.
	/// </summary>
	void Start () {
		
	}
	
	void Update () {
		
	}
}
