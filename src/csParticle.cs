/*
 * Destroys its game object in the first frame its particle system is not playing, including one
 * that never started.
 */
using UnityEngine;

public class csParticle : MonoBehaviour
{
    private ParticleSystem m_Particle;

    private void Awake()
    {
        m_Particle = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // 파티클의 수명이 끝나면
        if (!m_Particle.isPlaying)
        {
            DestroyObject(this.gameObject);
        }
    }
}
