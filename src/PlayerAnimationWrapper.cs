/*
 * Drives the Animator from horizontal motion: each frame compares x with the previous frame's x.
 * It sets Back when the object moved left and Front when it moved right, and clears both when x is
 * unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(Rigidbody2D))]
public class PlayerAnimationWrapper : MonoBehaviour {
    Animator animator = null;
    Rigidbody2D rigidbody2d = null;

    float lastX;

    void Awake()
    {
        this.lastX = this.transform.position.x;
        this.animator = GetComponent<Animator>();
        this.rigidbody2d = GetComponent<Rigidbody2D>();

    }

    void Update()
    {
        var x = this.transform.position.x - lastX;
        this.animator.SetBool("Back", x < 0);
        this.animator.SetBool("Front", x > 0);
        this.lastX = this.transform.position.x;
    }
}
