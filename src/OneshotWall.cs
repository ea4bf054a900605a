/*
 * Slides the object along its local X axis at velocityX units per second, every frame.
 */
using UnityEngine;

public class OneshotWall : MonoBehaviour
{
	[SerializeField] float velocityX;

	void Update()
	{
		transform.Translate(new Vector3(velocityX * Time.deltaTime, 0, 0));
	}
}
