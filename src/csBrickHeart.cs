/*
 * Heart block that balls pass through instead of bouncing off. The first touch adds one point to
 * the turn score and sends the block spinning toward the csHeartPosition marker for its random
 * color. Its aim is corrected every 0.1 seconds until it rises above y 6 and is destroyed. Like
 * the bonus block, it is removed without ending the game if Down takes it below y -6.
 */
using UnityEngine;

public class csBrickHeart : MonoBehaviour {
    public enum State { MoveUP, MoveDown, Stop }
    SpriteRenderer m_SpriteRenderer;
    Rigidbody2D m_Rigidbody2D;
    bool m_IsUp;
    int m_ColorType;
    // Use this for initialization
    void Awake() {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        // This index, 0 to 4, picks both the tint and the target marker.
        m_ColorType = Random.Range(0, 5);
        m_IsUp = false;
    }
    void Start() {
        m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_ColorType);
    }

    public void SetBlock(int x) {
        float size = csBrickManager.g_instance.m_Size;
        transform.localScale = new Vector3(size, size, 1);
        transform.position = new Vector2(-5.25f + x * size, -6.75f + 7 * size);
    }
    public void SetWhite(Sprite sprite) {
        m_SpriteRenderer.sprite = sprite;
    }
    void UpBlock()
    {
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
        if (transform.position.y < -6) {
            csParticleManager.g_instance.XParticle(transform.position);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other) {
        // m_IsUp stops a second ball from scoring a block that is already flying.
        if (other.tag.Contains("BrickBall") && !m_IsUp) {
            csAudioManager.g_instance.PlayAudio("Select");
            UpBlock();
        }
    }
}
