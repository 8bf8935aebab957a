/*
 * Handles taps on the menu, sound and exit buttons, each hit when the tap lands within 1 world
 * unit of its transform, and quits on Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csMyBtn : MonoBehaviour {
        
    public SpriteRenderer m_SoundSr;
    public Sprite m_SoundOn, m_SoundOff;
    public Transform m_BtnMenuTr, m_BtnSoundTr, m_BtnExitTr; 
    	            
    void Start () {
		// Relies on csAudioManager.g_instance having run Awake already, since the icon mirrors its
		// stored setting.
		if(csAudioManager.g_instance.m_UseAudio == 1) 
			m_SoundSr.sprite = m_SoundOn;
		else 
			m_SoundSr.sprite = m_SoundOff;
    }
    
    void Update () {
		if(Input.GetButtonDown("Fire1")) {
			Vector2 pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y)); 
			if(Vector2.Distance(m_BtnMenuTr.position, pos) < 1) {
                SceneManager.LoadScene("00GameMenu");
            }
			if(Vector2.Distance(m_BtnSoundTr.position, pos) < 1) {                
				if(csAudioManager.g_instance.m_UseAudio == 1) {
					csAudioManager.g_instance.m_UseAudio = 0;				
					m_SoundSr.sprite = m_SoundOff;
				} else {
					csAudioManager.g_instance.m_UseAudio = 1;
                    m_SoundSr.sprite = m_SoundOn;						
				}					
				// Saving here makes the choice survive restarts, because csAudioManager reads this
				// key in Awake.
				PlayerPrefs.SetInt("m_UseAudio",csAudioManager.g_instance.m_UseAudio);
			} else if(Vector2.Distance(m_BtnExitTr.position, pos) < 1) {
				Application.Quit();
			}
		} else if(Input.GetKeyDown(KeyCode.Escape)) {
		    Application.Quit();	
		}
    }
}
