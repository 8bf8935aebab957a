/*
 * Turns a left click into a menu action by comparing the click's world position with each button's
 * position. A click within one unit of the exit button quits, and a click near any other button
 * loads that button's scene. Escape also quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class csGameMenuBtn : MonoBehaviour {
    public Transform m_BtnExit;

    public Transform m_BtnMatch;
    public Transform m_BtnLine;
    public Transform m_BtnPuzzleBubble;
    public Transform m_BtnBrickBreaker;
    public Transform m_BtnSlidePuzzle;
    public Transform m_BtnSameGame;

    void Update () {
        if (Input.GetButtonDown("Fire1")) {
            // ScreenToWorldPoint returns a Vector3, and assigning it to a Vector2 drops z, so the
            // distance checks below work in the xy plane only.
            Vector2 ClickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Buttons are tested in this order, and only the first one within one world unit of
            // the click acts.
            if (Vector2.Distance(m_BtnExit.position, ClickPos) < 1f) {
                Application.Quit();
            } else
            if (Vector2.Distance(m_BtnMatch.position, ClickPos) < 1f) {
                SceneManager.LoadScene("01Match");
            }else
            if (Vector2.Distance(m_BtnLine.position, ClickPos) < 1f) {
                SceneManager.LoadScene("02Line");
            }else
            if (Vector2.Distance(m_BtnPuzzleBubble.position, ClickPos) < 1f) {
                SceneManager.LoadScene("03PuzzleBubble");
            }else
            if (Vector2.Distance(m_BtnBrickBreaker.position, ClickPos) < 1f) {
                SceneManager.LoadScene("04BrickBreaker");
            }else
            if (Vector2.Distance(m_BtnSlidePuzzle.position, ClickPos) < 1f) {
                SceneManager.LoadScene("05SlidePuzzle");
            }else
            if (Vector2.Distance(m_BtnSameGame.position, ClickPos) < 1f) {
                SceneManager.LoadScene("06SameGame");
            }
        } else if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
