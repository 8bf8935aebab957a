/*
 * Runs an n by n sliding-number puzzle whose size n comes from PlayerPrefs, default 3. Tiles never
 * move on screen; a move swaps the number and color of the tapped tile with its blank neighbor,
 * and the tile numbered n × n is the blank. Start shuffles and starts the timer, a size button
 * hands the next tap to csSlideCount, and a color button switches every tile between colored and
 * white. Reaching the order 1 to n × n stops the timer and records best scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csSlideManager : MonoBehaviour
{
    public static csSlideManager g_instance = null;

    public GameObject m_SlidePreb;
    public Transform m_BtnStartTr, m_BtnCountTr, m_BtnColorTr;
    public TextMesh m_BtnStartText, m_BtnCountText, m_BtnColorText;

    /// <summary>
    /// Storage is fixed at 9 by 9, so the stored size must not exceed 9.
    /// </summary>
    private csSlide[,] m_csSlide;
    private int m_SlideCount;
    private int m_BlankNum;
    /// <summary>
    /// (m_x1, m_y1) is the tapped tile and (m_x2, m_y2) the blank beside it, both filled by
    /// SlideClick and consumed by ChangeSlide.
    /// </summary>
    private int m_x1, m_y1, m_x2, m_y2;

    private bool m_bStart;
    /// <summary>
    /// True while the size chooser is open; the very next tap goes to it, whatever it hits.
    /// </summary>
    private bool m_bCount;

    void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }
        m_csSlide = new csSlide[9,9];
    }

    void Start () {
        m_bCount = false;
        m_bStart = false;
        m_SlideCount = PlayerPrefs.GetInt("m_SlideCount", 3);        
        m_BtnColorText.text = PlayerPrefs.GetString("m_BtnColorText", "Color");
        m_BtnCountText.text = m_SlideCount.ToString();
        // Size 3 makes tile 9 the blank.
        m_BlankNum = m_SlideCount * m_SlideCount;
        BuildSlide();
    }
    
    void Update () {        
        if(Input.GetButtonDown("Fire1")) {
            Vector2 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
            if(!m_bCount) {
                if(Vector2.Distance(m_BtnStartTr.position, touch) < 1) {
                    m_BtnStartText.text = "Again";
                    m_bStart = true;                                    
                    ShuffleSlide();
                    csSlideScore.g_instance.StartTime();
                    csAudioManager.g_instance.PlayAudio("EFFECT2");
                } else if(Vector2.Distance(m_BtnCountTr.position, touch) < 1) {
                    m_bCount = true;
                    csSlideCount.g_instance.ShowSlideMode(true);
                    csAudioManager.g_instance.PlayAudio("EFFECT2");
                } else if(Vector2.Distance(m_BtnColorTr.position, touch) < 1) {
                    if(m_BtnColorText.text.Equals("Color")) {
                        m_BtnColorText.text = "White";
                    } else {
                        m_BtnColorText.text = "Color";
                    }
                    csSlide[] slide = GameObject.FindObjectsOfType<csSlide>();
                    for(int i=0; i<slide.Length; i++) {
                        slide[i].SetWhite(m_BtnColorText.text);
                    }
                    PlayerPrefs.SetString("m_BtnColorText", m_BtnColorText.text);
                    csAudioManager.g_instance.PlayAudio("EFFECT2");
                } else if(m_bStart && SlideClick(touch)) {
                    csSlideScore.g_instance.MoveUp();
                    ChangeSlide();
                    csAudioManager.g_instance.PlayAudio("Gravitas");
                    CheckFinish();
                }
            } else {
                m_bCount = false;
                // Reloading rebuilds the board at whatever size is then stored; a tap that
                // ClickMode rejects just closes the chooser.
                if(csSlideCount.g_instance.ClickMode(touch)) {
                    SceneManager.LoadScene("05SlidePuzzle");    
                }
                csSlideCount.g_instance.ShowSlideMode(false);
            }
        } 
    }

    void CreateSlide(int x, int y) {
        GameObject ob = Instantiate(m_SlidePreb);
        csSlide cs = ob.GetComponent<csSlide>();
        cs.SetBlockInit(x,y,m_SlideCount);
        m_csSlide[x,y] = cs;
    }
    
    void BuildSlide() {
        for(int y=0; y<m_SlideCount; y++) {
			for(int x=0; x<m_SlideCount; x++) {					
				CreateSlide(x,y);
			}
        }
    }

    /// <summary>
    /// Only number and color trade places, which is what CheckFinish and GetBlankBoard read.
    /// </summary>
    void ChangeSlide() {
        int temp1 = m_csSlide[m_x1, m_y1].m_Num;
        int temp2 = m_csSlide[m_x2, m_y2].m_Num;

        int tempColor1 = m_csSlide[m_x1, m_y1].m_ColorType;
        int tempColor2 = m_csSlide[m_x2, m_y2].m_ColorType;

        m_csSlide[m_x1, m_y1].SetNum(temp2);
        m_csSlide[m_x2, m_y2].SetNum(temp1);

        m_csSlide[m_x1, m_y1].SetColor(tempColor2);
        m_csSlide[m_x2, m_y2].SetColor(tempColor1);
    }
    
    /// <summary>
    /// Reading x fastest then y, the numbers must run 1, 2, up to n × n; the first mismatch clears
    /// bFinish.
    /// </summary>
    void CheckFinish() {
        int checkNum=1;
        bool bFinish=true;
        for(int y=0; y<m_SlideCount; y++) {
			for(int x=0; x<m_SlideCount; x++) {					
				if(checkNum == m_csSlide[x,y].m_Num) {
                    checkNum++;
                } else {
                    bFinish = false;
                    break;
                }
			}
        }
        if(bFinish) {
            m_bStart = false;
            m_BtnStartText.text = "Start";
            csParticleManager.g_instance.GoodParticle();
            csSlideScore.g_instance.StopTime();
            csSlideScore.g_instance.UpdateBestScore();
        }
    }

    /// <summary>
    /// Finds the tapped tile, then accepts the move only if one of its four neighbors is the blank,
    /// which GetBlankBoard records in m_x2, m_y2.
    /// </summary>
    bool SlideClick(Vector2 pos) {
        bool findX1Y1 = false;
        for(int y=0; y<m_SlideCount; y++) {
			for(int x=0; x<m_SlideCount; x++) {					
				if(m_csSlide[x,y].GetDistance(pos)) {
					m_x1 = x;
					m_y1 = y;
                    findX1Y1 = true;
					break;
				}
			}
            if(findX1Y1) break;
        }
        
        if(GetBlankBoard(m_x1-1,m_y1)) return true;
        if(GetBlankBoard(m_x1+1,m_y1)) return true;
        if(GetBlankBoard(m_x1,m_y1-1)) return true;
        if(GetBlankBoard(m_x1,m_y1+1)) return true;
        
        return false;
    }

    /// <summary>
    /// Makes 1000 random legal moves, so the board stays reachable from its current order; error
    /// caps the total picks, legal or not, at about one million.
    /// </summary>
    void ShuffleSlide() {
        int i=0, error=0;
        while(i < 1000) {
            int cx = Random.Range(0, m_SlideCount);
            int cy = Random.Range(0, m_SlideCount);
            // Reuses the tap logic with the picked tile's own position; picks whose tile has no
            // blank neighbor, including the blank itself, are rejected.
            bool bClick = SlideClick(m_csSlide[cx, cy].transform.position);
            if(bClick) {
                ChangeSlide();
                i++;
            }
            error++;
            if(error > 1000000) break;
        }
    }

    /// <summary>
    /// Bounds come first, so edge tiles simply have fewer candidate neighbors.
    /// </summary>
    bool GetBlankBoard(int x, int y) {
            if(x < 0 || m_SlideCount <= x) return false;
            if(y < 0 || m_SlideCount <= y) return false;

            if(m_csSlide[x,y].m_Num == m_BlankNum) {
                m_x2 = x;
                m_y2 = y;
                return true;
            }
            return false;
    }

}
