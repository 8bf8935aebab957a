/*
 * Represents one square of a square minefield. It places and scales itself from its grid
 * coordinates and the board size, reports whether a world point falls inside it, and shows its
 * mine, number or flag sprite. m_Num holds 9 for a mine and otherwise the count of neighbouring
 * mines, and its owner sets it before any flip. Once a block is flipped it can no longer be
 * flagged, and a flagged block cannot be flipped.
 */
using UnityEngine;

public class csMine : MonoBehaviour
{
    public Sprite m_WhiteSprite;
    public Sprite m_FlagSprite;
    public Sprite m_MineSprite;
    private SpriteRenderer m_SpriteRenderer;
    private TextMesh m_TextMesh;
    public int m_Num = 0;

    private float m_Size = 0f;
    private float m_Radius = 0f;
    private float m_StartX = 0f;
    private float m_StartY = 0f;

    private bool m_IsFlag = false;
    private bool m_IsFlip = false;

    private void Awake()
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_TextMesh = GetComponentInChildren<TextMesh>();
        m_IsFlag = false;
        m_IsFlip = false;
    }

    /// <summary>
    /// Side length is 12 divided by the board width, except in modes 7 and 9, which use fixed
    /// sizes. Y starts at the negated start X, so the grid is centred. Example for mode 4: size 3
    /// and start (-4.5, 4.5), so block (1, 2) sits at (-1.5, -1.5) with a pick radius of 1.5.
    /// </summary>
    public void SetBlockInit(int x, int y, int mode)
    {
        m_Size = 12f / mode;
        if (mode == 3)
        {
            m_StartX = -4f;
        }
        else if (mode == 4)
        {
            m_StartX = -4.5f;
        }
        else if (mode == 5)
        {
            m_StartX = -4.8f;
        }
        else if (mode == 6)
        {
            m_StartX = -5f;
        }
        else if (mode == 7)
        {
            m_StartX = -5.13f;
            m_Size = 1.71f;
        }
        else if (mode == 8)
        {
            m_StartX = -5.25f;
        }
        else if (mode == 9)
        {
            m_StartX = -5.32f;
            m_Size = 1.33f;
        }

        m_StartY = -m_StartX;
        m_Radius = m_Size / 2;

        // The scale is multiplied rather than set, so a second call would compound the size.
        transform.localScale = transform.localScale * m_Size;
        transform.position = new Vector3(m_StartX + m_Size * x, m_StartY - m_Size * y, 0f);
    }

    public bool GetDistance(Vector2 pos)
    {
        if (Vector2.Distance(transform.position, pos) < m_Radius)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true only when the revealed block is a mine; a flagged block stays hidden and
    /// returns false.
    /// </summary>
    public bool FlipMine()
    {
        bool ret = false;
        if (m_IsFlag)
        {
            return ret;
        }

        if (m_Num == 9)
        {
            m_SpriteRenderer.sprite = m_MineSprite;
            ret = true;
        }
        else
        {
            // Counts above 3 keep the text mesh's existing colour, and a zero count still shows
            // "0".
            if (m_Num == 1)
            {
                m_TextMesh.color = Color.blue;
            }
            else if (m_Num == 2)
            {
                m_TextMesh.color = Color.green;
            }
            else if (m_Num == 3)
            {
                m_TextMesh.color = Color.red;
            }

            m_TextMesh.text = m_Num.ToString();
            m_SpriteRenderer.sprite = m_WhiteSprite;
        }

        m_IsFlip = true;
        return ret;
    }

    public void SetFlagSprite()
    {
        // A revealed block ignores flag toggles.
        if (m_IsFlip)
        {
            return;
        }
        m_IsFlag = !m_IsFlag;

        if (m_IsFlag)
        {
            m_SpriteRenderer.sprite = m_FlagSprite;
        }
        else
        {
            m_SpriteRenderer.sprite = m_WhiteSprite;
        }
    }

    public void DeleteBlock()
    {
        DestroyObject(this.gameObject);
    }
}
