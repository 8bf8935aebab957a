/*
 * Shows or hides the grid-size panel by moving it on or off screen, hides tile numbers while it
 * shows, and saves a clicked size of 3 to 9 under m_SlideCount.
 */
using UnityEngine;

public class csSlideCount : MonoBehaviour {
    public static csSlideCount g_instance = null;
    public Transform[] m_BtnModeTr;
    public SpriteRenderer[] m_ModeColor;
    void Awake() {
        if (g_instance == null) { g_instance = this; }
    }
    void Start() {
        ShowSlideMode(false);
    }
    public void ShowSlideMode(bool bShow) {
        if (bShow) {
            transform.position = new Vector3(-1.5f, -1, 0);
            ColorUpdate();
        }
        else {
            transform.position = new Vector3(10, -1, 0);
        }
        csSlide[] slides = FindObjectsOfType<csSlide>();
        for (int i = 0; i < slides.Length; i++) {
            slides[i].SetCountMode(bShow);
        }
    }
    void ColorUpdate() {
        // The saved size maps to a button index: size 5 highlights button 2 in green.
        int num = PlayerPrefs.GetInt("m_SlideCount", 3) - 3;
        for (int i = 0; i < 7; i++) {
            if (i == num) {
                m_ModeColor[i].color = Color.green;
            }
            else {
                m_ModeColor[i].color = Color.white;
            }
        }
    }
    public bool ClickMode(Vector2 pos) {
        for (int i = 0; i < 7; i++) {
            // The first button within 1 unit of the point wins, and its index plus 3 is stored.
            if (Vector2.Distance(m_BtnModeTr[i].position, pos) < 1) {
                PlayerPrefs.SetInt("m_SlideCount", i + 3);
                return true;
            }
        }
        return false;
    }
}
