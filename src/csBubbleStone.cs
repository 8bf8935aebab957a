using UnityEngine;

/// <summary>
/// A bubble in the grid; when removed it flies toward its colour's target and reports once
/// off-screen.
/// </summary>
public class csBubbleStone : MonoBehaviour
{
	// 컴포넌트
	private SpriteRenderer m_SpriteRenderer;
	private Rigidbody2D		m_Rigidbody2D;

	// 색상 타입
	private	int				m_type;

	// 움직임 채크
	public	bool			m_IsUp;

	// 초기화
	void Awake()
	{
		// 컴포넌트
		m_Rigidbody2D = GetComponent<Rigidbody2D>();

		// 스프라이트 렌더러
		m_SpriteRenderer = GetComponent<SpriteRenderer>();

		// 초기화
		m_IsUp = false;
	}

	// 색상
	public void SetColor( int type )
	{
		m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor( type );
		m_type = type;
	}

	// 하얀색으로 변경
	public void SetWhite( Sprite sprite )
	{
		m_SpriteRenderer.sprite = sprite;
	}

	// 위로 올리기
	public void UpBlock()
	{
		// 버블 개수 체크를 위해서
		m_IsUp = true;

		// 소팅
		m_SpriteRenderer.sortingOrder = 10;

		// Target is looked up by colour, so m_type must be a valid index into m_ColorTr.
		Vector3 dir = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;
		m_Rigidbody2D.velocity = dir.normalized * 15;

		// 회전
		m_Rigidbody2D.angularVelocity = 720;

		// 파티클
		csParticleManager.g_instance.PlayParticle( transform.position );

		Invoke( "MovingUp", 0.1f );
	}

	// 파괴
	public void DestroyBlock()
	{
		Destroy( gameObject );
	}

	// 블럭이 위로 올라갔는지
	void MovingUp()
	{
		// 화면 바깥의 위치면 파괴
		if ( transform.position.y > 6.0f )
		{
			// 움직임 채크
			m_IsUp = false;

			// 움직이던 블럭 늘림
			csBubbleManager.g_instance.m_MovingStopCount++;

			// 파괴
			Destroy( gameObject );
		}
		else
		{
			// Re-aims every 0.1 s until above y 6, where it counts as stopped and is destroyed.
			Vector3 dir = csHeartPosition.g_instance.m_ColorTr[m_type].position - transform.position;
			m_Rigidbody2D.velocity =  dir.normalized * 15;
			Invoke( "MovingUp", 0.1f );
		}
	}
}
