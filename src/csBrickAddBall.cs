/*
 * Bonus block: it moves down with the rows, and a ball passing through it adds one ball for the
 * next turn and removes it.
 */
using UnityEngine;

public class csBrickAddBall : MonoBehaviour {
    public void SetBlock(int x) {
        float size = csBrickManager.g_instance.m_Size;
        transform.localScale = new Vector3(size, size, 1);
        // Column 0 sits at x -5.25 and column 7 at 5.25, both on the top row at y 3.75 with size
        // 1.5.
        transform.position = new Vector2(-5.25f + (x * size), -6.75f + (7 * size));
    }
    public void Down() {
        transform.Translate(0, -1.5f, 0);
        if (transform.position.y < -6) {
            csParticleManager.g_instance.XParticle(transform.position);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag.Contains("BrickBall")) {
            csAudioManager.g_instance.PlayAudio("Select");
            csBrickManager.g_instance.m_AddBallCount++;
            csParticleManager.g_instance.PlusParticle(transform.position);
            Destroy(gameObject);
        }
    }
}
