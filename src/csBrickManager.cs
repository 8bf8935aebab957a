/*
 * Runs the turn loop. In Stop it passes input to csBrickBar, and ShootBalls launches the balls one
 * every 0.1 seconds. Moving then waits until no ball moves, moves every block down a row, spawns a
 * new top row and the balls earned, adds the turn score and returns to Stop. A stone passing the
 * bottom sets m_GameOver: the next frame whitens the blocks, and the scene reloads two seconds
 * later. Blocks, balls and the bar reach this object through g_instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class csBrickManager : MonoBehaviour {
    enum State { Moving, Stop, White, GameOver }
    public GameObject m_BrickHeartPreb;
    public GameObject m_BrickStonePreb;
    public GameObject m_BrickBallPreb;
    public GameObject m_BrickAddBallPreb;
    public Sprite m_SpriteWhite;
    public TextMesh m_BallCountText;
    public static csBrickManager g_instance = null;
    public Transform m_BtnDownTr;
    public SpriteRenderer m_BtnDownColor;
    List<csBrickBall> m_ballList;
    State m_State;
    public int m_Stage;
    public float m_BallX, m_Size; //m_BallX: 100 moving, Direction: Pos
    Vector2 m_ShootDir; int m_ShootCount;
    bool m_IsDownOk;
    public bool m_GameOver;
    public int m_AddScore, m_AddBallCount;
    void Awake() {
        if (g_instance == null) { g_instance = this; }
        m_ballList = new List<csBrickBall>();
        m_ballList.Clear();
    }
    void Start() {
        m_IsDownOk = false;
        m_GameOver = false;
        m_State = State.Stop;
        m_Size = 1.5f; m_Stage = 1; m_BallX = 0;
        m_BallCountText.text = "1";
        m_BtnDownColor.color = Color.white;
        CreateStones();
        CreateBall();
    }
    void CreateStones() {
        // One of the 8 columns always gets the bonus block; each other column is a stone or a
        // heart with equal odds.
        int addBall = Random.Range(0, 8);
        for (int i = 0; i < 8; i++) {
            if (i == addBall) {
                GameObject BrickAddBall = Instantiate(m_BrickAddBallPreb, Vector2.zero, Quaternion.identity);
                csBrickAddBall brickaddball = BrickAddBall.GetComponent<csBrickAddBall>();
                brickaddball.SetBlock(i);
            }
            else if (Random.Range(0, 2) == 0) {
                GameObject BrickStone = Instantiate(m_BrickStonePreb, Vector2.zero, Quaternion.identity);
                csBrickStone brickstone = BrickStone.GetComponent<csBrickStone>();
                brickstone.SetBlock(i);
            }
            else {
                GameObject BrickHeart = Instantiate(m_BrickHeartPreb, Vector2.zero, Quaternion.identity);
                csBrickHeart brickheart = BrickHeart.GetComponent<csBrickHeart>();
                brickheart.SetBlock(i);
            }
        }
        // The stage rises after the row is built, so stones read the old value: the first row
        // needs 1 hit, the next row 2, up to the 999 cap.
        if (m_Stage < 999) { m_Stage++; }
    }

    void CreateBall() {
        if (m_ballList.Count < 999) {
            GameObject obj = Instantiate(m_BrickBallPreb, Vector3.zero, Quaternion.Euler(0, 0, 90));
            csBrickBall ball = obj.GetComponent<csBrickBall>();
            // OnYourMark puts the new ball at the shared launch x with the others.
            ball.OnYourMark();
            m_ballList.Add(ball);
            m_BallCountText.text = m_ballList.Count.ToString();
        }
    }
    void Update() {
        if (m_State == State.Stop) {
            csBrickBar.g_instance.ClickBar();
        }
        else if (m_State == State.Moving) {
            if (IsBallsStop()) {
                // Moving blocks down before spawning keeps the new row at the top position instead
                // of shifting it with the old rows.
                DownBlocks();
                CreateStones();
                for (int i = 0; i < m_AddBallCount; i++) {
                    CreateBall();
                }
                csMyScore.g_instance.UpdateScore(m_AddScore);
                csBrickBar.g_instance.m_IsReadyBall = true;
                m_IsDownOk = false;
                m_BtnDownColor.color = Color.white;
                m_State = State.Stop;
                m_AddScore = 0; m_AddBallCount = 0;
            }
            else if (Input.GetButtonDown("Fire1")) {
                Vector2 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Recall works only within 1 unit of the button and only after every ball has
                // launched; the first ball recalled sets the launch x from its own position.
                if (Vector2.Distance(m_BtnDownTr.position, dir) < 1 && m_IsDownOk) {
                    foreach (csBrickBall ball in m_ballList) {
                        ball.OnYourMark();
                    }
                    csAudioManager.g_instance.PlayAudio("EFFECT2");
                }
            }
        }
        else if (m_State == State.White) {
            // White lasts one frame: it turns all stones and hearts white and moves to GameOver,
            // which does nothing until the reload.
            m_State = State.GameOver;
            csBrickHeart[] brickHearts = FindObjectsOfType<csBrickHeart>();
            csBrickStone[] brickStones = FindObjectsOfType<csBrickStone>();
            for (int i = 0; i < brickHearts.Length; i++) {
                brickHearts[i].SetWhite(m_SpriteWhite);
            }
            for (int i = 0; i < brickStones.Length; i++) {
                brickStones[i].SetWhite(m_SpriteWhite);
            }
        }
        if (m_GameOver) {
            // This is checked after the state branches, so a stone reaching the bottom in
            // DownBlocks replaces the Stop set earlier in the same frame.
            m_State = State.White;
            m_GameOver = false;
            csParticleManager.g_instance.TTParticle();
            Invoke("ReStartBrick", 2);
        }
    }
    void ReStartBrick() {
        SceneManager.LoadScene("04BrickBreaker");
    }
    bool IsBallsStop() {
        foreach (csBrickBall ball in m_ballList) {
            if (ball.m_isBallMoving) {
                return false;
            }
        }
        return true;
    }

    public void ShootBalls(Vector2 dir) {
        // Any value of 100 or more tells the balls that none has landed yet this turn.
        m_BallX = 1000;
        m_ShootCount = 0; m_AddScore = 0; m_AddBallCount = 0;
        m_ShootDir = dir;
        // The state stays Stop while balls launch, but ClickBar ignores input because
        // m_IsReadyBall is false; with 3 balls, launches come at 0.1, 0.2 and 0.3 seconds before
        // Moving.
        Invoke("MovingStart", 0.1f);
    }
    void MovingStart() {
        m_ballList[m_ShootCount].ShootBall(m_ShootDir);
        m_ShootCount++;
        if (m_ShootCount < m_ballList.Count) {
            Invoke("MovingStart", 0.1f);
        }
        else {
            m_IsDownOk = true;
            m_BtnDownColor.color = Color.yellow;
            m_State = State.Moving;
        }
    }
    void DownBlocks() {
        csBrickHeart[] brickHearts = FindObjectsOfType<csBrickHeart>();
        csBrickStone[] brickStones = FindObjectsOfType<csBrickStone>();
        csBrickAddBall[] brickAddBalls = FindObjectsOfType<csBrickAddBall>();
        for (int i = 0; i < brickHearts.Length; i++) {
            brickHearts[i].Down();
        }
        for (int i = 0; i < brickStones.Length; i++) {
            brickStones[i].Down();
        }
        for (int i = 0; i < brickAddBalls.Length; i++) {
            brickAddBalls[i].Down();
        }
    }
}
