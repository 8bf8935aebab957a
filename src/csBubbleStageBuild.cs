using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads stage layouts from text assets and picks stages while trying to avoid repeats.
/// </summary>
public class csBubbleStageBuild : MonoBehaviour
{
	// 외부 파일 텍스트
	public	TextAsset[]					m_StageTextAsset;

	// 스테이지 반복 방지
	private List<int>					m_stageList;

	// csv 파일을 스트링에 넣어 놓을 배열
	private string[,,,]					m_StageWord;

	// 임시로 저장해둘 카운트
	private int							m_stageIndex;
	private int							m_paragraphIndex;

	// m_StageWord의 size
	private	int							m_STAGE_COUNT = 3;
	private	int							m_STAGE_PARAGRAPH = 10;
	private	int							m_STAGE_LINE = 10;
	private	int							m_STAGE_WORD = 12;

	// 싱글톤
	public	static	csBubbleStageBuild	g_instance = null;

	// Use this for initialization
	void Awake()
	{
		if ( g_instance == null )
		{
			g_instance = this;
		}

		m_stageList = new List<int>();

		m_StageWord = new string[m_STAGE_COUNT, m_STAGE_PARAGRAPH, m_STAGE_LINE, m_STAGE_WORD];

		// 외부 코드 들고 오기
		InitStage();
	}

	// 외부 csv 읽어서 초기화
	void InitStage()
	{
		string[] separators = new string[3];

		separators[0] = "b";	// 우선 구분자
		separators[1] = "a";	// 같은 에니미 묶음
		separators[2] = ",";	// 좌표 

		string[] paragraphs;
		string[] lines;
		string[] words;

		// Each asset must split into at least 10 "b" paragraphs of 10 "a" lines with 12 comma
		// fields each, or the indexing throws.
		for ( int a = 0; a < m_STAGE_COUNT ; a++ )
		{
			paragraphs = m_StageTextAsset[a].text.Split( separators[0].ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );

			for ( int b = 0; b < m_STAGE_PARAGRAPH; b++  )
			{
				lines = paragraphs[b].Split( separators[1].ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );

				for ( int c = 0; c < m_STAGE_LINE ; c++ )
				{
					words = lines[c].Split( separators[2].ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );

					for ( int d = 0; d < m_STAGE_WORD ; d++ )
					{
						m_StageWord[ a, b, c, d ] = words[d].Trim();
					}
				}
			}
		}
	}
	//--------------------------

	// 다음 스테이지
	public void NextStage( int result )
	{
		// 블럭 초기화
		csBubbleManager.g_instance.ClearValue();

		// 스테이지 골고루 나오게 하기위해서 필요함
		CheckStage();

		// 잘 맞췄을때
		if( result==1 )
		{
			// 블록 모두 삭제
			csBubbleManager.g_instance.DeleteAllBlocks();

			// 파괴하는 것 메시지 출력
			csParticleManager.g_instance.NextParticle();

			// 스테이지 불러오기
			Invoke( "UpdateStage", 1.0f );
		}
		// 틀렸을때
		else if( result==2 )
		{
			// 파괴하는 것 메시지 출력
			csParticleManager.g_instance.TTParticle();

			// 스테이지 불러오기
			Invoke( "MoveStage", 2.0f );
		}
		else
		{
			// 위치 이동으로 음 변화
			csAudioManager.g_instance.PlayAudioNotification();
			// Plain skip reloads at once, unlike the delayed success and loss paths.
			MoveStage();
		}
	}

	// 다음 스테이지
	void MoveStage()
	{
		// 블록 모두 삭제
		csBubbleManager.g_instance.DeleteAllBlocks();

		// 스테이지 불러오기
		UpdateStage();
	}

	// 스테이지 업데이트
	void UpdateStage()
	{
		for ( int i = 0 ; i < m_STAGE_LINE ; i++ )
		{
			for ( int j = 0 ; j < m_STAGE_WORD ; j++ )
			{
				// A field ending in "1" places a bubble; colours are drawn from 0..4 regardless of
				// the palette size.
				if( m_StageWord[m_stageIndex, m_paragraphIndex, i, j].EndsWith("1") )
					csBubbleManager.g_instance.CreateBubble( j, i, UnityEngine.Random.Range( 0, 5 ) );
			}
		}
	}

	// 스테이지 체크
	void CheckStage()
	{
		// 카운트
		int a = UnityEngine.Random.Range( 0, m_STAGE_COUNT );
		int b = UnityEngine.Random.Range( 0, m_STAGE_PARAGRAPH );
		// Encodes the pick as asset*m_STAGE_PARAGRAPH+paragraph, e.g. asset 2 paragraph 7 is 27.
		int result = a*m_STAGE_PARAGRAPH+b;
		int cnt = 0;
		bool isCheck = true;

		if( m_stageList.Count==0 || m_stageList.Count >= 30 )	// 스테이지 체크 무시
			isCheck = false;

		while( isCheck )	// 스테이지 체크
		{
			for ( int i = 0 ; i < m_stageList.Count ; i++ )
			{
				if( m_stageList[i] == result )
				{
					isCheck = true;
					break;
				}
				else
					isCheck = false;
			}

			if( isCheck )
			{
				a = UnityEngine.Random.Range( 0, m_STAGE_COUNT );
				b = UnityEngine.Random.Range( 0, m_STAGE_PARAGRAPH );
				result = a*m_STAGE_PARAGRAPH+b;
			}
			cnt++;
			// Bounds the retry loop so the history check cannot hang.
			if ( cnt > 1000 )
			{
				isCheck = false;
			}
		}

		m_stageIndex = a;
		m_paragraphIndex = b;
		m_stageList.Add( result );

		// 30개를 넘으면 리셋
		if( m_stageList.Count > 30 )
		{
			m_stageList.Clear();
		}
	}
	
}
