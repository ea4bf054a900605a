/*
 * Moves a sprite object each frame by a velocity built from a direction in degrees and a speed,
 * plus a separately accumulating gravity velocity. Turn and speed commands can apply at once or
 * spread over a number of frames: Update adds one equal step per frame and sets the exact target
 * on the last frame. Velocity is recomputed only after direction or speed changes. Init resets all
 * motion state and activates the object, Term deactivates it, and IsLiving tells whether it is
 * still near the screen.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
    private const float Speed = 1.2f;

    public GameManager.PowerType elementType { get; private set; }
    public Vector3 velocity { get; private set; }
    public float direction { get; protected set; }
    public float speed { get; protected set; }

    public Vector3 gravity = Vector3.zero;
    Vector3 gravityVelocity = Vector3.zero;

    /// <summary>
    /// Frames left in the current turn command; zero or below means no turn is running.
    /// </summary>
    int turnTerm;
    float turnAddition, turnTarget;

    int accelTerm;
    float accelAddition, accelTarget;

    /// <summary>
    /// Set whenever direction or speed changes, so the trigonometry in Update runs only on those
    /// frames.
    /// </summary>
    bool dirtyVelocity;


    void Start() {
    }

    void Update() {
        // 旋回命令
        if (turnTerm > 0) {
            dirtyVelocity = true;
            // On the last frame the target is assigned directly, so rounding in the per-frame
            // steps cannot leave the direction off target.
            if ((turnTerm -= 1) == 0) {
                direction = turnTarget;
            } else {
                direction += turnAddition;
            }
        }

        // 加減速命令
        if (accelTerm > 0) {
            dirtyVelocity = true;
            if ((accelTerm -= 1) == 0) {
                speed = accelTarget;
            } else {
                speed += accelAddition;
            }
        }

        // 速度更新
        if (dirtyVelocity) {
            // The 180-degree offset makes direction 0 point along -x (radian π gives x = -speed),
            // and direction 90 points down (y = -speed).
            float radian = (direction + 180) * Mathf.Deg2Rad;		// 度数を radian に変換
            float x = speed * Mathf.Cos(radian);
            float y = speed * Mathf.Sin(radian);
            velocity = new Vector3(x, y, 0);
            dirtyVelocity = false;
        }

        // 重力加速度
        gravityVelocity += gravity * Time.deltaTime;

        // 移動処理
        transform.position += (velocity + gravityVelocity) * Time.deltaTime;
    }

    /// <summary>
    /// Clears velocity, pending commands and gravity so a reused object starts at rest before it is
    /// shown.
    /// </summary>
    public void Init(GameManager.PowerType elementType, Sprite sprite) {
        this.elementType = elementType;

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = sprite;

        velocity = Vector3.zero;
        direction = 0;
        speed = 0;
        dirtyVelocity = false;

        turnTerm = 0;
        accelTerm = 0;

        gravity = Vector3.zero;
        gravityVelocity = Vector3.zero;

        gameObject.SetActive(true);
    }

    public void Term() {
        gameObject.SetActive(false);
    }

    public bool IsLiving() {
        Vector3 pos = transform.position;
        // Screen spans x -2..2 and y -1..1, so with the 0.5 margin a ball lives while x is in
        // -2.5..2.5 and y is in -1.5..1.5.
        return GameManager.Screen.xMin - 0.5f <= pos.x &&
               GameManager.Screen.xMax + 0.5f >= pos.x &&
               GameManager.Screen.yMin - 0.5f <= pos.y &&
               GameManager.Screen.yMax + 0.5f >= pos.y;
    }

    // 時間(フレーム数)をかけて，速度を変更する
    public void AccelAbs(int term, float speed) {
        accelTerm = term;
        // A term of zero or less applies the speed at once; accelTerm then stays at or below zero,
        // so Update ignores the command.
        if (term > 0) {
            float DiffSpeed = speed - this.speed;
            // Example: from speed 0 to 2 over 4 frames gives steps of 0.5, so speed runs 0.5, 1.0,
            // 1.5, and the fourth frame sets exactly 2.
            accelAddition = DiffSpeed / term;
            accelTarget = speed;
        } else {
            this.speed = speed;
            dirtyVelocity = true;
        }
    }

    // 時間(フレーム数)をかけて，現在の速度に n 加減速する
    public void AccelRel(int term, float speed) {
        accelTerm = term;
        if (term > 0) {
            accelAddition = speed / term;
            accelTarget = this.speed + speed;
        } else {
            this.speed += speed;
            dirtyVelocity = true;
        }
    }

    // 現在方向から，n 度旋回する
    public void TurnRel(int term, float direction) {
        turnTerm = term;
        if (term > 0) {
            turnAddition = direction / term;
            turnTarget = this.direction + direction;
        } else {
            this.direction += direction;
            dirtyVelocity = true;
        }
    }

    // 時間(フレーム数)をかけて，絶対角度 n に旋回する
    public void TurnAbs(int term, float direction) {
        turnTerm = term;
        if (term > 0) {
            // 現在の方向と旋回後の目標角度（方向）を比較し，
            // 目標角度が＋なら右回りに，−ならば左回りで旋回させる
            float diff = direction - this.direction;
            while (diff > 180) diff -= 360;
            while (diff < -180) diff += 360;
            turnAddition = diff / term;
            turnTarget = direction;
        } else {
            this.direction = direction;
            dirtyVelocity = true;
        }
    }

    // 指定方向へ弾を発射する
    public void Fire(float direction, float speed) {
        // Term 0 sets direction and speed on this call, and the next Update rebuilds the velocity.
        TurnAbs(0, direction);
        AccelAbs(0, speed);
    }
}
