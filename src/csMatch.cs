/*
 * This is a match-board piece. Start gives it a random color from csMyColor and a scale equal to
 * the manager's block size, and the manager moves it directly while a drag is in progress.
 * DownBlock, UpBlock and EffectBlock each set a velocity and a state, then schedule BlockMove.
 * BlockMove re-checks every 0.1 seconds until the piece arrives. Arrivals are reported through
 * m_MovingStopCount or m_EffectCount on csMatchManager, which holds its next step until those
 * counters reach the number of pieces it sent off.
 */
using UnityEngine;

public class csMatch : MonoBehaviour {
    public enum State { MoveUP, MoveDown, Effect, Stop }
    State m_state;

    SpriteRenderer m_SpriteRenderer;
    Rigidbody2D m_Rigidbody2D;
    Vector2 m_DownDir;
    public int m_type;
    public int m_moveDown;

    /// <summary>
    /// The field is private and is not assigned in this class, so it stays at Vector3.zero, the
    /// world origin.
    /// </summary>
    Vector3 m_EffectTarget;
    public int m_x;
    public int m_y;
    float m_radius;
    float m_targetY;

    private void Awake()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_Rigidbody2D.velocity = Vector2.zero;
        m_DownDir = new Vector2(0, -1) * 9;
        m_moveDown = 0;
        m_radius = 0.75f;
        m_state = State.Stop;
    }

    void Start () {
        m_type = Random.Range(0, csMyColor.g_instance.m_BlockColor.Length);
        // The block size is 1.5, set in the manager's Awake, which runs before any piece is
        // instantiated.
        transform.localScale = new Vector3(csMatchManager.g_instance.m_BlockSize, csMatchManager.g_instance.m_BlockSize, 1);
        m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_type);
    }

    public bool GetDistance(Vector2 pos) {
        if (Vector2.Distance(transform.position, pos) < m_radius) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// The manager calls this every frame during a drag to slide the piece off its slot without
    /// changing m_x or m_y.
    /// </summary>
    public void SetPosition(Vector2 pos) {
        transform.position = pos;
    }

    public void SetXY(int x, int y) {
        m_x = x;
        m_y = y;
    }

    public void DownBlock() {
        // Pieces with nothing to fall ignore the call, because m_moveDown is zero.
        if (0 < m_moveDown) {
            m_y -= m_moveDown;
            m_moveDown = 0;
            // For example, row 2 lies at -6.75 + 2 × 1.5 = -3.75, so falling stops once y drops
            // below -3.25, and the piece is then snapped to -3.75.
            m_targetY = csMatchManager.g_instance.GetPosition(m_x, m_y).y + 0.5f;
            m_Rigidbody2D.velocity = m_DownDir;
            m_state = State.MoveDown;
            Invoke("BlockMove", 0.1f);
        }
    }

    public void UpBlock() {
        // The raised sorting order keeps a flying piece drawn above the board.
        m_SpriteRenderer.sortingOrder = 10;
        Vector3 Direction = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;
        m_Rigidbody2D.velocity = Direction.normalized * 15;
        m_Rigidbody2D.angularVelocity = 720;
        m_state = State.MoveUP;
        Invoke("BlockMove", 0.1f);
    }

    public void EffectBlock() {
        Vector3 Direction = m_EffectTarget - transform.position;
        m_Rigidbody2D.velocity = Direction.normalized * 10;
        m_Rigidbody2D.angularVelocity = 720;
        m_state = State.Effect;
        Invoke("BlockMove", 0.1f);
    }

    void BlockMove() {
        if (m_state == State.MoveUP) {
            // Above y = 6 the piece has left the top of the screen, so it is counted and
            // destroyed.
            if (6f < transform.position.y) {
                m_state = State.Stop;
                csMatchManager.g_instance.m_MovingStopCount++;
                Destroy(gameObject);
            } else {
                // The heading is re-aimed at the color marker on every poll.
                Vector3 Direction = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;
                m_Rigidbody2D.velocity = Direction.normalized * 15;
            }
        } else if (m_state == State.MoveDown) {
            if (transform.position.y < m_targetY) {
                m_state = State.Stop;
                m_Rigidbody2D.velocity = Vector2.zero;
                m_Rigidbody2D.angularVelocity = 0;
                transform.position = csMatchManager.g_instance.GetPosition(m_x, m_y);
            }
        }else if (m_state == State.Effect) {
            // A poll may step past the 0.5 window, so a tile that has passed its target has arrived too.
            if (Vector2.Distance(transform.position, m_EffectTarget) < 0.5f || Vector2.Dot(m_EffectTarget - transform.position, m_Rigidbody2D.velocity) <= 0) {
                m_state = State.Stop;
                csMatchManager.g_instance.m_EffectCount++;
                m_Rigidbody2D.velocity = Vector2.zero;
                m_Rigidbody2D.angularVelocity = 0;
                transform.position = m_EffectTarget;
            }
        }

        // The piece keeps polling until one of the branches above sets Stop.
        if (m_state != State.Stop) {
            Invoke("BlockMove", 0.1f);
        }
    }
}
