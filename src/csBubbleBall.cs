using UnityEngine;

/// <summary>
/// The launched ball; on touching a bubble or the top wall it stops, becomes a grid bubble and asks
/// for the next ball.
/// </summary>
public class csBubbleBall : MonoBehaviour
{
	// 컴포넌트
	private SpriteRenderer m_SpriteRenderer;
	private Rigidbody2D			m_Rigidbody2D;

	// 레이저를 쐇을때 저장할 방향 벡터
	private	Vector2				m_ReadyDir;

	// 공이 움직이는지? - 한번 슛팅 했을때 다시 슛팅 못하게..
	private bool				m_isBallMoving;

	// 공의 색상 타입
	private	int					m_ColorType;

	// 공의 스피드
	private	float				m_ballSpeed = 15.0f;

	// 초기화 - 컴포넌트
	void Awake()
	{
		m_Rigidbody2D = GetComponent<Rigidbody2D>();

		// 스프라이트 렌더러
		m_SpriteRenderer = GetComponent<SpriteRenderer>();

		// 초기 방향 (오른쪽)
		m_ReadyDir = new Vector2( 1, 0 ).normalized * m_ballSpeed;
	}

	// 볼의 색상
	public void SetColor( int type )
	{
		m_ColorType = type;
		m_SpriteRenderer.color = csMyColor.g_instance.GetBlockColor( type );
	}

	// 슈팅
	public void ShootBall( Vector2 dir )
	{
		// 속력 * 방향 벡터
		m_Rigidbody2D.velocity = dir * m_ballSpeed;

		m_isBallMoving = true;
	}

	// 뭔가에 부딪혔을때 호출됨
	void OnTriggerEnter2D( Collider2D other )
	{
		// Guards against a second trigger in the same flight creating two bubbles.
		if ( m_isBallMoving == true )
		{
			// 다른 물체의 태그가 벽효 블록이면
			string tag = other.gameObject.tag;
			if( tag.Contains("Bubble") || tag.Contains("TopWall") )
			{
				// 속력 0
				m_Rigidbody2D.velocity = Vector2.zero;

				// 볼이 멈춤 상태 저장
				m_isBallMoving = false;

				// 버블 매니저에게 알림
				csBubbleManager.g_instance.ChangeBallToBubble( gameObject.transform.position, m_ColorType );

				// 볼 만들어주기
				csBubbleManager.g_instance.CreateBall();

				// 파괴
				Destroy( gameObject );
			}
		}
	}

	// 준비상태
	public void ReadyBall()
	{
		// The ball rolls right from its spawn point and is polled every 0.1 s until x passes -0.5,
		// then snaps to the launch position and allows aiming again.
		m_Rigidbody2D.velocity = m_ReadyDir;
		Invoke( "OnYourMark", 0.1f );
	}

	// 준비체크
	private void OnYourMark()
	{
		// 오른쪽 벽에 부딪혔는지 체크
		if ( transform.position.x > -0.5f )
		{
			// 멈추게 하고
			m_Rigidbody2D.velocity = Vector2.zero;

			// 중앙으로 가기
			transform.position = csBubbleManager.g_instance.m_BubbleBallPos;

			// 다시 쏠수 있다고 알려주기
			csBubbleBar.g_instance.m_IsReadyBall = true;
		}
		else
		{
			Invoke( "OnYourMark", 0.1f );
		}
	}
}
