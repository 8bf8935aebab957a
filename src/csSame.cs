/*
 * One block of the same-color game: placed on the grid by its manager, tinted from the shared
 * palette, and when removed flown toward its color's heart target until it passes y = 6 and is
 * destroyed.
 */
using UnityEngine;

public class csSame : MonoBehaviour {
    public int m_type;
    /// <summary>
    /// Cell (0,0) sits at (-5.5, -7.5) with one world unit per cell, matching
    /// csSameManager.GetPosition.
    /// </summary>
    private float m_BlockX=-5.5f, m_BlockY=-7.5f;

    private SpriteRenderer m_SpriteRenderer;
    private Rigidbody2D m_Rigidbody2D;

    private State m_state;
    public enum State {
        MoveUP,
        MoveDown,
        Effect,
        Stop
    }

	void Awake () {
		m_Rigidbody2D = GetComponent<Rigidbody2D>();
		m_SpriteRenderer = GetComponent<SpriteRenderer>();

		m_Rigidbody2D.velocity = Vector2.zero;
		m_state = State.Stop;
	}

	public void SetPosition(int x, int y) {
		transform.position = new Vector2(m_BlockX+x,m_BlockY+y);
	}

    public void SetColor(int type) {
        m_type = type;            
        m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_type); 
    }

	/// <summary>
	/// Tap hit test; 0.5 is half a cell and blocks sit one unit apart, so at most one block matches
	/// a tap.
	/// </summary>
	public bool GetDistance(Vector2 pos) {
		if(Vector2.Distance(transform.position, pos) < 0.5f) {
			return true;
		} else {
		        return false;
		}
	}

//Using While: 무한 루프가 걸리가 때문에, Invoke 사용
	public void UpBlock() {
		// Raises the block's draw order so it renders over lower-ordered sprites while flying.
		m_SpriteRenderer.sortingOrder = 10;
		Vector3 len = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;        
		m_Rigidbody2D.velocity = len.normalized * 15f;
		m_Rigidbody2D.angularVelocity = 720f;		
		m_state = State.MoveUP;
		Invoke("BlockMove",0.1f);
	}

	/// <summary>
	/// Re-aims the velocity every 0.1 seconds so the block keeps homing on its moving-relative
	/// target instead of flying a fixed line.
	/// </summary>
	void BlockMove() {
		if(m_state == State.MoveUP) {
			if(transform.position.y > 6f) {
				m_state = State.Stop;
				DestroyObject(gameObject);
			} else {			
				Vector3 len = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;
				m_Rigidbody2D.velocity = len.normalized * 15f;				
			}
		}
		if(m_state != State.Stop) Invoke("BlockMove",0.1f);
	}    
}
