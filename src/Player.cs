/*
 * Collects balls: when a Ball enters this object's 2D trigger, its element type is credited to
 * GameManager, one collect particle is emitted, and EnemyManager removes the ball. Awake looks up
 * both managers once, so they must already exist in the scene by then.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMover))]
[RequireComponent(typeof(PlayerAnimationWrapper))]
public class Player : MonoBehaviour {

    private EnemyManager enemyManager;
    private GameManager gameManager;
    private ParticleSystem collectEffect;

    void Awake()
    {
        this.enemyManager = FindObjectOfType<EnemyManager>();
        this.gameManager = FindObjectOfType<GameManager>();
        this.collectEffect = GetComponentInChildren<ParticleSystem>();
    }

    public void Hide()
    {
        GetComponent<Renderer>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        var ball = target.GetComponent<Ball>();
        if (ball)
        {
            this.gameManager.AddElementPower(ball.elementType);
            this.collectEffect.Emit(1);
            this.enemyManager.DestroyBall(ball);
        }
    }
}
