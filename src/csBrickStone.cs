/*
 * Numbered stone that balls bounce off. It takes the current stage as its hit count and loses one
 * per collision. At zero it scores a point and flies spinning to its color's marker like a heart,
 * then is destroyed above y 6. Unlike other blocks, a stone that Down pushes below y -6 is not
 * removed but sets csBrickManager.m_GameOver.
 */
using UnityEngine;

public class csBrickStone : MonoBehaviour {
    public enum State { MoveUP, MoveDown, Stop }
    SpriteRenderer m_SpriteRenderer;
    Rigidbody2D m_Rigidbody2D;
    TextMesh m_TextMesh;
    BoxCollider2D m_BoxCollider2D;
    bool m_IsUp;
    int m_ColorType, m_BreakCount;
    // Use this for initialization
    void Awake() {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_TextMesh = GetComponentInChildren<TextMesh>();
        m_BoxCollider2D = GetComponentInChildren<BoxCollider2D>();
        m_ColorType = Random.Range(0, 5);
        m_IsUp = false;
    }
    void Start() {
        m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_ColorType);
    }

    public void SetBlock(int x) {
        float size = csBrickManager.g_instance.m_Size;
        m_BreakCount = csBrickManager.g_instance.m_Stage;
        m_TextMesh.text = m_BreakCount.ToString();
        transform.localScale = new Vector3(size, size, 1);
        transform.position = new Vector2(-5.25f + x * size, -6.75f + 7 * size);
    }
    public void SetWhite(Sprite sprite) {
        m_SpriteRenderer.sprite = sprite;
    }
    void UpBlock()
    {
        // Turning the collider into a trigger lets remaining balls pass through the flying stone,
        // and unfreezing rotation allows the spin.
        m_BoxCollider2D.isTrigger = true;
        m_Rigidbody2D.freezeRotation = false;
        m_IsUp = true;
        csBrickManager.g_instance.m_AddScore++;
        m_SpriteRenderer.sortingOrder = 10;
        Vector3 dir = csHeartPosition.g_instance.m_ColorTr[m_ColorType].position - transform.position;
        m_Rigidbody2D.velocity = dir.normalized * 15;
        m_Rigidbody2D.angularVelocity = 720;
        csParticleManager.g_instance.PlayParticle(transform.position);
        Invoke("MovingUp", 0.1f);
    }
    void MovingUp() {
        if (6 < transform.position.y) {
            m_IsUp = false;
            Destroy(gameObject);
        }
        else {
            Vector3 dir = csHeartPosition.g_instance.m_ColorTr[m_ColorType].position - transform.position;
            m_Rigidbody2D.velocity = dir.normalized * 15;
            Invoke("MovingUp", 0.1f);
        }
    }
    public void Down() {
        transform.Translate(0, -1.5f, 0);
        // Starting at y 3.75, the seventh Down brings it to -6.75 and ends the game.
        if (transform.position.y < -6) {
            csBrickManager.g_instance.m_GameOver = true;
        }
    }
    void OnCollisionEnter2D(Collision2D col) {
        // Example: a stone spawned at stage 3 shows 3, then 2 and 1 after the first two hits, and
        // the third hit sends it up.
        if (col.gameObject.tag.Contains("BrickBall") && !m_IsUp) {
            m_BreakCount--;
            if (m_BreakCount <= 0) {
                csAudioManager.g_instance.PlayAudio("Select");
                UpBlock();
            }
            else {
                csAudioManager.g_instance.PlayAudio("Gravitas");
                m_TextMesh.text = m_BreakCount.ToString();
            }
        }
    }
}
