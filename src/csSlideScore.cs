/*
 * Tracks elapsed seconds and move count for a slide puzzle round and keeps best time and moves per
 * board size in PlayerPrefs. The timer runs by TimeUp re-invoking itself every second while
 * m_bTimeUp is set.
 */
using UnityEngine;

public class csSlideScore : MonoBehaviour {
    public static csSlideScore g_instance = null;
    public TextMesh m_TimeText, m_MovesText, m_BestTimeText, m_BestMovesText;

	private int m_nTime;
	private int m_nMove;
	private int m_nBestTime;
	private int m_nBestMove;
   	    
    private bool m_bTimeUp;

    private string m_BestTimeKey;
    private string m_BestMovesKey;
    
    void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }
		m_nTime = 0;
		m_nMove = 0;
		m_bTimeUp = false;
	}
    
    void Start () {
        // Keys include the board size, BestTime3 and BestMoves3 for size 3, so each size keeps its
        // own record.
        m_BestTimeKey = "BestTime" + PlayerPrefs.GetInt("m_SlideCount", 3);
        m_BestMovesKey = "BestMoves" + PlayerPrefs.GetInt("m_SlideCount", 3);
        m_nBestTime = PlayerPrefs.GetInt(m_BestTimeKey, 0);       
        m_nBestMove = PlayerPrefs.GetInt(m_BestMovesKey, 0);
        
        m_BestTimeText.text = getTime(m_nBestTime);
        m_BestMovesText.text = m_nBestMove.ToString();

        InitScore();
    }

	void InitScore() {
		m_TimeText.text = "00:00";
        m_MovesText.text = "0";		
	}

	public void StartTime() {
		m_nTime = 0;
        m_nMove = 0;
		InitScore();
		// The flag prevents a second self-repeating TimeUp chain when Start is pressed mid-round;
		// the running one keeps ticking from the reset zero.
		if(!m_bTimeUp) {
            m_bTimeUp = true;
		    Invoke("TimeUp",1f);
        }
	}

    public void StopTime() {
        m_bTimeUp = false;
        CancelInvoke("TimeUp");
    }

	public void UpdateBestScore() {
		// A record replaces the old one only when both time and moves are strictly lower, or when
		// none exists yet, both stored as 0.
		if( (m_nTime < m_nBestTime && m_nMove < m_nBestMove) || (m_nBestTime == 0 && m_nBestMove == 0) ) {
			m_nBestTime = m_nTime;
			PlayerPrefs.SetInt(m_BestTimeKey,m_nBestTime);
            m_BestTimeText.text = getTime(m_nBestTime);
            
			m_nBestMove = m_nMove;
            PlayerPrefs.SetInt(m_BestMovesKey,m_nBestMove);
            m_BestMovesText.text = m_nBestMove.ToString();       
		}
    }

	public void TimeUp() {
        if(m_bTimeUp) {
            m_nTime++;
            m_TimeText.text = getTime(m_nTime);
		    Invoke("TimeUp",1f);
        }
	}

    string getTime(int time) {
        int min = time/60;
        int sec = time%60;
        // 125 seconds gives 02:05.
        return string.Format("{0,2:00}", min) + string.Format(":{0,2:00}", sec);
    }	

	public void MoveUp() {
        m_nMove++;
        m_MovesText.text = m_nMove.ToString();
	}
}
