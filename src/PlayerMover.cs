using UnityEngine;

/// <summary>
/// The arrow keys move the player at speed units a second; it stays inside GameManager.Screen.
/// </summary>
public class PlayerMover : MonoBehaviour {
    [SerializeField] float speed = 2f;

    void Update() {
        Vector3 move = Vector3.zero;
        if (Input.GetKey(KeyCode.UpArrow)) move.y += 1;
        if (Input.GetKey(KeyCode.DownArrow)) move.y -= 1;
        if (Input.GetKey(KeyCode.LeftArrow)) move.x -= 1;
        if (Input.GetKey(KeyCode.RightArrow)) move.x += 1;

        Vector3 position = transform.position + move * (speed * Time.deltaTime);
        position.x = Mathf.Clamp(position.x, GameManager.Screen.xMin, GameManager.Screen.xMax);
        position.y = Mathf.Clamp(position.y, GameManager.Screen.yMin, GameManager.Screen.yMax);
        transform.position = position;
    }
}
