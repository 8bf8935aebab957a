using UnityEngine;

/// <summary>
/// Draws the two-segment aiming guide while held and fires the ball on release.
/// </summary>
public class csBubbleBar : MonoBehaviour
{
	public	static	csBubbleBar		g_instance = null;

	// 조준선 2개
	public	GameObject[]			m_bar;

	// 다음 스테이지 버튼 위치
	public	Transform				m_BtnNextTr;

	// 쏠 수 있는지
	public	bool					m_IsReadyBall;
	
	// 버블이 위치할 좌표
	private	Vector2					m_BallPos;

	// 그리는 반사 벡터 2개
	private	Vector2					m_dirPos1;
	private	Vector2					m_dirPos2;

	
	// 시작
	void Start()
	{
		BarActive( false );

		m_dirPos1 = Vector2.zero;
		m_dirPos2 = Vector2.zero;
	}

	// 초기화
	void Awake()
	{
		if ( g_instance == null )
		{
			g_instance = this;
		}

		// 쏠 수 있다로 초기화
		m_IsReadyBall = true;

		// 버블 좌표 초기화
		m_BallPos = new Vector3( 0, -7, 0 );
	}


	// 클릭시 반응
	public void ClickBar()
	{
		if ( m_IsReadyBall )
		{
			if ( Input.GetButtonDown("Fire1"))
			{
  				// 마우스 좌표, 카메라에 대한 좌표
				Vector2 scr = Camera.main.ScreenToWorldPoint( Input.mousePosition );

				// A press within 1 unit of the next button skips to a new stage.
				if( Vector2.Distance( m_BtnNextTr.position, scr ) < 1.0f )
				{
					csBubbleStageBuild.g_instance.NextStage(0);
					csAudioManager.g_instance.PlayAudio("EFFECT2");
				}
			}
			else if ( Input.GetButton("Fire1") )
			{
				// 마우스 좌표, 카메라에 대한 좌표
				Vector2 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

				// 위치 체크해서 y축이 기준을 넘어서면 그리기 종료
				if ( pos.y > 6 || pos.y < -7 )
				{
					BarActive( false );
					m_dirPos1 = Vector2.zero;
					m_dirPos2 = Vector2.zero;
				}
				else
				{
					// 마우스-볼위치 = 도착지 벡터
					m_dirPos1 = pos - m_BallPos;

					// Keeps the shot at least slightly upward so the guide and ball never aim down
					// or flat.
					if ( m_dirPos1.y < 0.5f )
						m_dirPos1.y = 0.5f;

					// 단위 벡터로 바꾸기
					m_dirPos1.Normalize();

					// 처음에 한번만 쏘면 됨
					RaycastHit2D hitout;
					int ret = GetRaycastHit2D( m_BallPos, m_dirPos1, out hitout, -1 );

					// 반사 체크
					if ( ret != -1 )
					{
						// 1 벽걸치는 부분까지 
						// 자식객체 활성화
						BarActive( true );

						// 충돌 체크된 위치와 그리넌 벡터를 이용해 왼쪽 또는 오른쪽 벽에 그려주기
						BarCreate( m_BallPos, hitout.point, hitout.distance, 0 );

						// 위로 올라갈때 방향벡터
						if ( ret < 10 )
						{
							// After a side wall the guide mirrors x; a top-wall hit (11) draws no
							// second segment.
							m_dirPos2.Set( -m_dirPos1.x , m_dirPos1.y );
						}
						// 위의 벽으로 생성된 반사 벡터가 위에 다으면 확적 막기
						else
						{
							m_dirPos2 = Vector2.zero;
							m_bar[1].SetActive( false );
						}

						if ( m_dirPos2 != Vector2.zero )
						{
							// 시작위치가 도착위치가 된다
							// 반사 판정이일어나면 무조건 이동해야되기 때문에 무한대(길이 상관없음)으로 주면됨
							m_dirPos2.Normalize();
							RaycastHit2D hitout2;
							ret = GetRaycastHit2D( hitout.point, m_dirPos2, out hitout2, ret );

							if ( ret != -1 )
							{
								// 2 실제 움직일 위치
								BarCreate( hitout.point, hitout2.point, hitout2.distance, 1 );
							}
						}
					}
				}


			}
			else if ( Input.GetButtonUp("Fire1") )
			{
				// 자식객체 모두 비활성화
				BarActive( false );

				// Release with no valid aim since the last shot (pointer outside y -7..6, or no held frame)
				// does not shoot.
				if ( m_dirPos1 == Vector2.zero )
					return;

				if( csBubbleManager.g_instance.m_LeftBubbleCnt > 0 )
				{
					if( m_dirPos1 != Vector2.zero )
					{
						csBubbleManager.g_instance.m_csBubbleBall.ShootBall( m_dirPos1 );
						m_dirPos1 = Vector2.zero;
						
						// 조준선 숨기기
						m_IsReadyBall = false;
					}
				}
			}
		}
	 }
	// ---------------------


	// 충돌 하면 숫자 리턴, 충돌 안하면 -1 리턴
	// 좌우 벽 1, 위 벽 11
	int GetRaycastHit2D( Vector2 origin, Vector2 dir, out RaycastHit2D hitout, int FirstRet )
	{
		// 충돌된 배열
		RaycastHit2D[] hit = Physics2D.RaycastAll( origin, dir, float.PositiveInfinity );

		// 반환값
		int ret = -1;

		// 충돌된 배열의 인덱스
		int j = 0;

		// 충돌 체크된 곳이 리턴값으로 설정된다.
		for ( int i = 0 ; i < hit.Length ; i++ )
		{
			if ( hit[i].collider.tag.Equals("RLWall") )
			{
				j = i;
				ret = 1;
			}
			else if ( hit[i].collider.tag.Equals("TopWall") )
			{
				j = i;
				ret = 11;
			}
		}

		hitout = hit[j];

		return ret;
	}


	// 충돌 위치와 충돌 하지 않으려는 반사 좌표를 이용하여 반사각을 만듦
	void BarCreate( Vector2 start, Vector2 end, float distance, int barNum )
	{
		// The bar sprite is centred between the endpoints, stretched to the hit distance and
		// rotated to the segment angle.
		m_bar[barNum].transform.position = ( start + end ) / 2;

		// 충돌 거리
		m_bar[barNum].transform.localScale = new Vector3( distance, 0.8f, 1 );

		// 각도
		float angle = Mathf.Atan2( ( end.y - start.y ) , ( end.x - start.x ) ) * Mathf.Rad2Deg;
 
		// 각도대로 돌리기
		m_bar[barNum].transform.eulerAngles = new Vector3( 0, 0, angle );
	}

	// 반사 각 표시
	void BarActive( bool active )
	{
		for ( int i = 0 ; i < 2 ; i++ )
		{
			m_bar[i].SetActive( active );
		}
	}
}
