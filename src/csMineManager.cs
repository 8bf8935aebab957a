/*
 * Builds and runs a square minefield of csMine blocks, reached through a static instance that the
 * first Awake claims. MineStart creates mode × mode blocks, scatters mode − 2 mines and then
 * writes a neighbour count into each other block. After that, each left click flips the block
 * whose circle contains the pointer. The grid array is 9 × 9, so mode must be at most 9.
 */
using UnityEngine;

/// <summary>
/// 하나의 블럭 정보, 주변 블럭 정보
/// </summary>
public class csMineManager : MonoBehaviour
{
    public static csMineManager g_instance = null;
    public GameObject m_MinePreb;
    private csMine[,] m_csMine;
    private int m_MineCount;
    private int m_BlockMode;
    
    private void Awake()
    {
        if (g_instance == null)
        {
            g_instance = this;
        }
        m_csMine = new csMine[9, 9];
    }

    /// <summary>
    /// Example: mode 5 gives a 5 × 5 board with 3 mines.
    /// </summary>
    public void MineStart(int mode)
    {
        m_BlockMode = mode;
        m_MineCount = m_BlockMode - 2;
        BuildMines();
    }

    private void BuildMines()
    {
        for (int i = 0; i < m_BlockMode; i++)
        {
            for (int j = 0; j < m_BlockMode; j++)
            {
                CreateMine(j, i);
            }
        }

        SetMine();
    }

    private void CreateMine(int x, int y)
    {
        GameObject block = Instantiate(m_MinePreb);
        csMine mine = block.GetComponent<csMine>();
        mine.SetBlockInit(x, y, m_BlockMode);
        m_csMine[x, y] = mine;
    }

    private void Update()
    {
        //Input
        if (Input.GetButtonDown("Fire1"))
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            BlockClick(pos);
        }
    }

    /// <summary>
    /// 클릭된 블럭이 있는지 확인
    /// </summary>
    private void BlockClick(Vector2 pos)
    {
        // Tests each block's pick circle against the pointer position in world space.
        for (int i = 0; i < m_BlockMode; i++)
        {
            for (int j = 0; j < m_BlockMode; j++)
            {
                if (m_csMine[j, i].GetDistance(pos))
                {
                    m_csMine[j, i].FlipMine();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every csMine in the scene but leaves the destroyed references in the grid array.
    /// </summary>
    public void DeleteAllBlocks()
    {
        csMine[] MineBlocks = FindObjectsOfType<csMine>();
        for (int i = 0; i < MineBlocks.Length; i++)
        {
            MineBlocks[i].DeleteBlock();
        }
    }

    /// <summary>
    /// Picks random cells until enough mines are placed. A cell that already holds 9 is skipped
    /// without counting, so a repeat pick only costs another try. This must run before CheckMine,
    /// which needs every mine in place.
    /// </summary>
    private void SetMine()
    {
        int cnt = m_MineCount;
        int x, y = 0;

        do
        {
            x = Random.Range(0, m_BlockMode);
            y = Random.Range(0, m_BlockMode);
            if (m_csMine[x, y].m_Num == 0)
            {
                m_csMine[x, y].m_Num = 9;
                cnt--;
            }
        } while (cnt > 0);

        CheckMine();
    }

    private void CheckMine()
    {
        for (int i = 0; i < m_BlockMode; i++)
        {
            for (int j = 0; j < m_BlockMode; j++)
            {
                //이미 9인 경우
                if (m_csMine[i, j].m_Num == 9)
                {
                    continue;
                }

                int cnt = 0;
                for (int di = -1; di < 2; di++)
                {
                    for (int dj = -1; dj < 2; dj++)
                    {
                        // Skips offsets that leave the board, so a corner checks 4 cells and an
                        // edge 6. The block itself is included but is never a mine at this point.
                        if ((i == 0 && di == -1) || (i == m_BlockMode - 1 && di == 1) || (j == 0 && dj == -1) || (j == m_BlockMode - 1 && dj == 1))
                        {
                            continue;
                        }

                        if (m_csMine[i + di, j + dj].m_Num == 9)
                        {
                            cnt++;
                        }
                    }                    
                }
                m_csMine[i, j].m_Num = cnt;
            }
        }
    }
}
