/*
 * Logs the screen and world position of clicks that miss the UI, and quits on Escape. When a UI
 * button calls ButtonClickTest, it toggles a label, an animator flag and a bar width. The toggle
 * runs a tenth of a second after the click, and its only state is the label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnClick : MonoBehaviour
{
    //https://unity3d.com/kr/learn/tutorials/topics/user-interface-ui/detecting-ui-button-clicks
    public Animator ani;
    public Text TextTest;
    public RectTransform green;

    private void Awake()
    {        
    }

    void Start ()
    {
    }

	// Update is called once per frame
	void Update ()
    {
        // IsPointerOverGameObject screens out clicks that land on UI elements, so only clicks on
        // the scene itself are logged.
        if (Input.GetButtonDown("Fire1") && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            Debug.Log(string.Format("mousePosition1 ({0:f}, {1:f})", Input.mousePosition.x, Input.mousePosition.y));
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Debug.Log(string.Format("ScreenToWorldPoint ({0:f}, {1:f})", pos.x, pos.y));
            Debug.Log(string.Format("Screen ({0:f}, {1:f})", Screen.width, Screen.height));
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ButtonClickTest()
    {      
        // Invoke finds SetText by name after 0.1 seconds, so renaming SetText without changing
        // this string stops the toggle.
        Invoke("SetText", 0.1f);
    }

    private void SetText()
    {
        string str = this.TextTest.GetComponent<Text>().text;
        // Any text other than "aaa", including the initial one, sets the flag, writes "aaa" and
        // widens the bar to 100.
        if (str.Equals("aaa"))
        {
            ani.SetBool("flap", false);
            this.TextTest.GetComponent<Text>().text = "bbb";
            this.green.sizeDelta = new Vector2(50, this.green.sizeDelta.y);

        }
        else
        {
            ani.SetBool("flap", true);
            this.TextTest.GetComponent<Text>().text = "aaa";
            this.green.sizeDelta = new Vector2(100, this.green.sizeDelta.y);
        }
    }
}
