/*
 * Shared holder for target transforms indexed by block color type; csSame flies removed blocks
 * toward them.
 */
using UnityEngine;

public class csHeartPosition : MonoBehaviour {	
	public static csHeartPosition g_instance = null;
    public Transform[] m_ColorTr; 					
	
	void Awake () {
        if(g_instance == null) {
            g_instance = this;
        }
    }        
}
