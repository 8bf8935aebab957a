/*
 * Runs an 8-column by 9-row match-three board of csMatch pieces. In Stop it handles input: a click
 * either fires the effect button or picks a piece, dragging past half a piece chooses a neighbour
 * and slides the two pieces against each other, and release swaps their grid coordinates and
 * positions. Removing then marks runs of three, flies them off, spawns replacements above each
 * column and drops the pieces above each gap. It also waits on m_MovingStopCount before rechecking
 * for cascades. The Effect state sends every piece to its target and waits on m_EffectCount before
 * clearing the whole board the same way.
 */
using System.Collections.Generic;
using UnityEngine;

public class csMatchManager : MonoBehaviour {
    // 8 x 9
    public static csMatchManager g_instance = null;
    public GameObject m_BlockPreb;

    /// <summary>
    /// Each piece raises this when it leaves the top of the screen, and Removing resets it to zero
    /// for each round.
    /// </summary>
    public int m_MovingStopCount;
    public int m_EffectCount;

    /// <summary>
    /// This list holds every live piece, including replacements spawned above the board, and all
    /// grid lookups scan it.
    /// </summary>
    List<csMatch> m_AllBlockList;
    List<csMatch> m_SelBlockList;

    public enum State { Removing, Effect, Stop }
    State m_State;

    csMatch m_block1;
    csMatch m_block2;
    /// <summary>
    /// These are the two pieces' rest positions, captured at the start of the drag and swapped on
    /// release.
    /// </summary>
    Vector2 m_click1;
    Vector2 m_click2;

    public float m_BlockSize;
    float m_BlockX;
    float m_BlockY;
    float m_MinMoveSize;
    bool m_isClick;
    int m_x1;
    int m_y1;
    int m_x2;
    int m_y2;

    int MAX_X;
    int MAX_Y;
    int m_MatchCount;

    enum DIRECTION { LEFT, RIGHT, UP, DOWN, NONE }
    DIRECTION m_direction;

    void Awake () {
        if (g_instance == null) {
            g_instance = this;
        }
        
        m_AllBlockList = new List<csMatch>();
        m_SelBlockList = new List<csMatch>();

        MAX_X = 8;
        MAX_Y = 9;
        // Slot (0,0) is centered at (-5.25, -6.75), and slots are 1.5 apart, so the top-right slot
        // (7,8) is at (5.25, 5.25).
        m_BlockX = -5.25f;
        m_BlockY = -6.75f;
        m_BlockSize = 1.5f;
        m_MinMoveSize = 0.75f;
        m_isClick = false;
        m_State = State.Stop;
        m_direction = DIRECTION.NONE;
        m_MovingStopCount = 0;
        m_EffectCount = 0;

        m_AllBlockList.Clear();
        m_SelBlockList.Clear();
    }

    void Start () {
        BuildBlocks();
    }

    void CreateBlock(int x, int y) {
        GameObject obj = Instantiate(m_BlockPreb, GetPosition(x, y), Quaternion.identity);
        csMatch cBlock = obj.GetComponent<csMatch>();
        cBlock.SetXY(x, y);
        m_AllBlockList.Add(cBlock);
    }

    public Vector2 GetPosition(int x, int y) {
        return new Vector2(m_BlockX + x * m_BlockSize, m_BlockY + y * m_BlockSize);
    }

    void BuildBlocks() {
        for (int y = 0; y < MAX_Y; y++) {
            for (int x = 0; x < MAX_X; x++) {
                CreateBlock(x, y);
            }
        }
    }

    void Update () {
        if (m_State == State.Stop) {
            if (Input.GetButtonDown("Fire1")) {
                Vector2 ClickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The effect button is tested first, so a click that fires it never selects a
                // piece.
                if (csMatchBtn.g_instance.EffectClick(ClickPos)) {
                    EffectBlocks();
                } else {
                    m_isClick = BlockClick(ClickPos);
                }
            } else if (Input.GetButton("Fire1") && m_isClick) {
                Vector2 ClickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 Direction = ClickPos - m_click1;
                // If the pointer strays more than one piece from the start on either axis, that
                // frame is skipped and the pieces stay where they were last placed.
                if (Mathf.Abs(Direction.x) > m_BlockSize || Mathf.Abs(Direction.y) > m_BlockSize)
                {
                    return;
                }

                if (m_direction == DIRECTION.NONE) {
                    // The horizontal axis is tested first, so a diagonal drag past 0.75 on both
                    // axes moves sideways. At an edge, an outward drag leaves the direction NONE,
                    // and later frames can still choose one.
                    if (Mathf.Abs(Direction.x) > m_MinMoveSize) {
                        if (Direction.x < 0 && m_x1 != 0) {
                            m_direction = DIRECTION.LEFT;
                            m_x2 = m_x1 - 1;
                        } else if (Direction.x > 0 && m_x1 != MAX_X - 1) {
                            m_direction = DIRECTION.RIGHT;
                            m_x2 = m_x1 + 1;
                        }
                    } else if (Mathf.Abs(Direction.y) > m_MinMoveSize) {
                        if (Direction.y < 0 && m_y1 != 0) {
                            m_direction = DIRECTION.DOWN;
                            m_y2 = m_y1 - 1;
                        } else if (Direction.y > 0 && m_y1 != MAX_Y - 1) {
                            m_direction = DIRECTION.UP;
                            m_y2 = m_y1 + 1;
                        }
                    }

                    if (m_direction != DIRECTION.NONE) {
                        // BlockClick set m_x2 and m_y2 equal to the clicked slot, so only the
                        // chosen axis differs from it here.
                        m_block2 = GetBlockXY(m_x2, m_y2);
                        if (m_block2 != null) {
                            m_click2 = m_block2.transform.position;
                        } else {
                            m_isClick = false;
                        }
                    }
                } else {
                    // Dragging back past the start is ignored, which leaves both pieces where they
                    // last were.
                    if (m_direction == DIRECTION.LEFT && 0 < Direction.x) {
                        return;
                    }
                    if (m_direction == DIRECTION.RIGHT && Direction.x < 0) {
                        return;
                    }
                    if (m_direction == DIRECTION.UP && Direction.y < 0) {
                        return;
                    }
                    if (m_direction == DIRECTION.DOWN && 0 < Direction.y) {
                        return;
                    }

                    // Motion is locked to the chosen axis, and the two pieces move in mirror
                    // image. For example, a drag of 0.4 right shifts block1 0.4 right and block2
                    // 0.4 left.
                    if (m_direction == DIRECTION.LEFT || m_direction == DIRECTION.RIGHT) {
                        Direction.y = 0;
                    } else {
                        Direction.x = 0;
                    }
                    m_block1.SetPosition(m_click1 + Direction);
                    m_block2.SetPosition(m_click2 - Direction);
                }
            } else if (Input.GetButtonUp("Fire1")) {
                m_isClick = false;

                // The swap is committed however far the pointer moved once a direction was chosen.
                // If nothing matches, the sound plays and the swapped pieces stay in place.
                if (m_direction != DIRECTION.NONE) {
                    m_block1.SetXY(m_x2, m_y2);
                    m_block2.SetXY(m_x1, m_y1);
                    m_block1.SetPosition(m_click2);
                    m_block2.SetPosition(m_click1);
                    m_direction = DIRECTION.NONE;
                    if (Removing() == false) { 
                        csAudioManager.g_instance.PlayAudio("Gravitas");
                    }
                }
            }
        } else if (m_State == State.Removing) {
            // Once every removed piece has left the screen, Removing checks the settled board for
            // cascades. It either starts another round or returns to Stop.
            if (m_MatchCount <= m_MovingStopCount ) {
                Removing();
            }
        } else if (m_State == State.Effect) {
            // When every piece has reached its effect target, the whole board goes through one
            // removal round.
            if (m_MatchCount <= m_EffectCount) {
                RemoveHearts();
            }
        }
    }
    
    /// <summary>
    /// When several pieces are within reach, the last one in the list wins.
    /// </summary>
    bool BlockClick(Vector2 pos) {
        csMatch ClickedBlock = null;
        for (int i = 0; i < m_AllBlockList.Count; i++) {
            if (m_AllBlockList[i].GetDistance(pos)) {
                ClickedBlock = m_AllBlockList[i];
            }
        }

        if (ClickedBlock != null) {
            m_x1 = m_x2 = ClickedBlock.m_x;
            m_y1 = m_y2 = ClickedBlock.m_y;
            m_block1 = ClickedBlock;
            m_click1 = ClickedBlock.transform.position;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// This returns null when no piece holds those coordinates.
    /// </summary>
    csMatch GetBlockXY(int x, int y) {
        for (int i = 0; i < m_AllBlockList.Count; i++) {
            if (x == m_AllBlockList[i].m_x && y == m_AllBlockList[i].m_y) {
                return m_AllBlockList[i];
            }
        }
        return null;
    }

    bool Removing () {
        bool removeFlag = false;
        // Both counters restart at zero so that arrivals are counted only for this round.
        m_MovingStopCount = 0;
        m_EffectCount = 0;

        if (CheckMatchingHeart() == true) {
            removeFlag = true;
            RemoveHearts();
        } else {
            m_State = State.Stop;
            csMatchBtn.g_instance.m_bEffectUsing = false;
        }

        return removeFlag;
    }

    bool CheckMatchingHeart() {
        bool BlockMatched = false;
        bool[,] MatchingResult = new bool[MAX_X, MAX_Y];
        int[,] CheckArea = new int[MAX_X, MAX_Y];

        for (int i = 0; i < m_AllBlockList.Count; i++) {
            // This needs every piece's m_x and m_y to lie inside 8 by 9. It holds here because
            // DownBlock lowers the coordinates of spawned pieces as soon as RemoveHearts runs.
            CheckArea[m_AllBlockList[i].m_x, m_AllBlockList[i].m_y] = m_AllBlockList[i].m_type;
        }

        for (int y = 0; y < MAX_Y; y++) {
            for (int x = 0; x < MAX_X; x++) {
                MatchingResult[x, y] = false;
            }
        }

        // Each interior cell is compared with its two neighbours on each axis. A run of four or
        // five is therefore fully marked through overlapping triples, and a cell can be marked
        // both ways.
        for (int y = 0; y < MAX_Y; y++) {
            for (int x = 0; x < MAX_X; x++) {
                if (0 < x && x < MAX_X - 1) {
                    if(CheckArea[x-1, y] == CheckArea[x, y] && CheckArea[x, y] == CheckArea[x+1, y]) {
                        MatchingResult[x - 1, y] = true;
                        MatchingResult[x, y] = true;
                        MatchingResult[x + 1, y] = true;
                        BlockMatched = true;
                    }
                }
                if (0 < y && y < MAX_Y - 1) {
                    if (CheckArea[x, y-1] == CheckArea[x, y] && CheckArea[x, y] == CheckArea[x, y+1]) {
                        MatchingResult[x, y - 1] = true;
                        MatchingResult[x, y] = true;
                        MatchingResult[x, y +1] = true;
                        BlockMatched = true;
                    }
                }
            }
        }

        for (int i = 0; i < m_AllBlockList.Count; i++) {
            if (MatchingResult[m_AllBlockList[i].m_x, m_AllBlockList[i].m_y] == true) {
                m_SelBlockList.Add(m_AllBlockList[i]);
            }
        }

        return BlockMatched;
    }

    void RemoveHearts() {
        // Each column's counter starts at the top row, 8, and is raised before use. In a column
        // that loses three pieces, the new ones go to rows 9, 10 and 11.
        int[] spawnY = new int[] { 8, 8, 8, 8, 8, 8, 8, 8 };
        // Fewer than three selected pieces only clears the list. A real match always selects at
        // least three.
        if (2 < m_SelBlockList.Count) {
            m_State = State.Removing;
            for (int i = 0; i < m_SelBlockList.Count; i++) {
                spawnY[m_SelBlockList[i].m_x]++;
                CreateBlock(m_SelBlockList[i].m_x, spawnY[m_SelBlockList[i].m_x]);
            }

            for (int i = 0; i < m_SelBlockList.Count; i++) {
                for (int j = 0; j < m_AllBlockList.Count; j++) {
                    // Each piece above a removed one in its column gets one more row to fall, and
                    // spawned pieces count too. In the example above, rows 9, 10 and 11 each fall
                    // 3 rows, to 6, 7 and 8.
                    if (m_AllBlockList[j].m_x == m_SelBlockList[i].m_x && m_SelBlockList[i].m_y < m_AllBlockList[j].m_y) {
                        m_AllBlockList[j].m_moveDown++;
                    }
                }
                // The piece is dropped from the board list before it flies off, so later checks
                // and lookups no longer see it.
                m_AllBlockList.Remove(m_SelBlockList[i]);
                csParticleManager.g_instance.PlayParticle(m_SelBlockList[i].transform.position);
                m_SelBlockList[i].UpBlock();
            }

            for (int i = 0; i < m_AllBlockList.Count; i++) {
                m_AllBlockList[i].DownBlock();
            }

            // Update waits for m_MovingStopCount to reach this value before the next check.
            m_MatchCount = m_SelBlockList.Count;
            csMyScore.g_instance.UpdateScore(m_MatchCount);
            csMatchBtn.g_instance.UpdateCount(m_MatchCount);
            csAudioManager.g_instance.PlayAudio("Select");
        }
        m_SelBlockList.Clear();
    }

    void EffectBlocks() {
        // This runs only from Stop. Every piece is selected, so the following RemoveHearts
        // replaces all 72 pieces: each column spawns rows 9 to 17, and all of them fall 9 rows.
        if (m_State == State.Stop) {
            m_EffectCount = 0;
            m_State = State.Effect;
            m_SelBlockList.Clear();
            for (int i = 0; i < m_AllBlockList.Count; i++) {
                m_SelBlockList.Add(m_AllBlockList[i]);
                m_AllBlockList[i].EffectBlock();
            }
            m_MatchCount = m_SelBlockList.Count;
            csAudioManager.g_instance.PlayAudio("EFFECT2");
        }
    }

}
