using UnityEngine;

public class csWatchText : MonoBehaviour
{
    private TextMesh m_TextMesh;

    // Use this for initialization
    void Start()
    {
        m_TextMesh = GetComponent<TextMesh>();
        //현재시간을 1초마다 계속 갱신
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    void UpdateTime()
    {
        // tt gives the AM/PM designator of the current culture, with a 12-hour clock.
        m_TextMesh.text = System.DateTime.Now.ToString("tt hh:mm:ss");
    }
}
