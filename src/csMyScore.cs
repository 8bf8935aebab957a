/*
 * Keeps the current score and a best score stored in PlayerPrefs under the active scene's name, so
 * each scene has its own record, and shows both on text meshes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csMyScore : MonoBehaviour
{
    public static csMyScore g_instance = null;

    public TextMesh m_TextMeshBestScore;
    public TextMesh m_TextMeshScore;
    private int m_BestScore;
    private int m_Score;
    private string m_BestScoreKey;

    private void Awake()
    {
        if (g_instance == null)
        {
            g_instance = this;
        }

        m_BestScoreKey = SceneManager.GetActiveScene().name;

        m_Score = 0;
        m_BestScore = PlayerPrefs.GetInt(m_BestScoreKey, 0);
        m_TextMeshScore.text = "0";
        m_TextMeshBestScore.text = m_BestScore.ToString();
    }

    /// <summary>
    /// Adds score as a delta and saves the best only when it is beaten. Example: with best 10, a
    /// score of 8 plus 5 gives 13, which is stored.
    /// </summary>
    public void UpdateScore(int score)
    {
        m_Score += score;

        m_TextMeshScore.text = m_Score.ToString();

        if (m_BestScore < m_Score)
        {
            m_BestScore = m_Score;
            m_TextMeshBestScore.text = m_BestScore.ToString();
            PlayerPrefs.SetInt(m_BestScoreKey, m_BestScore);
        }
    }
}
