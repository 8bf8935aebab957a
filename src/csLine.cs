/*
 * This is a board piece that takes a random color from csMyColor, can be shown as selected, and
 * moves in one of three animated ways. DownBlock makes it fall to a lower grid slot, UpBlock flies
 * it toward its color's marker and then destroys it, and EffectBlock flies it to the world origin.
 * Each of these sets a velocity and a state, then schedules BlockMove. BlockMove re-checks every
 * 0.1 seconds until the piece arrives, then raises a counter on csLineManager that the manager
 * waits on.
 */
using UnityEngine;

public class csLine : MonoBehaviour {
    /// <summary>
    /// BlockMove acts on the current state, and Stop ends its polling loop.
    /// </summary>
    public enum State { MoveUP, MoveDown, Effect, Stop }
    State m_state;

    SpriteRenderer m_SpriteRenderer;
    Rigidbody2D m_Rigidbody2D;
    Vector2 m_DownDir;
    public int m_type;
    /// <summary>
    /// This is the number of rows to fall, added up from outside and consumed by DownBlock.
    /// </summary>
    public int m_moveDown;

    public int m_x;
    public int m_y;
    float m_radius;
    float m_targetY;

    public Sprite m_ClickSprite;
    Sprite m_OriginSprite;

    private void Awake()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_Rigidbody2D.velocity = Vector2.zero;
        // The original sprite is cached so that Start and SelectedHeart can restore it after the
        // click sprite has been shown.
        m_OriginSprite = m_SpriteRenderer.sprite;
        // The fall speed is 9 units per second, straight down.
        m_DownDir = new Vector2(0, -1) * 9;
        m_moveDown = 0;
        m_radius = 0.75f;
        m_state = State.Stop;
    }

    void Start () {
        // The integer form of Random.Range excludes its maximum, so the type is a valid index from
        // 0 to Length-1, and it is later used to index m_ColorTr.
        m_type = Random.Range(0, csMyColor.g_instance.m_BlockColor.Length);
        m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_type);
        m_SpriteRenderer.sprite = m_OriginSprite;
    }

    public void SetXY(int x, int y) {
        m_x = x;
        m_y = y;
    }

    public void SetHeartScale(float scale) {
        transform.localScale = new Vector3(scale, scale, 1);
    }

    public void SelectedHeart(bool IsSelected)
    {
        if (IsSelected == true)
        {
            SetHeartScale(1.8f);
            m_SpriteRenderer.sprite = m_ClickSprite;
        }
        else
        {
            SetHeartScale(1.5f);
            m_SpriteRenderer.sprite = m_OriginSprite;
        }
    }

    /// <summary>
    /// This returns true when pos lies within 0.75 units of the piece's center.
    /// </summary>
    public bool GetDistance(Vector2 pos) {
        if (Vector2.Distance(transform.position, pos) < m_radius) {
            return true;
        } else {
            return false;
        }
    }

    public void DownBlock() {
        // A piece with nothing to fall does nothing, so the manager can call this on every piece.
        if (0 < m_moveDown) {
            m_y -= m_moveDown;
            m_moveDown = 0;
            // The stop line is half a unit above the slot. At 9 units/s, one 0.1 s poll moves 0.9
            // units, so the piece is caught near its slot and then snapped onto it.
            m_targetY = csLineManager.g_instance.GetPosition(m_x, m_y).y + 0.5f;
            m_Rigidbody2D.velocity = m_DownDir;
            m_state = State.MoveDown;
            Invoke("BlockMove", 0.1f);
        }
    }

    public void UpBlock() {
        // The raised sorting order draws a flying piece above the pieces still on the board.
        m_SpriteRenderer.sortingOrder = 10;
        Transform HeartColorPos = csHeartPosition.g_instance.m_ColorTr[m_type];
        Vector3 Direction = HeartColorPos.position - transform.position; // target - me
        m_Rigidbody2D.velocity = Direction.normalized * 15;
        m_Rigidbody2D.angularVelocity = 720;
        m_state = State.MoveUP;
        Invoke("BlockMove", 0.1f);
    }

    public void EffectBlock() {
        Vector3 Direction = Vector3.zero - transform.position; // target - me
        m_Rigidbody2D.velocity = Direction.normalized * 10;
        m_Rigidbody2D.angularVelocity = 720;
        m_state = State.Effect;
        Invoke("BlockMove", 0.1f);
    }

    void BlockMove() {
        if (m_state == State.MoveUP) {
            // Anything above y = 6 counts as having left the board. It bumps m_MovingStopCount
            // before destroying itself, so the manager can tell when every removed piece is gone.
            if (6 < transform.position.y) {
                m_state = State.Stop;
                csLineManager.g_instance.m_MovingStopCount++;
                Destroy(gameObject);
            }
            else {
                // The heading is re-aimed at the marker on every poll, so the piece keeps homing
                // on it.
                Transform HeartColorPos = csHeartPosition.g_instance.m_ColorTr[m_type];
                Vector3 Direction = HeartColorPos.position - transform.position; // target - me
                m_Rigidbody2D.velocity = Direction.normalized * 15;
            }
        } else if (m_state == State.MoveDown) {
            if (transform.position.y < m_targetY) {
                m_state = State.Stop;
                m_Rigidbody2D.velocity = Vector2.zero;
                m_Rigidbody2D.angularVelocity = 0;
                transform.position = csLineManager.g_instance.GetPosition(m_x, m_y);
            }
        } else if (m_state == State.Effect) {
            // Once within 0.5 units of the origin, the piece is parked exactly at the origin and
            // counted in m_EffectCount.
            if (Vector2.Distance(transform.position, Vector3.zero) < 0.5f) {
                m_state = State.Stop;
                csLineManager.g_instance.m_EffectCount++;
                m_Rigidbody2D.velocity = Vector2.zero;
                m_Rigidbody2D.angularVelocity = 0;
                transform.position = Vector3.zero;
            }
        }

        // Polling continues until one of the branches above sets Stop.
        if (m_state != State.Stop) {
            Invoke("BlockMove", 0.1f);
        }
    }
}
