using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives the heart board: a press picks a heart, dragging adds same-type hearts, and release
/// clears the chain if it has three or more.
/// </summary>
public class csLineManager : MonoBehaviour
{
	// 싱글톤 초기화
	public static csLineManager g_instance = null;

	// 프리팹, public
	public GameObject	m_BlockPreb;

	// 상태, 줄어들 블럭 개수 , 줄어들이펙트 
	public	int		m_MovingStopCount;
	public	int		m_EffectCount;

	// 블럭 상태, private
	private enum State
	{
		Removing, Effect, Stop,			// 하트 제거, Effect, 멈춤
	};

	private State					m_State;			// 상태
	private List<csLine>	m_AllBlockList;		// 모든 블록
	private List<csLine>	m_SelBlockList;		// 선택된 블록
	private	csLine					m_LastBlock;		// 선택한 마지막 블록
	private int						m_type;				// 선택된 블록 타입
	private bool					m_IsSelecting;		// 블록을 선택중인지?	
	private	float	m_BlockX;			// 블록 배치 좌표 X
	private	float	m_BlockY;			// 블록 배치 좌표 Y
	private	float	m_BlockSize;		// 블록 사이 간격

	private int		MAX_X;				// 블록의 x 축
	private int		MAX_Y;				// 블록의 y 축

	private int		m_MatchCount;		// 몇개가 줄어 들어도 되는지 저장

	// ------------------------

	void Awake()
	{
		if ( g_instance == null )
		{
			g_instance = this;
		}

		m_AllBlockList = new List<csLine>();
		m_SelBlockList = new List<csLine>();

		MAX_X = 8;
		MAX_Y = 9;

		m_BlockX = -5.25f;
		m_BlockY = -6.75f;
		m_BlockSize = 1.5f;

		m_State = State.Stop;
		m_IsSelecting = false;

		m_MovingStopCount = 0;
		m_EffectCount = 0;

		m_AllBlockList.Clear();
		m_SelBlockList.Clear();
	}

	// 초기화
	void Start()
	{
		BuildBlocks();
	}
	// ------------------------

	// 블록 만들기
	private void BuildBlocks()
	{
		// y 축의 최대값
		int max_y;

		for ( int x = 0 ; x < MAX_X ; x++ )
		{
			// Even columns hold one fewer heart (8 rows) and sit half a cell higher, so an 8 x 9
			// grid builds 8+9+8+9+8+9+8+9 = 68 hearts.
			if ( x % 2 == 0 )
				max_y = MAX_Y - 1;
			else
				max_y = MAX_Y;

			for ( int y = 0 ; y < max_y ; y++ )
			{
				CreateBlock( x, y );
			}
		}
	}

	// 블록 만들기
	private void CreateBlock( int x, int y )
	{
		GameObject obj = Instantiate( m_BlockPreb, GetPosition( x, y ), Quaternion.identity );

		csLine block = obj.GetComponent<csLine>();
		block.SetXY( x, y );
		block.SetHeartScale( m_BlockSize );

		m_AllBlockList.Add( block );
	}

	// 블록의 관리 좌표 말고 실제 위치 받아오기
	public Vector2 GetPosition( int x, int y )
	{
		Vector2 pos;

		// Even columns are offset up by half of m_BlockSize (0.75); e.g. (2,0) maps to (-2.25,
		// -6.0), (1,0) to (-3.75, -6.75).
		if ( x % 2 == 0 )
			pos =  new Vector2( m_BlockX + x*m_BlockSize, m_BlockY + 0.75f + y*m_BlockSize );
		else
			pos =  new Vector2( m_BlockX + x*m_BlockSize, m_BlockY + y*m_BlockSize );
			
		return pos;
	}

	// -----------------------

	// 프레임
	void Update()
	{
		if ( m_State == State.Stop )
		{
			// 왼쪽 클릭 하고 있으면
			if ( Input.GetButtonDown("Fire1"))
			{
				// 마우스 좌표, 카메라에 대한 좌표
				Vector2 scr = Camera.main.ScreenToWorldPoint( Input.mousePosition );

				// 이펙트 버튼 체크
				if ( csLineBtn.g_instance.EffectClick( scr ) )
					EffectBlocks();
				else
				{
					// 블럭 선택체크, 마지막에 선택한거
					m_LastBlock = GetHeartClick( scr );
					if ( m_LastBlock != null )
					{
						m_IsSelecting = true;

						// 타입
						m_type = m_LastBlock.m_type;

						// 리스트에 추가
						m_SelBlockList.Add( m_LastBlock );

						// 마지막으로 선택한 블럭을 선택 되었다고 알림
						m_LastBlock.SelectedHeart( true );

						csAudioManager.g_instance.PlayAudio("Gravitas");
					}
				}
			}
			// 왼쪽 클릭 하고 있지 않지만 누르고 있으면
			else if ( Input.GetButton("Fire1") )
			{
				Vector2 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

				csLine newBlock = GetHeartClick( pos );

				// A drag is ignored once a type mismatch has ended selecting, so the chain stops
				// growing until the button is released.
				if ( m_IsSelecting == false || m_LastBlock == null || newBlock == null )
					return;

				// 없으면 체크
				if ( !m_SelBlockList.Contains( newBlock ) )
				{
					 CheckSelectedBlock( m_LastBlock, newBlock );
				}
			}
			else if ( Input.GetButtonUp("Fire1") )
			{
				m_IsSelecting = false;

				// 하트에 대한 모든 하트들에게 선택 되었다고 알림
				for ( int i = 0 ; i < m_AllBlockList.Count ; i++ )
					m_AllBlockList[i].SelectedHeart( false );

				RemoveHearts();
			}

		}
		// 위로 이동할때
		else if ( m_State == State.Removing )
		{
			// 블럭이 위로 다 올라 갔는지?
			if ( m_MovingStopCount >= m_MatchCount )
			{
				m_State = State.Stop;
				m_MovingStopCount = 0;
			}
		}
		else if ( m_State == State.Effect )
		{
			if ( m_EffectCount >= m_MatchCount )
			{
				// 블럭 제거
				RemoveHearts();

				// 버튼도 끄기
				csLineBtn.g_instance.m_bEffectUsing = false;
			}
		}
	}

	// 클릭한 위치에 있는 하트의 인덱스를 반환한다
	private csLine GetHeartClick( Vector2 pos )
	{
		for ( int i = 0 ; i < m_AllBlockList.Count ; i++ )
		{
			if ( m_AllBlockList[i].GetDistance( pos ) )
				return m_AllBlockList[i];
		}

		return null;
	}

	// 선택된 블록을 체크해서 저장 한다
	private void CheckSelectedBlock( csLine source, csLine target )
	{
		// 타입이 맞는지 부터 체크
		if ( m_type != target.m_type )
			m_IsSelecting = false;
		else
		{
			// Adjacency is not checked here; any same-type heart under the pointer joins the
			// chain.
			if ( source.m_x != target.m_x || source.m_y != target.m_y )
			{
				m_LastBlock = target;

				// 선택됨
				m_LastBlock.SelectedHeart( true );

				// 소스에 추가
				m_SelBlockList.Add( m_LastBlock );

				csAudioManager.g_instance.PlayAudio("Gravitas");
			}
		}
	}

	// 선택된 블록 제거
	private void RemoveHearts()
	{
		// 블록이 만들어질 좌표
		int[] spawnY = new int[]{ 7, 8, 7, 8, 7, 8, 7, 8 };

		// 3개 이상 이면
		if ( m_SelBlockList.Count > 2 )
		{
			// The new blocks are created before the drop counts are taken, so they also get
			// m_moveDown and fall into the gaps.
			m_State = State.Removing;
			m_MovingStopCount = 0;
			m_EffectCount = 0;

			// 만들 블럭 x, y
			for ( int i = 0 ; i < m_SelBlockList.Count ; i++ )
			{
				spawnY[m_SelBlockList[i].m_x]++;
				CreateBlock( m_SelBlockList[i].m_x, spawnY[m_SelBlockList[i].m_x] );
			}

			// 사라질 블럭 체크
			for ( int i = 0 ; i < m_SelBlockList.Count ; i++ )
			{
				// 사라질 블럭이 같은 x선상이면서 위에 있는 블럭
				for ( int j = 0 ; j < m_AllBlockList.Count ; j++ )
				{
					if ( m_AllBlockList[j].m_x == m_SelBlockList[i].m_x 
						&& m_AllBlockList[j].m_y > m_SelBlockList[i].m_y )
					{
						// 떨어질 블럭
						m_AllBlockList[j].m_moveDown++;
					}
				}

				// Removed from the board list first so the DownBlock pass below skips the hearts
				// that fly up.
				m_AllBlockList.Remove( m_SelBlockList[i] );

				// 블럭 제거에 대한 파티클
				csParticleManager.g_instance.PlayParticle( m_SelBlockList[i].transform.position );

				// 블럭 위로 올림
				m_SelBlockList[i].UpBlock();
			}

			for ( int i = 0 ; i < m_AllBlockList.Count ; i++ )
				m_AllBlockList[i].DownBlock();

			// 사라지는 블럭의 개수
			m_MatchCount = m_SelBlockList.Count;

			// 스코어 올리기
			csMyScore.g_instance.UpdateScore( m_MatchCount );

			// 버튼의 카운트 올리기
			csLineBtn.g_instance.UpdateCount( m_MatchCount );

			csAudioManager.g_instance.PlayAudio("Select");
		}

		// 리스트 초기화
		m_SelBlockList.Clear();
	}

	// 모든 블록 이펙트
	private void EffectBlocks()
	{
		if ( m_State == State.Stop )
		{
			m_EffectCount = 0;

			m_State = State.Effect;

			// Every heart is queued so RemoveHearts clears the whole board once all effects report
			// through m_EffectCount.
			m_SelBlockList.Clear();

			for ( int i = 0 ; i < m_AllBlockList.Count ; i++ )
			{
				m_SelBlockList.Add( m_AllBlockList[i] );
				m_AllBlockList[i].EffectBlock();
			}

			// 사라지는 블럭의 개수
			m_MatchCount = m_SelBlockList.Count;

			csAudioManager.g_instance.PlayAudio("EFFECT2");
		}
	}
}
