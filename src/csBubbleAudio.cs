/*
 * Unity component whose Start and Update callbacks run no code.
 */
using UnityEngine;

public class csBubbleAudio : MonoBehaviour
{

	// 시작
	void Start()
	{
	
	}
	
	// 프레임
	void Update()
	{
	
	}
}
