/*
 * Builds and runs a paged level-select grid of 33 buttons. Start reads each level's star count and
 * unlock flag from PlayerPrefs, then GetLevelDetails starts DrawLevelButtons, which names each
 * button's child after its zero-based index so SelectLevel can parse it back. Picking an unlocked
 * level loads its scene. Picking a locked one asks for a rewarded ad, disables the grid's
 * colliders for a second and clears the go flag that gates OnHome and Like for two seconds. OnNext
 * and OnPrevious slide the grid across four pages, and LateUpdate keeps the AudioSource in step
 * with the SOUND setting.
 */
using UnityEngine;
using System.Collections;
using System;



public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Page indicator sprites; indices 0 to 3 are used, so at least four are needed.
    /// </summary>
    public UISprite[] ScreenSprites;
    private int ScreenNumber;
    public GameObject button;
    public GameObject Grid;
    /// <summary>
    /// Button backgrounds indexed by stored star count, so an unlocked level with N stars shows
    /// stars[N].
    /// </summary>
    public UISprite[] stars;
    public UISprite LockSprite;
    public string[] levelIcons;
    private int[] levelStars;
    /// <summary>
    /// 1 marks a playable level and 0 a locked one, read from the LevelN keys.
    /// </summary>
    public int[] levelLockFlag;
    private int levelUnlocker;
    public int selectedLevel;
    private bool chartBoostInitialized;
    private bool completed;
    private bool AdSeen;


    public GameObject CurrentButton;
    public GameObject CurrentSelectedLevelButton;

    /// <summary>
    /// Cleared for two seconds after a locked level is picked; Like and OnHome do nothing while it
    /// is false.
    /// </summary>
    public bool go = true;

    /// <summary>
    /// Set on an application pause so OpenFacebookPage can tell whether its first OpenURL took the
    /// user out of the app.
    /// </summary>
    private bool leftApp;

    private bool soundcheck;


    void Awake()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
        }
    }


    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1 && Application.internetReachability != NetworkReachability.NotReachable)
        {

        }
        GUIManager.FirstTimeRun = false;
        ScreenNumber = 0;
        // Only page 0's indicator stays on, matching ScreenNumber 0.
        ScreenSprites[1].enabled = false;
        ScreenSprites[2].enabled = false;
        ScreenSprites[3].enabled = false;

        // Keys are 1-based, so slot i reads StarLevel(i+1) and slot 0 holds StarLevel1; a missing
        // key gives 0.
        levelStars = new int[33];
        levelIcons = new string[33];
        for (int i = 0; i < levelStars.Length; i++)
        {

            levelStars[i] = PlayerPrefs.GetInt("StarLevel" + (i + 1), 0);
            levelIcons[i] = (i + 1).ToString();


        }
        // Must exist before GetLevelDetails, which fills it to its own length.
        levelLockFlag = new int[33];
        GetLevelDetails();
    }
    /// <summary>
    /// Each call adds a fresh set of buttons under UIGrid, because DrawLevelButtons never removes
    /// earlier ones.
    /// </summary>
    public void GetLevelDetails()
    {
        for (int i = 0; i < levelLockFlag.Length; i++)
        {
            levelLockFlag[i] = PlayerPrefs.GetInt("Level" + (i + 1), 0);

        }
        // Level 1 is always playable, whatever was saved.
        levelLockFlag[0] = 1;
        StartCoroutine("DrawLevelButtons");
    }

    public IEnumerator DrawLevelButtons()
    {

        // Get pos from leftmost border of the grid.
        Vector3 pos = new Vector3(-0.5687631f, 0.5f, 0);

        // levelIcons.Length (33) sets the button count, so levelLockFlag and levelStars must be at
        // least as long.
        for (int i = 0; i < levelIcons.Length; i++)
        {
            // Instantiate button from existing prefab.
            // Note: you must assign a prefab as a <GameObject> in the Inspector.
            var parent = GameObject.Find("UIGrid");
            // Adds an instance of the button prefab under the object named UIGrid.
            var child = NGUITools.AddChild(parent, button);
            child.name = string.Format("item {0}", i);
            child.transform.localPosition = pos;

            if (levelLockFlag[i] == 0)
            {
                foreach (Transform bg in child.transform)
                {
                    // The bare index becomes the child's name, so level 5 gets 4, which
                    // SelectLevel reads back with int.Parse.
                    bg.gameObject.name = string.Format("{0}", i);

                    // The next button goes one collider width plus a 0.2 gap to the right, once
                    // per child of the button.
                    pos.x += bg.gameObject.GetComponent<Collider>().bounds.size.x + 0.2f;

                    foreach (Transform tr in bg)
                    {
                        if (tr.gameObject.name == "Background")
                        {
                            // Locked levels show the lock sprite and an empty label.
                            tr.gameObject.GetComponent<UISprite>().spriteName = LockSprite.spriteName;
                        }
                        if (tr.gameObject.name == "Label")
                        {
                            tr.gameObject.GetComponent<UILabel>().text = string.Empty;
                        }
                    }
                }
            }
            else
            {

                foreach (Transform bg in child.transform)
                {
                    bg.gameObject.name = string.Format("{0}", i);

                    pos.x += bg.gameObject.GetComponent<Collider>().bounds.size.x + 0.2f;

                    foreach (Transform tr in bg)
                    {
                        if (tr.gameObject.name == "Background")
                        {
                            // A stored value of 3 needs stars to hold at least four sprites.
                            tr.gameObject.GetComponent<UISprite>().spriteName = stars[levelStars[i]].spriteName;
                        }
                        if (tr.gameObject.name == "Label")
                        {
                            tr.gameObject.GetComponent<UILabel>().text = (i + 1).ToString();
                        }
                    }

                }
            }
            // After every third button the position moves down a row, and after every ninth it
            // moves to a new page column at x 2.5, 5 or 7.5. This gives three pages of 3x3, then a
            // last page of two rows that starts after i = 26, with level 28.
            switch (i)
            {

                case 2:
                    pos.x = -0.5687631f;
                    pos.y = 0.05f;
                    break;
                case 5:
                    pos.x = -0.5687631f;
                    pos.y = -0.3768913f;
                    break;
                case 8:
                    pos.x = 2.5f;
                    pos.y = 0.5f;
                    break;
                case 11:
                    pos.x = 2.5f;
                    pos.y = 0.05f;
                    break;
                case 14:
                    pos.x = 2.5f;
                    pos.y = -0.3768913f;
                    break;
                case 17:
                    pos.x = 5;
                    pos.y = 0.5f;
                    break;
                case 20:
                    pos.x = 5;
                    pos.y = 0.05f;
                    break;
                case 23:
                    pos.x = 5;
                    pos.y = -0.3768913f;
                    break;
                case 26:
                    pos.x = 7.5f;
                    pos.y = 0.5f;
                    break;
                case 29:
                    pos.x = 7.5f;
                    pos.y = 0.05f;
                    break;
                case 32:
                    pos.x = 7.5f;
                    pos.y = -0.3768913f;
                    break;
            }

        }
        yield return new WaitForEndOfFrame();
        StopCoroutine("DrawLevelButtons");
    }
    /// <summary>
    /// Invoked two seconds after a locked pick to reopen the go gate.
    /// </summary>
    public void gotrue()
    {

        go = true;
    }

    private void SelectLevel(GameObject button)
    {
        // The name is the index string set in DrawLevelButtons, so 4 checks levelLockFlag[4].
        selectedLevel = int.Parse(button.name);
        Debug.Log(DateTime.Now);
        if (levelLockFlag[selectedLevel] == 1)
        {



            // Gameplay scenes start at build index 2, so selectedLevel = 0 loads scene 2. Index 0 is
            // home and index 1 is the main menu.
            Application.LoadLevel(selectedLevel + 2);

        }
        else
        {


            // Turns off the collider on the first child of each grid item so no level can be
            // picked while the prompt is up; unlock turns them back on.
            for (int k = 0; k < Grid.transform.childCount; k++)
            {
                Grid.transform.GetChild(k).transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            // Asks the AdManager on the object named ADS1 for a rewarded yes/no prompt.
            GameObject.Find("ADS1").GetComponent<AdManager>().ShowRewardedYesNo();
            go = false;
            Invoke("gotrue", 2);
            // The name is stored and then looked up again, so CurrentButton is the first scene
            // object with that name.
            PlayerPrefs.SetString("CurrentButtonName", button.name);
            CurrentButton = GameObject.Find(PlayerPrefs.GetString("CurrentButtonName"));
            Debug.Log("CurrentButton" + CurrentButton);

            // go was set false just above, so this branch runs on every locked pick.
            if (!go)
            {
                // "CurrentButtonName" holds the picked button's name, stored above.
                CurrentButton = GameObject.Find(PlayerPrefs.GetString("CurrentButtonName"));

                CurrentSelectedLevelButton = CurrentButton;

                // Colliders come back after one second, before the two-second go gate reopens.
                StartCoroutine(unlock(CurrentButton));
                Debug.Log("invokeeeeeeeeeee");
            }


            string[] buttonsArray = { "Watch", "Cancel" };
        }


    }

    /// <summary>
    /// Waits one second, then re-enables every grid item's collider; the argument is only logged.
    /// </summary>
    IEnumerator unlock(GameObject CurrentButton)
    {
        yield return new WaitForSeconds(1);
        Debug.Log("level unlock name" + CurrentButton.name);
        for (int k = 0; k < Grid.transform.childCount; k++)
        {
            Grid.transform.GetChild(k).transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
        }

    }



    private void Like()
    {
        // Does nothing while go is false.
        if (go) {
            Application.OpenURL("https://fb.me/ExampleGamePage");
        }
    }

    /// <summary>
    /// Opens one address and waits a second. The second address opens only if OnApplicationPause
    /// did not fire in between; otherwise the flag is just cleared.
    /// </summary>
    IEnumerator OpenFacebookPage()
    {
        Application.OpenURL("");
        yield return new WaitForSeconds(1);
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("");
        }

        StopCoroutine("OpenFacebookPage");
    }

    /// <summary>
    /// Any pause callback marks that the app was left.
    /// </summary>
    void OnApplicationPause()
    {
        leftApp = true;

    }



    /// <summary>
    /// Advances one page, capped at 3, and slides the grid left about 497 units per page: x -478
    /// for page 1, -975 for 2 and -1471 for 3.
    /// </summary>
    private void OnNext()
    {
        if (ScreenNumber < 3)
        {
            ScreenNumber++;
        }
        if (ScreenNumber == 1)
        {
            ScreenSprites[0].enabled = false;
            ScreenSprites[1].enabled = true;
            ScreenSprites[2].enabled = false;
            ScreenSprites[3].enabled = false;
            Grid.transform.localPosition = new Vector3(-478, -2.5f, 0);
        }
        else if (ScreenNumber == 2)
        {
            ScreenSprites[0].enabled = false;
            ScreenSprites[1].enabled = false;
            ScreenSprites[2].enabled = true;
            ScreenSprites[3].enabled = false;
            Grid.transform.localPosition = new Vector3(-975, -2.5f, 0);
        }
        else if (ScreenNumber == 3)
        {
            ScreenSprites[0].enabled = false;
            ScreenSprites[1].enabled = false;
            ScreenSprites[2].enabled = false;
            ScreenSprites[3].enabled = true;
            Grid.transform.localPosition = new Vector3(-1471, -2.5f, 0);
        }
    }

    /// <summary>
    /// Steps back one page, down to 0. Mathf.Lerp clamps t to 0..1 and Time.time counts seconds
    /// since startup, so after the first second each branch lands on its end value, such as x 133
    /// for page 0.
    /// </summary>
    private void OnPrevious()
    {
        if (ScreenNumber > 0)
        {
            ScreenNumber--;
        }
        if (ScreenNumber == 0)
        {
            ScreenSprites[0].enabled = true;
            ScreenSprites[1].enabled = false;
            ScreenSprites[2].enabled = false;
            ScreenSprites[3].enabled = false;
            Grid.transform.localPosition = new Vector3(Mathf.Lerp(-478, 133, Time.time), -2.5f, 0);
        }
        else if (ScreenNumber == 1)
        {
            ScreenSprites[0].enabled = false;
            ScreenSprites[1].enabled = true;
            ScreenSprites[2].enabled = false;
            ScreenSprites[3].enabled = false;
            Grid.transform.localPosition = new Vector3(Mathf.Lerp(-975, -478, Time.time), -2.5f, 0);
        }

        else if (ScreenNumber == 2)
        {

            ScreenSprites[0].enabled = false;
            ScreenSprites[1].enabled = false;
            ScreenSprites[2].enabled = true;
            ScreenSprites[3].enabled = false;

            Grid.transform.localPosition = new Vector3(Mathf.Lerp(-1471, -975, Time.time), -2.5f, 0);
        }




    }

    /// <summary>
    /// Loads scene 0 only while go is true.
    /// </summary>
    private void OnHome()
    {
        if (go)
        {
            Application.LoadLevel(0);

        }

    }

    /// <summary>
    /// Each frame, SOUND 1 starts the AudioSource if it is idle, 0 stops it, and any other value
    /// leaves it as it is.
    /// </summary>
    void LateUpdate()
    {
        if (PlayerPrefs.GetInt("SOUND") == 1 && !GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Play();
        else if (PlayerPrefs.GetInt("SOUND") == 0)
            GetComponent<AudioSource>().Stop();
    }

    private void OnEnable()
    {
    }
    void OnDisable()
    {
    }



    void alertButtonClicked(string text)
    {

        if (text == "Watch")
        {

        }
        else if (text == "Cancel")
        {

        }

    }

}
