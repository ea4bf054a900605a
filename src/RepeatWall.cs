/*
 * Scrolls the object along local X like a treadmill, and once its world X drops below
 * returnThreshouldX moves it forward by initialPositionX.
 */
using UnityEngine;

public class RepeatWall : MonoBehaviour
{
	[SerializeField] float velocityX;
	[SerializeField] float initialPositionX = 15f;
	[SerializeField] float returnThreshouldX = (-6f);

	void Update()
	{
		if (transform.position.x < this.returnThreshouldX)
		{
			// Adds instead of setting, so the overshoot is kept: x = -6.2 becomes 8.8 with the
			// defaults, and no move is made that frame.
			var posX = transform.position.x + this.initialPositionX;
			transform.position = new Vector3(posX, transform.position.y, transform.position.z);
		}
		else
		{
			transform.Translate(new Vector3(velocityX * Time.deltaTime, 0, 0));
		}
	}
}
