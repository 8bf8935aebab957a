/*
 * Spawns particle prefabs through a static instance that the first Awake claims. It spawns either
 * a random pick from a list at a given position, or a fixed effect at a given position or at the
 * world origin. A spawn is skipped when its prefab is unset.
 */
using UnityEngine;

public class csParticleManager : MonoBehaviour
{
    public static csParticleManager g_instance = null;

    // 설정할 파티클 목록
    public GameObject[] m_Particle;

    public GameObject m_NextParticle;
    public GameObject m_TTParticle;
    public GameObject m_PlusParticle;
    public GameObject m_XParticle;
    public GameObject m_GoodParticle;

    private void Awake()
    {
        if (g_instance == null)
        {
            g_instance = this;
        }
    }

    public void PlayParticle(Vector3 position)
    {
        // Random.Range with ints excludes the upper bound, so only entries 0 to 2 are ever chosen,
        // and the array needs at least three slots.
        int i = Random.Range(0, 3);
        if (m_Particle[i] != null)
        {
            Instantiate(m_Particle[i], position, Quaternion.identity);
        }
    }

    public void NextParticle()
    {
        if (m_NextParticle != null)
        {
            // Spawned at the world origin, not at a caller-supplied position.
            Instantiate(m_NextParticle, Vector2.zero, Quaternion.identity);
        }
    }

    public void TTParticle()
    {
        if (m_TTParticle != null)
        {
            Instantiate(m_TTParticle, Vector2.zero, Quaternion.identity);
        }
    }

    public void PlusParticle(Vector3 position)
    {
        if (m_PlusParticle != null)
        {
            Instantiate(m_PlusParticle, position, Quaternion.identity);
        }
    }

    public void XParticle(Vector3 position)
    {
        if (m_XParticle != null)
        {
            Instantiate(m_XParticle, position, Quaternion.identity);
        }
    }

    public void GoodParticle()
    {
        if (m_GoodParticle != null)
        {
            Instantiate(m_GoodParticle, Vector2.zero, Quaternion.identity);
        }
    }
}
