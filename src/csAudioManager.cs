/*
 * Spawns a fresh audio prefab for every PlayAudio request, gated by the sound setting read from
 * PlayerPrefs, where 1 is on and anything else off; the first instance to wake becomes the shared
 * g_instance.
 */
using UnityEngine;

public class csAudioManager : MonoBehaviour {
    public static csAudioManager g_instance = null;    
    public GameObject m_AudioPreb;
    public int m_UseAudio;
    
    void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }
        m_UseAudio = PlayerPrefs.GetInt("m_UseAudio",1);
    }

    public void PlayAudio(string audio) {
        if(m_UseAudio == 1 && m_AudioPreb != null) {
            GameObject ob = Instantiate(m_AudioPreb, Vector2.zero, Quaternion.identity);
            csAudio cs = ob.GetComponent<csAudio>();
            cs.Play(audio);
        }
    }

    public void PlayAudioCollect14() {
    }

    public void PlayAudioGravitas() {
    }

    public void PlayAudioNotification() {
        PlayAudio("Notification");
    }

    public void PlayAudioRadar() {
    }    
}
