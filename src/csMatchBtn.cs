/*
 * Holds the charge counter for the match board's effect button. UpdateCount adds matched pieces,
 * caps the total at 9999, and turns the button yellow once the charge reaches the threshold.
 * EffectClick fires only for a click within one unit of the button, with enough charge and no
 * effect running. csMatchManager clears m_bEffectUsing when a removal round ends without a match.
 */
using UnityEngine;

public class csMatchBtn : MonoBehaviour
{
    public TextMesh m_CountText;
    public TextMesh m_MaxText;
    public Transform m_BtnEffectTr;
    public SpriteRenderer m_BtnColorSr;
    public bool m_bEffectUsing;

    int m_cnt;
    int m_max;

    /// <summary>
    /// The first instance to wake becomes g_instance.
    /// </summary>
    public static csMatchBtn g_instance = null;

    private void Awake()
    {
        if (g_instance == null)
        {
            g_instance = this;
        }

        m_bEffectUsing = false;
        m_max = 100;
        m_cnt = 0;
        m_MaxText.text = m_max.ToString();
    }

    public void UpdateCount(int count)
    {
        m_cnt = m_cnt + count;
        if (9999 < m_cnt)
        {
            m_cnt = 9999;
        }

        if (m_max <= m_cnt)
        {
            m_BtnColorSr.color = Color.yellow;
        }

        m_CountText.text = m_cnt.ToString();
    }

    public bool EffectClick(Vector2 pos)
    {
        if (Vector2.Distance(m_BtnEffectTr.position, pos) < 1f)
        {
            // A hit on the button while it is uncharged or while an effect is in use returns
            // false, so the manager treats the click as a piece selection.
            if (m_bEffectUsing == false && m_max <= m_cnt)
            {
                UseEffect();
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    void UseEffect()
    {
        // For example, a count of 130 against a threshold of 100 leaves 30, and the next threshold
        // becomes 150.
        m_cnt = m_cnt - m_max;
        m_CountText.text = m_cnt.ToString();

        m_BtnColorSr.color = Color.white;

        m_max = m_max + 50;
        if (9000 < m_max)
        {
            m_max = 9000;
        }
        m_MaxText.text = m_max.ToString();

        m_bEffectUsing = true;
    }
}
