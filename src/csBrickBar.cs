/*
 * Handles aiming before a shot. The manager calls ClickBar every frame in its Stop state, and
 * while the button is held two line segments are drawn: the path to the first wall or stone, and
 * one bounce after it. Releasing the button passes the last aim to csBrickManager.ShootBalls and
 * clears m_IsReadyBall, which the manager sets again once every ball has stopped. m_BallPos is the
 * launch point, updated by the first ball to land.
 */
using UnityEngine;
using UnityEngine.UI;

public class csBrickBar : MonoBehaviour {
    public static csBrickBar g_instance = null;
    public GameObject[] m_bar;
    public bool m_IsReadyBall;
    public Vector2 m_BallPos;
    Vector2 m_dirPos1, m_dirPos2;
    void Awake() {
        if (g_instance == null) { g_instance = this; }
        m_IsReadyBall = true;
        m_BallPos = new Vector3(0, -7, 0);
    }
    void Start() {
        BarActive(false);
        m_dirPos1 = Vector2.zero; m_dirPos2 = Vector2.zero;
    }
    public void ClickBar() {
        if (m_IsReadyBall) {
            if (Input.GetButton("Fire1")) {
                Vector2 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Pointing above y 6 or below -7 cancels the aim, so a release there shoots
                // nothing.
                if (dir.y > 6 || -7 > dir.y) {
                    BarActive(false);
                    m_dirPos1 = Vector2.zero; m_dirPos2 = Vector2.zero;
                }
                else {
                    m_dirPos1 = dir - m_BallPos;
                    // Raising y to at least 0.5 before normalizing keeps every shot going upward,
                    // even when the pointer is level with or below the ball.
                    if (m_dirPos1.y < 0.5f) { m_dirPos1.y = 0.5f; }
                    m_dirPos1.Normalize();
                    RaycastHit2D hit; int ret = GetRaycastHit2D(m_BallPos, m_dirPos1, out hit, -1);
                    if (ret != -1) {
                        BarActive(true);
                        BarCreate(m_BallPos, hit.point, hit.distance, 0);
                        // Codes below 10 are the side wall and side stones, so the bounce mirrors
                        // x; codes above 10 are top and bottom surfaces, so it mirrors y.
                        if (ret < 10) {
                            m_dirPos2.Set(-m_dirPos1.x, m_dirPos1.y);
                        }
                        else if (10 < ret) {
                            m_dirPos2.Set(m_dirPos1.x, -m_dirPos1.y);
                        }
                        else {
                            m_dirPos2 = Vector2.zero;
                            m_bar[1].SetActive(false);
                        }
                        if (m_dirPos2 != Vector2.zero) {
                            m_dirPos2.Normalize();
                            // Passing the first code makes the second ray skip stones of that same
                            // kind, so it does not stop on the stone it starts from.
                            RaycastHit2D hit2; ret = GetRaycastHit2D(hit.point, m_dirPos2, out hit2, ret);
                            if (ret != -1) {
                                BarCreate(hit.point, hit2.point, hit2.distance, 1);
                            }
                        }
                    }
                }
            }
            else if (Input.GetButtonUp("Fire1")) {
                BarActive(false);
                // A release with no valid aim leaves the ball ready for another try.
                if (m_dirPos1 == Vector2.zero) { return; }
                csBrickManager.g_instance.ShootBalls(m_dirPos1);
                m_dirPos1 = Vector2.zero;
                m_IsReadyBall = false;
            }
        }
    }
    /// <summary>
    /// Returns a code for what the ray reaches: -1 none, 1 side wall, 11 top wall, 12 bottom wall,
    /// and 3, 4, 13, 14 for RStone, LStone, TopStone, BottomStone. A stone whose code differs from
    /// FirstRet ends the scan at once, but walls do not, so a wall later in the hit array replaces
    /// an earlier one. With no tagged hit, hitout is the first entry.
    /// </summary>
    int GetRaycastHit2D(Vector2 origin, Vector2 dir, out RaycastHit2D hitout, int FirstRet) {
        int ret = -1; int hitIndex = 0;
        RaycastHit2D[] hits = Physics2D.RaycastAll(origin, dir, Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.tag.Equals("RLWall")) {
                hitIndex = i; ret = 1;
            }
            else if (hits[i].collider.tag.Equals("TopWall")) {
                hitIndex = i; ret = 11;
            }
            else if (hits[i].collider.tag.Equals("BottomWall")) {
                hitIndex = i; ret = 12;
            }
            else if (hits[i].collider.tag.Equals("RStone") && (FirstRet != 3)) {
                hitIndex = i; ret = 3; break;
            }
            else if (hits[i].collider.tag.Equals("LStone") && (FirstRet != 4)) {
                hitIndex = i; ret = 4; break;
            }
            else if (hits[i].collider.tag.Equals("TopStone") && (FirstRet != 13)) {
                hitIndex = i; ret = 13; break;
            }
            else if (hits[i].collider.tag.Equals("BottomStone") && (FirstRet != 14)) {
                hitIndex = i; ret = 14; break;
            }
        }
        hitout = hits[hitIndex];
        return ret;
    }
    void BarCreate(Vector2 start, Vector2 end, float distance, int barNum) {
        // The bar is centred between its ends, stretched to the ray length and turned to the ray
        // angle: from (0,-7) to (3,-3) it sits at (1.5,-5), is 5 long and is angled at about 53
        // degrees.
        m_bar[barNum].transform.position = (start + end) / 2;
        m_bar[barNum].transform.localScale = new Vector3(distance, 0.1f, 1.0f);
        float angle = Mathf.Atan2((end.y - start.y), (end.x - start.x)) * Mathf.Rad2Deg;
        m_bar[barNum].transform.eulerAngles = new Vector3(0, 0, angle);
    }
    void BarActive(bool active) {
        for (int i = 0; i < 2; i++) {
            m_bar[i].SetActive(active);
        }
    }

}
