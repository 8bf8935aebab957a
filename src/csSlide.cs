/*
 * One numbered tile of a square grid whose side, mode, runs from 3 to 9. SetBlockInit numbers and
 * places it, and the tile numbered mode times mode is drawn blank and white. Color comes from a
 * random csMyColor index unless the saved m_BtnColorText setting or SetWhite selects white.
 * GetDistance tests whether a point lies within half a tile of the centre.
 */
using UnityEngine;

public class csSlide : MonoBehaviour {
    TextMesh m_TextMesh;
    SpriteRenderer m_SpriteRenderer;
    public int m_Num, m_ColorType;
    int m_LastNum;
    float m_Radius;
    bool m_bWhite;
    void Awake() {
        m_TextMesh = GetComponentInChildren<TextMesh>();
        m_SpriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }
    void Start() {
        if (PlayerPrefs.GetString("m_BtnColorText", "Color").Equals("Color")) {
            m_bWhite = false;
        }
        else {
            m_bWhite = true;
        }
        m_ColorType = Random.Range(0, csMyColor.g_instance.m_BlockColor.Length);
        SetColor(m_ColorType);
    }
    public void SetBlockInit(int x, int y, int mode) {
        // Example with mode 4: size 3 and start -4.5, so tile x 1, y 2 gets number 10 and sits at
        // (-1.5, -1.5); the last number is 16.
        float size = 12.0f / mode;
        float startPos = 0;
        if (mode == 3) { startPos = -4; }
        else if (mode == 4) { startPos = -4.5f; }
        else if (mode == 5) { startPos = -4.8f; }
        else if (mode == 6) { startPos = -5f; }
        else if (mode == 7) { startPos = -5.13f; size = 1.71f; }
        else if (mode == 8) { startPos = -5.25f; }
        else if (mode == 9) { startPos = -5.32f; size = 1.33f; }
        float endPos = -startPos;
        m_LastNum = mode * mode;
        m_Num = x + y * mode + 1;
        m_Radius = size / 2.0f;
        SetNum(m_Num);
        SetSize(mode);
        transform.position = new Vector3(startPos + (size * x), endPos - (size * y), 0);
    }
    void SetSize(int mode) {
        float size = 12.0f / mode;
        transform.localScale = new Vector3(size, size, 1);
        m_TextMesh.transform.localScale = new Vector3(0.2f, 0.2f, 1);
    }
    public void SetNum(int num) {
        m_Num = num;
        if (m_Num == m_LastNum) {
            m_TextMesh.text = string.Empty;
        }
        else {
            m_TextMesh.text = m_Num.ToString();
        }
    }
    public void SetColor(int type) {
        m_ColorType = type;
        if (m_bWhite || m_Num == m_LastNum) {
            m_SpriteRenderer.color = Color.white;
        }
        else {
            m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor(m_ColorType);
        }
    }
    /// <summary>
    /// Passing true hides every number, as csSlideCount does while its panel shows.
    /// </summary>
    public void SetCountMode(bool bSpace) {
        if (bSpace || m_Num == m_LastNum) {
            m_TextMesh.text = string.Empty;
        }
        else {
            m_TextMesh.text = m_Num.ToString();
        }
    }
    public void SetWhite(string white) {
        if (white.Equals("White")) {
            m_bWhite = true;
        }
        else {
            m_bWhite = false;
        }
        SetColor(m_ColorType);
    }
    public bool GetDistance(Vector2 pos) {
        if (Vector2.Distance(transform.position, pos) < m_Radius) {
            return true;
        }
        else {
            return false;
        }
    }
}
