/*
 * Keeps a spinning heart bouncing between x = -5.5 and x = 5.5, picking a new random height
 * target, a speed from 1 to 5 and a spin from 40 to 90 degrees per second at each edge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csHeart : MonoBehaviour {
	private Rigidbody2D m_Rigidbody2D;
    private float m_UpY, m_DownY;

    void Awake () {
		m_Rigidbody2D = GetComponent<Rigidbody2D>();		
		initValue();
    }	
	
	void Start () {
		MoveLeftHeart();
    }

	/// <summary>
	/// The vertical band is the full height from -9.5 to 9.5 in the menu and 6.5 to 7.5 elsewhere;
	/// the heart starts on the right edge.
	/// </summary>
	void initValue() {
        if(SceneManager.GetActiveScene().name.Equals("00GameMenu")) {
            m_UpY = 9.5f; m_DownY = -9.5f;
        } else {
            m_UpY = 7.5f; m_DownY = 6.5f;
        }
        transform.position = new Vector3(5.5f, Random.Range(m_DownY, m_UpY), 0);
    }
    
    /// <summary>
    /// While the heart is still at or past an edge, this re-picks its course every frame until it
    /// moves back inside.
    /// </summary>
    void Update () {
        if(transform.position.x >= 5.5f ) {
			MoveLeftHeart();
        } else if(transform.position.x <= -5.5f ) {
			MoveRightHeart();
        }
    }

	void MoveLeftHeart() {
		Vector3 len = new Vector3(-5.5f, Random.Range(m_DownY, m_UpY), 0) - transform.position;
		m_Rigidbody2D.velocity = len.normalized * Random.Range(1f,5f);
		m_Rigidbody2D.angularVelocity = Random.Range(40f,90f);
	}

	void MoveRightHeart() {
		Vector3 len = new Vector3(5.5f, Random.Range(m_DownY, m_UpY), 0) - transform.position;
		m_Rigidbody2D.velocity = len.normalized * Random.Range(1f,5f);
		m_Rigidbody2D.angularVelocity = Random.Range(40f,90f);
	}
}
