/*
 * Plays one named clip on a spawned audio object, then destroys that object once its AudioSource
 * falls silent, checking every 0.1 seconds.
 */
using UnityEngine;

public class csAudio : MonoBehaviour {
    AudioSource m_AudioSource;
    
    public AudioClip Select;
    public AudioClip Gravitas;
    public AudioClip EFFECT2;
    public AudioClip Notification;

    void Awake() {
        m_AudioSource = GetComponent<AudioSource>();
    }    

    /// <summary>
    /// Names must match exactly, case included; an unmatched name or an unassigned clip plays
    /// nothing and schedules no check.
    /// </summary>
    public void Play(string name) {
        AudioClip clip = null;
        if(name.Equals("Select")) {
            clip = Select;
        } else if(name.Equals("Gravitas")) {
            clip = Gravitas;
        } else if(name.Equals("EFFECT2")) {
            clip = EFFECT2;
        } else if(name.Equals("Notification")) {
            clip = Notification;
        }
        if(clip != null) {
            m_AudioSource.PlayOneShot(clip);
            Invoke("isPlaying",0.1f);
        }
    }

    void isPlaying() {
        if(!m_AudioSource.isPlaying) {
            DestroyObject(gameObject);
        } else {
            Invoke("isPlaying",0.1f);
        }
    }    
}
