/*
 * Moves one ball. ShootBall sets its velocity and starts a check every 0.1 seconds that keeps the
 * speed fixed, corrects near-flat paths and turns the sprite to its heading. This runs until the
 * ball hits the bottom wall or drops below -7.5. OnYourMark then parks the ball, and the first
 * ball to land in a turn sets where every ball and the aiming bar start next.
 */
using UnityEngine;

public class csBrickBall : MonoBehaviour {
    Rigidbody2D m_Rigidbody2D;
    public bool m_isBallMoving;
    float m_ballSpeed;
    void Awake() {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_isBallMoving = false;
        m_ballSpeed = 15;
    }
    private void OnCollisionEnter2D(Collision2D col) {
        if (m_isBallMoving && col.gameObject.tag.Contains("BottomWall")) {
            OnYourMark();
        }
    }
    public void ShootBall(Vector2 dir) {
        m_Rigidbody2D.velocity = dir * m_ballSpeed;
        m_isBallMoving = true;
        Invoke("BallMoving", 0.1f);
    }
    void BallMoving() {
        if (m_isBallMoving) {
            if (transform.position.y < -7.5f) { OnYourMark(); }
            else {
                Vector2 dir = m_Rigidbody2D.velocity;
                // A nearly vertical path gets a push toward the centre: at x -2, a velocity of
                // (0.1, 15) becomes (0.5, 15) and is then scaled back to speed 15.
                if (Mathf.Abs(dir.x) < 0.5f) {
                    if (transform.position.x < 0) {
                        dir.x = 0.5f;
                    }
                    else {
                        dir.x = -0.5f;
                    }
                }
                if (Mathf.Abs(dir.y) < 0.5f) { dir.y = -0.5f; }
                m_Rigidbody2D.velocity = dir.normalized * m_ballSpeed;
                float angle = Mathf.Atan2(m_Rigidbody2D.velocity.y, m_Rigidbody2D.velocity.x) * Mathf.Rad2Deg;
                transform.eulerAngles = new Vector3(0, 0, angle);
                Invoke("BallMoving", 0.1f);
            }
        }
    }
    public void OnYourMark() {
        m_isBallMoving = false;
        m_Rigidbody2D.velocity = Vector2.zero;
        // m_BallX holds 1000 from ShootBalls until the first ball lands, so only that ball stores
        // its clamped x (6.2 becomes 5.5); later balls move to the stored x.
        if (csBrickManager.g_instance.m_BallX >= 100) {
            float x = transform.position.x;
            if (x > 5.5f) { x = 5.5f; }
            else if (x < -5.5f) { x = -5.5f; }
            csBrickManager.g_instance.m_BallX = x;
            csBrickBar.g_instance.m_BallPos = new Vector3(x, -7, 0);
        }
        transform.position = new Vector3(csBrickManager.g_instance.m_BallX, -7, 0);
        transform.eulerAngles = new Vector3(0, 0, 90);
    }
}
