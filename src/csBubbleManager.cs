using UnityEngine;
using System;

/// <summary>
/// Hex-style bubble grid of 12 x 14: odd rows are shifted half a cell right and hold one fewer
/// bubble.
/// </summary>
public class csBubbleManager : MonoBehaviour
{
	public	static	csBubbleManager	g_instance = null;
	public	Sprite					m_SpriteHeartWhite;
	public	SpriteRenderer			m_NextBallColor;
	
	// 상태
	private enum State
	{
		/// <summary>
		/// White is a one-frame state that whitens all bubbles and starts a failed-stage restart.
		/// </summary>
		Removing, Stop, White, GameOver,
	};

	private State			m_State;			// 상태

	// 프리팹
	public	GameObject		m_BubbleStonePreb;
	public	GameObject		m_BubbleBallPreb;
	public	Vector2			m_BubbleBallPos;
	public	csBubbleBall	m_csBubbleBall;

	// 게임 오버 체크
	public	int				m_LeftBubbleCnt;

	// 다음에 나올 버블 색상
	public	int				m_NextBubbleBallColorType;

	// 떨어지는 블럭 카운트
	public	int				m_MovingStopCount;

	// 버블의 사이즈
	private int 			MAX_X = 12;
	private	int				MAX_Y = 14;

	private	bool[,]			m_isCheck;
	private	bool[,]			m_isActive;
	private	int[,]			m_ColorType;			// 동일 색상이 몇개인지 확인하기위해 저장
	private	int[]			m_ColorTypeCnt;

	private	csBubbleStone[,]m_csBubbleStone;
	
	private	Vector2			m_ReadyBubbleBallPos;
	private	int 			MAX_COLOR_COUNT;
	private	int				m_SelectedCount;
	private	int				m_NowColorType;
	private	int				m_MatchCount;

	// 버블 배치 좌표 x
	private	float			m_bubbleX;

	// 버블 배치 좌표 Y
	private	float			m_bubbleY;

	private bool			m_bubbleFalling;

	void Awake()
	{
		if ( g_instance == null )
		{
			g_instance = this;
		}

		// 볼 위치
		m_BubbleBallPos = new Vector2( 0.0f, -7.5f);

		// 초기 볼 위치
		m_ReadyBubbleBallPos = new Vector2( -4.5f, -7.5f);

		// 배열의 사이즈
		m_isCheck = new bool[MAX_X,MAX_Y];
		m_isActive = new bool[MAX_X,MAX_Y];
		m_ColorType = new int[MAX_X,MAX_Y];

		m_csBubbleStone = new csBubbleStone[MAX_X,MAX_Y];

		// 버블 배치 좌표
		m_bubbleY = 5.5f;
		m_bubbleX = -5.5f;
	}

	// 값 초기화
	public void ClearValue()
	{
		m_State = State.Stop;
		// 버블 체크
		m_LeftBubbleCnt = 0;
		// 떨어지는 블럭 초기화
		m_MovingStopCount = 0;

	// 체크
		for ( int i = 0 ; i < MAX_Y ; i++ )
		{
			for ( int j = 0 ; j < MAX_X ; j++ )
			{
				m_isActive[ j, i ] = false;
				m_ColorType[ j, i ] = -1;
			}
		}

		// The last column of odd rows does not exist, so it is marked occupied to keep
		// ChangeBallToBubble from snapping a ball there.
		for ( int i = 1 ; i < MAX_Y ; i += 2 )
		{
			m_isActive[ MAX_X-1, i ] = true;
		}

		for ( int i = 0 ; i < MAX_COLOR_COUNT ; i++ )
			m_ColorTypeCnt[i] = 0;
	}

	// 시작
	void Start()
	{
		MAX_COLOR_COUNT = csMyColor.g_instance.m_BlockColor.Length;
		m_ColorTypeCnt = new int[MAX_COLOR_COUNT];

		ClearValue();

		// 볼 만들기
		CreateBall();

		// 버블 건물 만들기
		BuildBubble();
	}

	void Update()
	{
		// 쏴서 지울수 있으면 상태값 변경
		if ( m_State == State.Stop )
		{
			// Aiming input is only read while no bubbles are flying away.
			csBubbleBar.g_instance.ClickBar();
		}
		// 떨어지는 동안.. 딴거 못누르게
		else if ( m_State == State.Removing )
		{
			// 멈춤 체크
			if ( m_MovingStopCount >= m_MatchCount )
			{
				// 초기화
				m_MovingStopCount = 0;

				m_State = State.Stop;

				// 버블이 남아 있지 않으면 게임 종료
				if( m_LeftBubbleCnt <= 0 )
					csBubbleStageBuild.g_instance.NextStage(1);
			}
		}
		// 버블 게임 over
		else if ( m_State == State.White )
		{
			m_State = State.GameOver;

			csBubbleStone[] allBlock = FindObjectsOfType<csBubbleStone>();
			for ( int i = 0 ; i < allBlock.Length ; i++ )
				allBlock[i].SetWhite( m_SpriteHeartWhite );

			csBubbleStageBuild.g_instance.NextStage( 2 );
		}
	}
   
	// 모든 버블이 다 멈췄는지 체크
	private bool IsAllBubbleStop()
	{
		for ( int i = 0 ; i < MAX_Y ; i++ )
			for ( int j = 0; j < MAX_X ; j++  )
				if( m_isCheck[j, i] && m_csBubbleStone[j, i].m_IsUp )
					return false;
		
		return true;
	}

	// 타입 클리어
	private void ClearCheck()
	{
		for ( int i = 0 ; i < MAX_Y ; i++ )
			for ( int j = 0; j < MAX_X ; j++ )
				m_isCheck[j, i] = false;
	}

	// 버블 배치
	private void BuildBubble()
	{
		int x;

		for ( int i = 0 ; i < 10 ; i++ )
		{
			if ( i % 2 == 0 )
				x = MAX_X;
			else
				x = MAX_X - 1;

			for ( int j = 0 ; j < x ; j++ )
			{
				CreateBubble( j, i, UnityEngine.Random.Range( 0, MAX_COLOR_COUNT ) );
			}
		}
	}

	// 버블 만들기
	public void CreateBubble( int x, int y, int ColorType )
	{
		GameObject bubble = Instantiate( m_BubbleStonePreb, GetPosition( x, y ), Quaternion.identity );
		m_csBubbleStone[x, y] = bubble.GetComponent<csBubbleStone>();

		// 활성화
		m_isActive[x,y] = true;
		m_ColorType[x,y] = ColorType;
		// Per-colour counts let the next ball pick only colours still on the board.
		m_ColorTypeCnt[ColorType]++;

		m_csBubbleStone[x,y].SetColor( ColorType );

		// 남은 버블 개수 ++
		m_LeftBubbleCnt++;

		// 버블이 밑에 도달하면 게임 오버
		if( bubble.transform.position.y < -7.0f )
			m_State = State.White;
	}

	// 버블 볼 만들기
	public void CreateBall()
	{
		// 다음 버블 볼 색상
		// 이곳에서 프리팹을 만들면 모바일에서는 객체가 만들어지지 않을수도 있음
		GameObject ball = Instantiate( m_BubbleBallPreb, m_ReadyBubbleBallPos, Quaternion.identity );

		m_csBubbleBall = ball.GetComponent<csBubbleBall>();

		// 다음 버블 볼
		if ( m_ColorTypeCnt[m_NextBubbleBallColorType ] == 0 )
			m_NextBubbleBallColorType = GetBallColorType();

		m_csBubbleBall.SetColor( m_NextBubbleBallColorType );
		m_csBubbleBall.ReadyBall();

		// 다음 버블 볼 색상
		m_NextBubbleBallColorType = GetBallColorType();
		m_NextBallColor.color = csMyColor.g_instance.GetBlockColor( m_NextBubbleBallColorType );
	}

	// 버블의 색상 리턴 - 있다면 있는거중에 출력, 없다면 아무거나
	private int GetBallColorType()
	{
		bool hasColor = false;
		for ( int i = 0; i < m_ColorTypeCnt.Length ; i++ )
		{
			if ( m_ColorTypeCnt[i] != 0 )
			{
				hasColor = true;
			}
		}

		int type;
		if ( hasColor )
		{
			// Loops until a colour still present is drawn; the guard above ensures one exists.
			do
			{
				type = UnityEngine.Random.Range( 0, MAX_COLOR_COUNT );
			}
			while( m_ColorTypeCnt[type] == 0 );
		}
		else
		{
			type = UnityEngine.Random.Range( 0, MAX_COLOR_COUNT );
		}

		return type;
	}

	// 블럭 좌표로 실제 위치 리턴
	private Vector2 GetPosition( int x, int y )
	{
		if ( y % 2 == 0 )
		{
			// Rows go down one unit from y 5.5; odd rows shift right by 0.5, so (0,1) is at (-5,
			// 4.5).
			return new Vector2( m_bubbleX + x, m_bubbleY - y );
		}

		return new Vector2( m_bubbleX + 0.5f + x, m_bubbleY - y );
	}

	// 다른 버블에 충돌해서 버블로 바뀜
	public void ChangeBallToBubble( Vector2 pos, int ColorType )
	{
		// Snaps to the nearest empty cell; if none is free x and y stay -1 and CreateBubble would
		// index out of range.
		int x = -1;
		int y = -1;

		// 충돌 버블 찾기
		float min = 1000.0f;
		float d = 0;

		for ( int i = 0 ; i < MAX_Y ; i++ )
		{
			for ( int j = 0 ; j < MAX_X ; j++ )
			{
				if ( !m_isActive[j,i])
				{
					d = Vector2.Distance( pos, GetPosition( j, i ) );
					if ( d < min )
					{
						min = d;
						x = j;
						y = i;
					}
				}
			}
		}

		m_NowColorType = ColorType;

		CreateBubble( x, y, ColorType );

		m_SelectedCount = 0;
		ClearCheck();

		// 체크 들어가면 움직여야 되기 때문에 check 타입 넣기전에 바뀐 상태 저장
		CheckBubbleType( x, y );

		// Three or more connected same-colour bubbles count as a match.
		if ( RemoveHearts() )
		{
			csAudioManager.g_instance.PlayAudio("Select");
		}
		else
		{
			// 충돌 소리
			csAudioManager.g_instance.PlayAudio("Gravitas");
		}
	}

	// 버블 없어지기
	private bool RemoveHearts()
	{
		if ( m_SelectedCount > 2 )
		{
			m_MovingStopCount = 0;

			m_State = State.Removing;
			int RemoveCnt = RemoveBubbles();

			// 모든 버블 체크
			for ( int i = 0 ; i < MAX_Y ; i++ )
			{
				for ( int j = 0; j < MAX_X ; j++ )
				{
					// Each cell is flood-filled separately; if the fill never reaches row 0 the
					// checked group is cut off and dropped too.
					m_bubbleFalling = true;
					ClearCheck();

					CheckBubbleNoTop( j, i );

					// 최상단으로 연결이 끊어진 버블일 경우 버블 제거
					if ( m_bubbleFalling )
						RemoveCnt += RemoveBubbles();
				}
			}
	
			// Removing ends when this many bubbles have reported via MovingUp, so every counted
			// bubble must be sent up.
			m_MatchCount = RemoveCnt;

			// 스코어
			csMyScore.g_instance.UpdateScore( m_MatchCount );
			return true;
		}

		return false;
	}

	// 버블 타입 체크
	private void CheckBubbleType( int x, int y )
	{
		// 인덱스 체크
		if ( x < 0 || y < 0 || x >= MAX_X || y >= MAX_Y )
			return;

		// Odd rows have no last column.
		if ( y % 2 == 1 && x >= MAX_X-1 )
			return;

		// 체크
		if ( !m_isCheck[x,y] && m_isActive[x,y] && m_ColorType[x,y] == m_NowColorType )
		{
			m_isCheck[x,y] = true;
			m_SelectedCount++;

			CheckBubbleType( x-1, y );
			CheckBubbleType( x+1, y );
			// Even rows reach the upper and lower rows at x-1 and x, odd rows at x and x+1,
			// matching the half-cell offset.
			if ( y % 2 == 0 )
			{
				CheckBubbleType( x-1, y-1 );
				CheckBubbleType( x, y-1 );
				CheckBubbleType( x-1, y+1 );
				CheckBubbleType( x, y+1 );
			}
			else
			{
				CheckBubbleType( x, y-1 );
				CheckBubbleType( x+1, y-1 );
				CheckBubbleType( x, y+1 );
				CheckBubbleType( x+1, y+1 );
			}
		}
	}

	// 천장이 아닌 버블 있는지 체크
	private void CheckBubbleNoTop( int x, int y )
	{
		// 인덱스 체크
		if ( x < 0 || y < 0 || x >= MAX_X || y >= MAX_Y )
			return;

		if ( y % 2 == 1 && x >= MAX_X-1 )
			return;

		// 한번이라도 최상단 블럭과 연결이 체크면 이후 체크는 무시한다
		if ( !m_bubbleFalling )
			return;

		// 체크
		if ( !m_isCheck[x,y] && m_isActive[x,y] )
		{
			m_isCheck[x,y] = true;

			// 최상단 건물과 연결되어 있다면 
			if ( y==0 )
			{
				m_bubbleFalling = false;
				return;
			}

			CheckBubbleNoTop( x-1, y );
			CheckBubbleNoTop( x+1, y );
			if ( y % 2 == 0 )
			{
				CheckBubbleNoTop( x-1, y-1 );
				CheckBubbleNoTop( x, y-1 );
				CheckBubbleNoTop( x-1, y+1 );
				CheckBubbleNoTop( x, y+1 );
			}
			else
			{
				CheckBubbleNoTop( x, y-1 );
				CheckBubbleNoTop( x+1, y-1 );
				CheckBubbleNoTop( x, y+1 );
				CheckBubbleNoTop( x+1, y+1 );
			}
		}
	}

	// 버블 제거 RemoveCnt는 제거하는 버블 개수
	private int RemoveBubbles()
	{
		int RemoveCnt = 0;

		// 버블 제거
		for ( int i = 0 ; i < MAX_Y ; i++ )
		{
			for ( int j = 0; j < MAX_X ; j++ )
			{
				if( m_isCheck[j, i] )
				{
					m_csBubbleStone[j, i].UpBlock();
					m_isActive[ j, i ] = false;

					// Assumes every checked cell still holds a colour; -1 would throw here.
					m_ColorTypeCnt[m_ColorType[ j, i ]]--;
 					m_ColorType[ j, i ] = -1;

					// 남은 버블
					m_LeftBubbleCnt--;
					RemoveCnt++;
				}
			}
		}

		return RemoveCnt;
	}

	// 모든 버블 제거
	public void DeleteAllBlocks()
	{
		csBubbleStone[] allBlock = FindObjectsOfType<csBubbleStone>();
		for ( int i = 0 ; i < allBlock.Length ; i++ )
			allBlock[i].DestroyBlock();
	}
}
