/*
 * Drifts a cloud leftward at a random slope and a speed from 1 to 5, respawning it at x = 6.5 once
 * it reaches x = -6.5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csCloud : MonoBehaviour {
	private Rigidbody2D m_Rigidbody2D;
    private float m_UpY, m_DownY;

	void Awake () {
		m_Rigidbody2D = GetComponent<Rigidbody2D>();		
		initValue();
    }	
	
	void Start () {
		MoveCloud();
    }

	void initValue() {
        // The menu scene lets clouds use the full height from -9.5 to 9.5; other scenes keep them
        // in a top band between 6.5 and 9.5.
        if(SceneManager.GetActiveScene().name.Equals("00GameMenu")) {
            m_UpY = 9.5f; m_DownY = -9.5f;
        } else {
            m_UpY = 9.5f; m_DownY = 6.5f;
        }
    }        
    
    void Update () {
        if(transform.position.x <= -6.5f) {
			MoveCloud();
        }
    }

    void MoveCloud() {
		transform.position = new Vector3(6.5f, Random.Range(m_DownY, m_UpY), 0);
		Vector3 len = new Vector3(-6.5f, Random.Range(m_DownY, m_UpY), 0) - transform.position;
		m_Rigidbody2D.velocity = len.normalized * Random.Range(1f,5f);
    }
}
