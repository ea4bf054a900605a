using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a pool of balls under its own object, so hiding it hides every ball, and fires them for
/// the shots. A ball that leaves the playfield or is collected goes back to the pool.
/// </summary>
public class EnemyManager : MonoBehaviour {
    [SerializeField] Ball ballPrefab;
    [SerializeField] int poolSize = 200;
    [SerializeField] Sprite redSprite;
    [SerializeField] Sprite blueSprite;
    [SerializeField] Sprite greenSprite;

    private List<Ball> balls = new List<Ball>();

    void Awake() {
        for (int i = 0; i < poolSize; i++) {
            Ball ball = Instantiate(ballPrefab);
            ball.transform.SetParent(transform);
            ball.Term();
            balls.Add(ball);
        }
    }

    void Update() {
        foreach (Ball ball in balls) {
            if (ball.gameObject.activeSelf && !ball.IsLiving()) {
                ball.Term();
            }
        }
    }

    /// <summary>
    /// Returns null when every ball is in flight.
    /// </summary>
    public Ball FireShot(GameManager.PowerType powerType, Vector3 position, float direction, float speed) {
        Ball ball = balls.Find(it => !it.gameObject.activeSelf);
        if (ball == null) {
            return null;
        }
        ball.Init(powerType, GetSprite(powerType));
        ball.transform.position = position;
        ball.Fire(direction, speed);
        return ball;
    }

    /// <summary>
    /// nWay balls spread evenly across directionRange degrees centred on direction; e.g. 3 across
    /// 30 around 90 go at 75, 90 and 105, and a single ball goes straight at direction.
    /// </summary>
    public void WayDirShot(GameManager.PowerType powerType, Vector3 position, int nWay, float direction, float directionRange, float speed) {
        float step = nWay > 1 ? directionRange / (nWay - 1) : 0;
        for (int i = 0; i < nWay; i++) {
            FireShot(powerType, position, direction + step * (i - (nWay - 1) / 2f), speed);
        }
    }

    public void DestroyBall(Ball ball) {
        ball.Term();
    }

    private Sprite GetSprite(GameManager.PowerType powerType) {
        switch (powerType) {
            case GameManager.PowerType.RED:
                return redSprite;
            case GameManager.PowerType.BLUE:
                return blueSprite;
            default:
                return greenSprite;
        }
    }
}
