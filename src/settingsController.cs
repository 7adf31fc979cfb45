/*
 * Builds and runs the settings popup. Awake turns off the colliders of every object tagged
 * "button" so the screen behind cannot be clicked. It then fills the localized labels from the
 * stored ObscuredPrefs values and wires each tk2d button to a private method of this class by name
 * through SendMessage. The toggles flip a stored bool, relabel the button, save, and apply the
 * effect at once. Close, Language and Statistic slide the panel up, put btnSettings back under
 * "UI", and destroy this object; Language and Statistic also spawn another menu from Resources.
 * The username popup is a nested flow: CoUsernameMenu opens it, SaveUserName stores the name, and
 * CoRemoveUsernameMenu closes it, all sharing the usernameMenu field.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Text.RegularExpressions;


public class settingsController : MonoBehaviour
{

    public GameObject btnSound;

    public GameObject btnMusic;

    public GameObject btnTutorial;

    public GameObject btnClose;

    public GameObject btnMoreGames;

    public GameObject btnDeleteSave;

    public GameObject btnStatistic;

    public GameObject btnUsername;

    public GameObject btnEnergy;

    public GameObject btnLanguage;

    public TMPro.TMP_Text topText;


    /// <summary>
    /// Popup spawned by CoUsernameMenu and destroyed by CoRemoveUsernameMenu; UpdateInputText and
    /// SaveUserName read its TextInput child, so they only work while the popup exists.
    /// </summary>
    private GameObject usernameMenu;
    /// <summary>
    /// Latest text from the popup's input, kept current by UpdateInputText and read again by
    /// SaveUserName before saving.
    /// </summary>
    private string usernameInput;
    /// <summary>
    /// Stored name read when the popup opens; SaveUserName falls back to it when the input has no
    /// ASCII letter or digit.
    /// </summary>
    private string oldUsername;

    /// <summary>
    /// Parent of the panel's contents, moved down by 200 units on the iPhone X layout in Awake.
    /// </summary>
    public Transform contentAnchor;

    /// <summary>
    /// Background sprite, made 200 units taller in the same iPhone X case so it still covers the
    /// shifted content.
    /// </summary>
    public tk2dSlicedSprite bg;



    void Awake()
    {

        // CoClose turns these colliders back on; Language and Statistic do not, and leave that to
        // the menu they open.
        var gameObjects = GameObject.FindGameObjectsWithTag("button");
        foreach (var button in gameObjects)
        {
            button.GetComponent<BoxCollider>().enabled = false;
        }

        // The panel is renamed, so other code can find it by the name "settingsMenu".
        gameObject.name = "settingsMenu";

        //set text
        topText.SetText(I2.Loc.ScriptLocalization.Get("settings.toptext"));
        btnTutorial.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.tutorial");

        string textSound = string.Empty;
        string textMusic = string.Empty;

        // Labels show the stored state, so a value toggled in an earlier session appears correctly
        // here.
        if (ObscuredPrefs.GetBool("sound"))
        {
            textSound = I2.Loc.ScriptLocalization.Get("settings.soundon");
        }
        else
        {
            textSound = I2.Loc.ScriptLocalization.Get("settings.soundoff");
        }

        if (ObscuredPrefs.GetBool("music"))
        {
            textMusic = I2.Loc.ScriptLocalization.Get("settings.musicon");
        }
        else
        {
            textMusic = I2.Loc.ScriptLocalization.Get("settings.musicoff");
        }

        btnSound.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = textSound;
        btnMusic.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = textMusic;
        btnDeleteSave.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.deletesave");
        btnStatistic.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.statistic");

        if (ObscuredPrefs.GetBool("energySave"))
        {
            btnEnergy.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.energy.on");
        }
        else
        {
            btnEnergy.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.energy.off");
        }

        //add events
        btnSound.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        // tk2dUIItem calls the named method on the target through SendMessage, so the methods can
        // stay private, but renaming one silently breaks its button.
        btnSound.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "ToggleSound";

        btnMusic.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnMusic.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "ToggleMusic";

        btnClose.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnClose.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "Close";

        btnTutorial.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnTutorial.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartTutorial";

        btnMoreGames.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnMoreGames.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "MoreGames";

        btnDeleteSave.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnDeleteSave.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "DeleteSave";

        btnStatistic.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnStatistic.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "Statistic";

        btnEnergy.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnEnergy.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "ToggleEnergy";


        btnLanguage.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        btnLanguage.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "Language";
        btnLanguage.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("language.toptext");

        //when a username is set keep btnUsername, otherwise deactivate it
        if (!String.IsNullOrEmpty(ObscuredPrefs.GetString("username")))
        {
            btnUsername.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.username");
            btnUsername.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
            btnUsername.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "ChangeUsername";
        } else
        {
            // With no saved name the username button is hidden and the energy button moves to x 0,
            // keeping its y and z.
            btnUsername.SetActive(false);
            btnEnergy.transform.localPosition = new Vector3(0.0f, btnEnergy.transform.localPosition.y, btnEnergy.transform.localPosition.z);
        }


        if (UIUtility.GetIphoneType() == UIUtility.iPhoneType.iphonex)
        {
            contentAnchor.transform.localPosition = new Vector3(contentAnchor.transform.localPosition.x, contentAnchor.transform.localPosition.y - 200.0f, contentAnchor.transform.localPosition.z);
            bg.dimensions = new Vector2(bg.dimensions.x, bg.dimensions.y + 200.0f);
        }

        // Awake returns at once; the slide-in and smoke puffs run over the next second or so in
        // CoDisplay.
        StartCoroutine(CoDisplay());
    }

    private void ToggleEnergy()
    {
        if (ObscuredPrefs.GetBool("energySave"))
        {
            btnEnergy.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.energy.off");
            ObscuredPrefs.SetBool("energySave", false);
            ObscuredPrefs.Save();
            // Energy saving caps the frame rate at 30 and turning it off restores 60; the change
            // takes effect immediately, not only on the next launch.
            Application.targetFrameRate = 60;
        }
        else
        {
            btnEnergy.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.energy.on");
            ObscuredPrefs.SetBool("energySave", true);
            ObscuredPrefs.Save();
            Application.targetFrameRate = 30;
        }
    }

    private void ToggleSound()
    {
        if (ObscuredPrefs.GetBool("sound"))
        {
            btnSound.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.soundoff");
            ObscuredPrefs.SetBool("sound", false);
            ObscuredPrefs.Save();
            // The Sound category is muted by volume 0 rather than stopped, and set back to full
            // volume 1.0 when turned on again.
            AudioController.SetCategoryVolume("Sound", 0.0f);
        }
        else
        {
            btnSound.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.soundon");
            ObscuredPrefs.SetBool("sound", true);
            ObscuredPrefs.Save();
            AudioController.SetCategoryVolume("Sound", 1.0f);
        }
    }


    private void ToggleMusic()
    {
        if (ObscuredPrefs.GetBool("music"))
        {
            btnMusic.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.musicoff");
            ObscuredPrefs.SetBool("music", false);
            ObscuredPrefs.Save();
            // Each of these three objects must exist in the scene with a sharedAudio component, or
            // GameObject.Find returns null and this line throws. Turning music on only fades
            // TaverneAtmo back in, not all three.
            GameObject.Find("Intro").GetComponent<sharedAudio>().FadeOut();
            GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeOut();
            GameObject.Find("MusicGame").GetComponent<sharedAudio>().FadeOut();

        }
        else
        {
            btnMusic.transform.Find("text").gameObject.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("settings.musicon");
            ObscuredPrefs.SetBool("music", true);
            ObscuredPrefs.Save();
            GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeIn();
        }
    }

    public void Close()
    {
        StartCoroutine(CoClose());
    }

    IEnumerator CoClose()
    {
        // Slides the panel up to local y 1845 in 0.4 s; the wait below matches that time, so the
        // later steps run once the panel is off screen.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 1845, "islocal", true, "easeType", "easeOutQuad", "time", 0.4f));

        var gameObjects = GameObject.FindGameObjectsWithTag("button");
        foreach (var button in gameObjects)
        {
            // Background buttons come back at the start of the slide, before the panel is gone.
            button.GetComponent<BoxCollider>().enabled = true;
        }

        yield return new WaitForSeconds(0.4f);
        
        var btnSettings = GameObject.Find("btnSettings");
        btnSettings.GetComponent<BoxCollider>().enabled = true;
        btnSettings.transform.parent = GameObject.Find("UI").transform;
        // Puts btnSettings back under "UI" at local (-512, 9), keeping its z, and calls Idle on it
        // before this panel is destroyed.
        btnSettings.transform.localPosition = new Vector3(-512, 9, btnSettings.transform.localPosition.z);
        btnSettings.GetComponent<batController>().Idle();

        Destroy(this.gameObject);
    }


    void Language()
    {
        StartCoroutine(CoLanguage());
    }
    IEnumerator CoLanguage()
    {
        // Same slide-out as CoClose, but the background button colliders stay off, since another
        // menu takes this panel's place.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 1845, "islocal", true, "easeType", "easeOutQuad", "time", 0.4f));

        yield return new WaitForSeconds(0.4f);

        var btnSettings = GameObject.Find("btnSettings");
        btnSettings.transform.parent = GameObject.Find("UI").transform;
        btnSettings.transform.localPosition = new Vector3(-512, 9, btnSettings.transform.localPosition.z);
        btnSettings.GetComponent<batController>().Idle();

        var languageMenu = Instantiate(Resources.Load("languageMenu")) as GameObject;
        languageMenu.transform.parent = GameObject.Find("UI").transform;
        languageMenu.transform.localScale = new Vector3(1, 1, 1);
        // The new menu starts at local y 1854, just above the slid-out position.
        languageMenu.transform.localPosition = new Vector3(0, 1854, 0);
        languageMenu.name = "statisticMenu";

        Destroy(this.gameObject);
    }

    void Statistic()
    {
        StartCoroutine(CoStatistic());
    }


    IEnumerator CoStatistic()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 1845, "islocal", true, "easeType", "easeOutQuad", "time", 0.4f));

        yield return new WaitForSeconds(0.4f);

        var btnSettings = GameObject.Find("btnSettings");
        btnSettings.transform.parent = GameObject.Find("UI").transform;
        btnSettings.transform.localPosition = new Vector3(-512, 9, btnSettings.transform.localPosition.z);
        btnSettings.GetComponent<batController>().Idle();

        // Loaded by name from a Resources folder; if the prefab is missing, the cast gives null
        // and the next line throws.
        var statisticsMenu = Instantiate(Resources.Load("statisticMenu")) as GameObject;
        statisticsMenu.transform.parent = GameObject.Find("UI").transform;
        statisticsMenu.transform.localScale = new Vector3(1, 1, 1);
        statisticsMenu.transform.localPosition = new Vector3(0, 1854, 0);
        statisticsMenu.name = "statisticMenu";

        Destroy(this.gameObject);
    }

    private void ChangeUsername()
    {
        StartCoroutine(CoUsernameMenu());
    }

    IEnumerator CoUsernameMenu()
    {
        //deacivate buttons
        var buttons = GameObject.FindGameObjectsWithTag("settingsButton");
        foreach (var button in buttons)
        {
            button.GetComponent<BoxCollider>().enabled = false;
        }

        usernameMenu = Instantiate(Resources.Load("usernameMenu")) as GameObject;
        // Parented to "Scaler", not "UI", and placed at local y 1900 before sliding down.
        usernameMenu.transform.parent = GameObject.Find("Scaler").transform;
        usernameMenu.transform.localScale = new Vector3(1, 1, 1);
        usernameMenu.transform.localPosition = new Vector3(0, 1900, 1);
        usernameMenu.transform.Find("text").GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("daily.username");

        usernameMenu.transform.Find("TextInput").GetComponent<tk2dUITextInput>().SendMessageTarget = this.gameObject;
        usernameMenu.transform.Find("TextInput").GetComponent<tk2dUITextInput>().SendMessageOnTextChangeMethodName = "UpdateInputText";

        usernameMenu.transform.Find("button").gameObject.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
        usernameMenu.transform.Find("button").gameObject.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "SaveUserName";

        oldUsername = ObscuredPrefs.GetString("username");

        // The current name is shown in the object named "preText", found across the whole scene.
        GameObject.Find("preText").GetComponent<TMPro.TMP_Text>().text = oldUsername;
        print(GameObject.Find("preText").GetComponent<TMPro.TMP_Text>().text);

        AudioController.Play("menuAppear");

        // Bounces down to local y -960 over 1.0 s; the puffs below start 0.4 s in, during the
        // fall.
        iTween.MoveTo(usernameMenu, iTween.Hash("x", 0, "y", -960, "isLocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f));

        yield return new WaitForSeconds(0.4f);

        // Two puffs, 0.4 s apart: the first is centred at x -300 and the second at 300. The int
        // overload of Random.Range excludes its maximum, so the first lands between -500 and -101.
        for (int i = 0; i < 2; i++)
        {
            var smokePuff = Instantiate(Resources.Load("smokePuffFx")) as GameObject;
            smokePuff.transform.parent = GameObject.Find("UI").transform;
            float localX = -300;
            if (i == 1)
            {
                localX = 300;
            }
            smokePuff.transform.localPosition = new Vector3(localX + UnityEngine.Random.Range(-200, 200), -1136, 1);
            smokePuff.transform.localScale = new Vector3(1, 1, 1);
            // A fixed sorting order of 95, unlike CoDisplay, which derives the order from the
            // panel.
            smokePuff.GetComponent<SortingLayerExposed>().order = 95;
            smokePuff.GetComponent<SortingLayerExposed>().UpdateOrder();

            yield return new WaitForSeconds(0.4f);
        }

    }

    void UpdateInputText()
    {
        // Called by tk2dUITextInput through SendMessage on each text change.
        usernameInput = usernameMenu.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text;

    }

    private void SaveUserName()
    {
        // The text is read again here, so saving does not depend on UpdateInputText having run.
        usernameInput = usernameMenu.transform.Find("TextInput").gameObject.GetComponent<tk2dUITextInput>().Text;

        // Input with no letter or digit becomes the old name. If the old name is also empty,
        // nothing is saved and the popup stays open.
        if (String.IsNullOrEmpty(usernameInput) || !Regex.IsMatch(usernameInput, "[0-9a-zA-Z]"))
        {
            // The check counts only ASCII letters and digits: "äöü" falls back to the old name,
            // while " Bob 42!" is kept.
            usernameInput = oldUsername;
        }
            
        if (!String.IsNullOrEmpty(usernameInput))
        {
            print(usernameInput);
            //filter whitespace and special chars
            string s = Regex.Replace(usernameInput, @"\s+", String.Empty);
            // Whitespace and then every other non-alphanumeric character are removed: " Bob 42!"
            // becomes "Bob42!" and then "Bob42".
            s = Regex.Replace(s, @"[^0-9a-zA-Z]+", String.Empty);
            print(s);

            ObscuredPrefs.SetString("username", s);
            ObscuredPrefs.Save();

            StartCoroutine(CoRemoveUsernameMenu());
        }
    }

    IEnumerator CoRemoveUsernameMenu()
    {

        // The tween lasts 0.7 s and the wait 0.8 s, so the popup is destroyed only after it is off
        // screen.
        iTween.MoveTo(usernameMenu, iTween.Hash("y", 1900, "x", 0, "isLocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.7f));

        yield return new WaitForSeconds(0.8f);

        Destroy(usernameMenu);
        var buttons = GameObject.FindGameObjectsWithTag("settingsButton");
        foreach (var button in buttons)
        {
            button.GetComponent<BoxCollider>().enabled = true;
        }

        
    }

    void StartTutorial()
    {
        // The mode is stored and saved before the scene transition starts.
        ObscuredPrefs.SetString("gameMode", "tutorial");
        ObscuredPrefs.Save();
        StartCoroutine(CoLoadSceneGame("GameScene"));
    }


    void MoreGames()
    {
        // Opens the studio's games page in the system browser; the settings panel stays open.
        Application.OpenURL("http://www.studio.example/games/");
    }

    void DeleteSave()
    {
        // Clears the saved-game flag for each of the three modes. delveScore is lowered by one
        // only when above 1, so 3 becomes 2, while 1 or 0 stays as it is.
        ObscuredPrefs.SetBool("gameStateSavednormal", false);
        ObscuredPrefs.SetBool("gameStateSavedconstructed", false);
        ObscuredPrefs.SetBool("gameStateSaveddelve", false);
        if (ObscuredPrefs.GetInt("delveScore") > 1)
        {
            ObscuredPrefs.SetInt("delveScore", ObscuredPrefs.GetInt("delveScore") - 1);
        }

        ObscuredPrefs.Save();
    }

    IEnumerator CoLoadSceneGame(string scene)
    {
        ObscuredPrefs.SetString("levelToLoad", scene);
        ObscuredPrefs.Save();

        // The coroutine runs on the manager instance, so it keeps going even if this menu is
        // destroyed during the transition.
        SceneTransitionManager.Instance.StartCoroutine(SceneTransitionManager.Instance.CoEndScene());

        yield return null;
    }


    IEnumerator CoDisplay()
    {
        AudioController.Play("menuAppear");
        // Slides from wherever the spawner placed the panel down to local y 0 with a bounce over
        // 1.0 s.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", "easeOutBounce", "time", 1.0f));


        yield return new WaitForSeconds(0.4f);

        for (int i = 0; i < 2; i++)
        {
            var smokePuff = Instantiate(Resources.Load("smokePuffFx")) as GameObject;
            smokePuff.transform.parent = GameObject.Find("UI").transform;
            float localX = -300;
            if (i == 1)
            {
                localX = 300;
            }
            smokePuff.transform.localPosition = new Vector3(localX + UnityEngine.Random.Range(-200, 200), -1800, 1);
            smokePuff.transform.localScale = new Vector3(1, 1, 1);
            // The puff order is the panel sprite's SortingOrder plus 14, so the puffs stay 14
            // steps above the panel if its order changes.
            smokePuff.GetComponent<SortingLayerExposed>().order = this.gameObject.GetComponent<tk2dSlicedSprite>().SortingOrder + 14;
            smokePuff.GetComponent<SortingLayerExposed>().UpdateOrder();

            yield return new WaitForSeconds(0.4f);
        }
    }
}
