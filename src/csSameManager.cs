/*
 * Runs a 12 by 14 same-color removal game. A tap flood-fills the block's connected same-colored
 * neighbors; groups of two or more fly away, remaining blocks fall into gaps and columns slide
 * left into emptied ones. A limited counter recolors all remaining blocks, and the round ends with
 * a restart prompt when no block or a single block remains.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csSameManager : MonoBehaviour {
	public static csSameManager g_instance = null;
	
	public GameObject m_SamePreb;
    public Transform m_BtnShuffleTr, m_ReStartTr;
    public TextMesh m_CountText;

	private State m_State;
	private enum State {
		Removing,
		Effect,
		ReStart,
		Stop		
	};

	private float m_BlockX=-5.5f, m_BlockY=-7.5f;
	private int MAX_X = 12;
	private int MAX_Y = 14;
	
	private csSame[,] m_csSame;
	private bool[,] m_isCheck, m_isActive;

	private int m_x, m_y;
	private int m_MatchCount, m_type;
	/// <summary>
	/// Counts blocks launched in the current removal; Update leaves Removing once it reaches
	/// m_MatchCount.
	/// </summary>
	private int m_MovingStopCount;	
	private int m_LastBlockCount;

	void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }		
		m_State = State.Stop;
		m_isCheck = new bool[MAX_X,MAX_Y];
		m_isActive = new bool[MAX_X,MAX_Y];
		m_csSame = new csSame[MAX_X,MAX_Y];
		m_LastBlockCount = MAX_X * MAX_Y;
		m_type = -1;
		m_x = -1;
		m_y = -1;	
    }

    void Start () {
		m_ReStartTr.position = new Vector3(1000f, 1000f, 0f);
		ClearCheck();
		BuildBlocks();
    }

    void Update () {		
		if(m_State == State.Stop) {			
			if(Input.GetButtonDown("Fire1")) {
				Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(BlockClick(pos)) {
					m_type = m_csSame[m_x,m_y].m_type;
					m_MovingStopCount = 0;
					m_MatchCount = 0;
					// ClearCheck must run before the flood fill, because CheckBlockType skips any
					// cell already marked.
					ClearCheck();
					CheckBlockType(m_x,m_y);
					RemoveBlock();
				} else if(Vector2.Distance(m_BtnShuffleTr.position, pos) < 1) {
                    // The counter text doubles as the restart button once shuffles run out;
                    // otherwise its number is parsed as the shuffles left.
                    if(m_CountText.text.Equals("Re\r\nStart")) {
                        SceneManager.LoadScene("06SameGame");
                    } else {
                        int count = int.Parse(m_CountText.text);
                        if(count > 0) {
                            for (int y = 0; y < MAX_Y; y++) {
				                for (int x = 0; x < MAX_X; x++) {
					                if(m_isActive[x,y]) {
						                int rtype = Random.Range(0, csMyColor.g_instance.m_BlockColor.Length);
                                        m_csSame[x,y].SetColor(rtype);    
					                }
				                }
                            }
                            
                            count--;
                            csAudioManager.g_instance.PlayAudio("EFFECT2");
                            if(count > 0) {
                                m_CountText.text = count.ToString();
                            } else {
                                m_CountText.text = "Re\r\nStart";
                                m_CountText.fontSize = 30;
                            }
                        }
                    }                
                }
			}
		} else if(m_State == State.Removing) {
			// RemoveBlock launches exactly m_MatchCount blocks synchronously, so this returns to
			// Stop on the next frame.
			if(m_MovingStopCount >= m_MatchCount) {
				m_State = State.Stop;
		        m_MovingStopCount = 0;
			}
		} else if(m_State == State.ReStart) {			
			if(Input.GetButtonDown("Fire1")) {
				Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(Vector2.Distance(m_ReStartTr.position, pos) < 3 || Vector2.Distance(m_BtnShuffleTr.position, pos) < 1) {                    
                    SceneManager.LoadScene("06SameGame");                    
					return;
				}
			}
		}
    }

	/// <summary>
	/// An empty board plays GoodParticle and a single leftover block plays TTParticle; both show
	/// the restart sign and switch to ReStart.
	/// </summary>
	void CheckFinish() {
		if(m_LastBlockCount <= 0) {      
			csParticleManager.g_instance.GoodParticle();
			m_ReStartTr.position = new Vector3(0f, 0f, 0f);
			m_State = State.ReStart;
		} else if(m_LastBlockCount == 1) {
			csParticleManager.g_instance.TTParticle();
			m_ReStartTr.position = new Vector3(0f, 0f, 0f);
			m_State = State.ReStart;
		}
	}

    void BuildBlocks() {
		for(int y=0; y<MAX_Y; y++) {
			for(int x=0; x<MAX_X; x++) {					
				CreateBlock(x,y);
			}
		}
    }
	void CreateBlock(int x, int y) {
        GameObject ob = Instantiate(m_SamePreb, GetPosition(x,y), Quaternion.identity);
        csSame sm = ob.GetComponent<csSame>();
        int rtype = Random.Range(0, csMyColor.g_instance.m_BlockColor.Length);
		m_csSame[x,y] = sm;
		m_csSame[x,y].SetColor(rtype);
		m_isActive[x,y] = true;
	}

	public Vector2 GetPosition(int x, int y) {
		return new Vector2(m_BlockX+x, m_BlockY+y);
	}
	
	void ClearCheck() {
		for(int y=0; y<MAX_Y; y++) {
			for(int x=0; x<MAX_X; x++) {					
				m_isCheck[x,y] = false;
			}
		}
	}

	/// <summary>
	/// Returns the first active block within half a cell of the tap, scanning rows bottom up; a
	/// miss resets the selection to -1.
	/// </summary>
	bool BlockClick(Vector2 pos) {
		for(int y=0; y<MAX_Y; y++) {
			for(int x=0; x<MAX_X; x++) {					
				if(m_isActive[x,y] && m_csSame[x,y].GetDistance(pos)) {					
					m_x = x;
					m_y = y;
					return true;
				}
			}
		}
		m_type = -1;
		m_x = -1;
		m_y = -1;
		return false;
	}

	/// <summary>
	/// Depth-first flood fill over four neighbors, counting each same-colored active cell once; an
	/// L of three red cells yields m_MatchCount 3.
	/// </summary>
	void CheckBlockType(int x, int y) {
		if(x < 0 || y < 0 || x >= MAX_X || y >= MAX_Y) return;
		if(m_isActive[x,y] && !m_isCheck[x,y] && m_csSame[x,y].m_type == m_type) {			
			m_MatchCount++;
			m_isCheck[x,y] = true;
			CheckBlockType(x-1,y);
			CheckBlockType(x+1,y);
			CheckBlockType(x,y-1);
			CheckBlockType(x,y+1);
		}
	}
		
	void RemoveBlock() {
		// A lone block, count 1, is not removed and only plays the Gravitas sound.
		if(m_MatchCount > 1) {
			m_State = State.Removing;
			for(int x=0; x<MAX_X; x++) {
				for(int y=0; y<MAX_Y; y++) {
					if(m_isCheck[x,y]) {
						csParticleManager.g_instance.PlayParticle(m_csSame[x,y].transform.position);
						m_csSame[x,y].UpBlock();
						m_isActive[x,y] = false;
						m_MovingStopCount++;
						m_LastBlockCount--;
						
					}
				}
			}
			bool bLoop;
			// Repeats until no active block sits directly over an empty cell; a column active only
			// at y = 2 drops to y = 1 in one sweep and to y = 0 in the next.
			do {
				bLoop = false;
				for(int x=0; x<MAX_X; x++) {
					for(int y=1; y<MAX_Y; y++) {
						if(!m_isActive[x,y-1] && m_isActive[x,y]) {
							// Only the reference moves; m_isActive marks which cell owns it, so
							// the stale reference left in the old slot is ignored.
							m_csSame[x,y-1] = m_csSame[x,y];
							m_csSame[x,y-1].SetPosition(x,y-1);							
							m_isActive[x,y] = false;
							m_isActive[x,y-1] = true;
							bLoop = true;
						}
					}
				}
			} while(bLoop);
			
			bool bIsActiveX = false;
			// Scans columns right to left; bIsActiveX turns true at the first non-empty column,
			// and any empty column found to its left triggers a shift of everything to its right.
			for(int x=MAX_X-1; x>=0; x--) {
				bool bIsActiveY = false;
				for(int y=0; y< MAX_Y; y++) {
					if(m_isActive[x,y]) {
						bIsActiveY = true;
						if(!bIsActiveX) {
							bIsActiveX = true;
							break;
						}
					}					
				}
				if(!bIsActiveY && bIsActiveX) {
					// Sweeping x1 upward pulls column x+1 into x, then x+2 into the freshly
					// emptied x+1, and so on, moving the right side over by one column.
					for(int x1=x; x1<MAX_X-1; x1++) {
						for(int y1=0; y1< MAX_Y; y1++) {														
							if(!m_isActive[x1,y1] && m_isActive[x1+1,y1]) {
								m_csSame[x1,y1] = m_csSame[x1+1,y1];
								m_csSame[x1,y1].SetPosition(x1,y1);
								m_isActive[x1,y1] = true;
								m_isActive[x1+1,y1] = false;
							}
						}
					}
				}
			}
			csAudioManager.g_instance.PlayAudio("Select");
			csMyScore.g_instance.UpdateScore(m_MatchCount);
			CheckFinish();
		} else {
			csAudioManager.g_instance.PlayAudio("Gravitas");	
		}
	}	
}
