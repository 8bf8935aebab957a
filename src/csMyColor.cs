/*
 * Shared block palette; GetBlockColor indexes it directly, so type must lie from 0 to Length - 1.
 */
using UnityEngine;

public class csMyColor : MonoBehaviour {
	public static csMyColor g_instance = null;
    public Color[] m_BlockColor;		
	
	void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }
    }        
    
	public Color GetBlockColor(int type) {
		return m_BlockColor[type];			
    }
}
