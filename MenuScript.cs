/*
 * Drives the main menu scene. Taps are raycast through Camera_GUI and the hit collider's name
 * picks an action in Touched, while Escape or the goBack option runs goBackFunction. isAt records
 * the screen on show (0 main, 1 mission selection, 2 options, 3 final screen) so going back knows
 * which camera animation and objects to restore. Picking a mission stores currentWeapon and a
 * Scene code in PlayerPrefs and opens the loadAsync scene, and quality choices reload the same
 * way. PlayerPrefs also holds the unlock flags, collectables, music setting and rating state shown
 * here.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MenuScript : MonoBehaviour
{
    public bool soldier;
    public int vel = 1;
    public TextMesh[] Texts;
    public GameObject mainCamera;
    public Camera Camera_GUI;
    /// <summary>
    /// Indexed by weaponNumb for the selectable missions. Index 4 is shown on the main screen,
    /// hidden when mission selection opens and shown again on the way back.
    /// </summary>
    public GameObject[] weapons;
    public GameObject[] Choosables;
    public GameObject soldierMenu;
    public GameObject forwardWeap;
    public GameObject backWeap;
    public GameObject Titles;
    /// <summary>
    /// Mission index on show in the selector. It picks the matching entries of weapons, missionSel
    /// and description, and checkFirstAndLast hides the arrow at either end.
    /// </summary>
    public int weaponNumb;
    public AudioClip buttonSound;
    public Texture[] optionsTex;
    public GameObject hittedObject;
    /// <summary>
    /// Back button states: [1] is shown for 0.1 s when a back press starts, with [0] hidden, and
    /// [0] is shown while a sub-screen is open.
    /// </summary>
    public GameObject[] goBack_renderer;
    public int isAt;
    /// <summary>
    /// Index 1 stays shown while mission selection is open, and goBackFunction restores index 0.
    /// </summary>
    public GameObject[] Campaign;
    /// <summary>
    /// Index 1 replaces index 0 for 0.1 s while the options tap is handled.
    /// </summary>
    public GameObject[] Options;
    /// <summary>
    /// Three on/off pairs, (0,1), (2,3) and (4,5), toggled by checkGraphics.
    /// </summary>
    public GameObject[] graphics;
    public GameObject Choosable;
    public GameObject[] missionSel;
    public TextMesh[] description;
    /// <summary>
    /// Two on/off pairs, (0,1) and (2,3), toggled by checkMusicVolume.
    /// </summary>
    public GameObject[] musicVolume;
    public AudioClip errorSound;
    public GameObject[] Rate;
    public GameObject finalScreen;
    public TextMesh finalScreenText;
    /// <summary>
    /// Used only as the total shown on the final screen. FinalScreen always counts the five flags
    /// One to Five, whatever this holds.
    /// </summary>
    public int totalCollectables = 5;
    public GameObject finalRating;

    public virtual void Start()
    {
        // A saved Scene code of 1 opens the final screen before the texts and music state are
        // refreshed.
        if (PlayerPrefs.GetInt("Scene") == 1)
        {
            FinalScreen();
        }
        checkTextMissions();
        checkMusicVolume();
        // GetInt returns 0 for a missing key, so a fresh install starts on quality level 0 with
        // all unlock and collectable flags cleared, and FirstTime is then set so this runs once.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            Debug.Log("First time playing");
            PlayerPrefs.SetInt("FirstTime", 1);
            QualitySettings.SetQualityLevel(0, false);
            RestartConfigs();
        }
    }

    public virtual void FinalScreen()
    {
        // Counts the collectable flags that equal 1, e.g. One and Four set gives 2, shown as 2/5
        // with the default total.
        int collected = 0;
        if (PlayerPrefs.GetInt("One") == 1)
        {
            collected++;
        }
        if (PlayerPrefs.GetInt("Two") == 1)
        {
            collected++;
        }
        if (PlayerPrefs.GetInt("Three") == 1)
        {
            collected++;
        }
        if (PlayerPrefs.GetInt("Four") == 1)
        {
            collected++;
        }
        if (PlayerPrefs.GetInt("Five") == 1)
        {
            collected++;
        }
        this.mainCamera.animation.Play("three");
        goBack_renderer[0].SetActive(true);
        goBack_renderer[1].SetActive(false);
        // isAt 3 makes Escape close this screen through goBackFunction's isAt 3 branch.
        isAt = 3;
        finalScreen.SetActive(true);
        // The rating button stays hidden once Rated has been set by a store visit.
        if (PlayerPrefs.GetInt("Rated") == 1)
        {
            finalRating.SetActive(false);
        }
        // The text ends in "collected/totalCollectables".
        finalScreenText.text = "Elite Soldier is still in open beta. The next updates will bring new content,\nnew maps, weapons, game modes and more! Please, rate us on the store and, \ngive us your opinion and share with your friends.\n Thank you for your time!\n\n\n Collectables: " + collected + "/" + totalCollectables;
        // Resetting Scene to 0 keeps the next menu start from reopening this screen.
        PlayerPrefs.SetInt("Scene", 0);
    }

    public virtual void checkTextMissions()
    {
        description[weaponNumb].text = "YOUR MISSION IS TO INFILTRATE\nAND DESTROY EVERY RADIO\nTOWER YOU FIND.";
        // Description 3 always keeps the not-available text.
        description[3].text = "This mission will be avaliable \non future updates.";
        // The unlock flags Second and Third swap in the real briefings for missions 1 and 2.
        if (PlayerPrefs.GetInt("Second") == 1)
        {
            description[1].text = "GET UP AND FIND A WAY OUT!";
        }
        if (PlayerPrefs.GetInt("Third") == 1)
        {
            description[2].text = "IT'S ACTION TIME! GET OUT OF \nTHERE!";
        }
    }

    public virtual void Soldier()
    {
        // Loops the run clip. With soldier set, Update also moves the object forward one unit per
        // second in its own space.
        gameObject.animation["demo_combat_run"].wrapMode = WrapMode.Loop;
        gameObject.animation.Play("demo_combat_run");
    }

    public virtual void Menu()
    {
    }

    public virtual void Update()
    {
        RaycastHit raycastHit = default(RaycastHit);
        if (soldier)
        {
            transform.Translate(Vector3.forward * Time.deltaTime);
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera_GUI.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out raycastHit))
            {
                // The hit object is kept in hittedObject and its name selects the option in
                // Touched.
                hittedObject = raycastHit.collider.gameObject;
                StartCoroutine_Auto(Touched(raycastHit.collider.name));
            }
        }
        // Escape runs the same back routine as the on-screen goBack option.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine_Auto(goBackFunction());
        }
    }

    public virtual IEnumerator goBackFunction()
    {
        // Shows the pressed back button and plays the click for 0.1 s, then undoes the current
        // screen according to isAt and finally returns to the main options.
        goBack_renderer[1].SetActive(true);
        goBack_renderer[0].SetActive(false);
        gameObject.audio.Play();
        yield return new WaitForSeconds(0.1f);
        if (isAt == 1)
        {
            goBack_renderer[0].SetActive(true);
            // Starting at the clip's end with speed -1 plays the camera transition backwards to
            // the main view. The wait below lasts the clip's full length, e.g. 2 s for a 2 s clip.
            mainCamera.animation["transitionMenuCamera"].time = mainCamera.animation["transitionMenuCamera"].length;
            mainCamera.animation["transitionMenuCamera"].speed = -1f;
            mainCamera.animation.Play("transitionMenuCamera");
            Choosables[1].SetActive(false);
            Choosables[0].SetActive(true);
            soldierMenu.SetActive(true);
            weapons[weaponNumb].SetActive(false);
            goBack_renderer[0].SetActive(false);
            goBack_renderer[1].SetActive(false);
            Campaign[0].SetActive(true);
            Campaign[1].SetActive(false);
            weapons[4].SetActive(true);
            yield return new WaitForSeconds(mainCamera.animation["transitionMenuCamera"].length);
        }
        if (isAt == 2)
        {
            Choosables[0].SetActive(true);
            soldierMenu.SetActive(true);
            goBack_renderer[0].SetActive(false);
            goBack_renderer[1].SetActive(false);
            Choosables[1].SetActive(false);
            mainCamera.animation.Play("two");
        }
        if (isAt == 3)
        {
            goBack_renderer[0].SetActive(true);
            mainCamera.animation.Play("two");
            finalScreen.SetActive(false);
            goBack_renderer[0].SetActive(false);
            goBack_renderer[1].SetActive(false);
        }
        // This reset runs for every isAt, including 0, so Escape on the main screen replays
        // firstOptions and lets the pressed back button go.
        isAt = 0;
        goBack_renderer[1].SetActive(false);
        // firstOptions is rewound to 0 and played forward, the reverse of what Campaign does, so
        // the main options animate back in.
        Choosable.animation["firstOptions"].time = 0f;
        Choosable.animation["firstOptions"].speed = 1f;
        Choosable.animation.Play("firstOptions");
    }

    public virtual IEnumerator Touched(string optionTouched)
    {
        // buttonSound is set first so every branch that calls Play uses it, while locked choices
        // swap in errorSound before playing. Each branch tests a different name, so at most one
        // runs.
        this.audio.clip = this.buttonSound;
        if (optionTouched == "Campaign")
        {
            Campaign[0].SetActive(false);
            Campaign[1].SetActive(true);
            gameObject.audio.Play();
            yield return new WaitForSeconds(0.1f);
            // Plays firstOptions backwards at double speed from its end to hide the main options.
            Choosable.animation["firstOptions"].time = Choosable.animation["firstOptions"].length;
            Choosable.animation["firstOptions"].speed = -2f;
            Choosable.animation.Play("firstOptions");
            // Hides whatever index was on show and resets the selector to mission 0.
            missionSel[weaponNumb].SetActive(false);
            weapons[weaponNumb].SetActive(false);
            weaponNumb = 0;
            weapons[weaponNumb].SetActive(true);
            missionSel[weaponNumb].SetActive(true);
            checkFirstAndLast();
            mainCamera.animation["transitionMenuCamera"].time = 0f;
            mainCamera.animation["transitionMenuCamera"].speed = 1f;
            mainCamera.animation.CrossFade("transitionMenuCamera");
            soldierMenu.animation.CrossFade("combat_idle");
            isAt = 1;
            weapons[4].SetActive(false);
            weapons[weaponNumb].SetActive(true);
            forwardWeap.SetActive(true);
            yield return new WaitForSeconds(mainCamera.animation["transitionMenuCamera"].length);
            // The back button only appears after the camera transition has finished.
            goBack_renderer[0].SetActive(true);
            yield break;
        }
        if (optionTouched == "Zombies")
        {
            gameObject.audio.Play();
            // Flashes Rate[1], opens the store page and sets Rated to 1. This later hides
            // finalRating on the final screen and skips the rating prompt in LevelLoader.
            Rate[0].SetActive(false);
            Rate[1].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.elitesoldier");
            Rate[1].SetActive(false);
            Rate[0].SetActive(true);
            PlayerPrefs.SetInt("Rated", 1);
        }
        if (optionTouched == "Options")
        {
            // isAt 2 lets goBackFunction close the options through its isAt 2 branch.
            isAt = 2;
            gameObject.audio.Play();
            Options[0].SetActive(false);
            Options[1].SetActive(true);
            yield return new WaitForSeconds(0.1f);
            goBack_renderer[0].SetActive(true);
            mainCamera.animation.Play("one");
            Choosables[0].SetActive(false);
            soldierMenu.SetActive(false);
            Options[0].SetActive(true);
            Options[1].SetActive(false);
            Choosables[1].SetActive(true);
            // Refreshes both toggle sets so they match the current quality level and MusicVolume.
            checkGraphics();
            checkMusicVolume();
            yield break;
        }
        if (optionTouched == "goForward_weapons")
        {
            gameObject.audio.Play();
            weapons[weaponNumb].SetActive(false);
            missionSel[weaponNumb].SetActive(false);
            // checkFirstAndLast hides the forward arrow at index 3 and the back arrow at 0, so
            // stepping by one stays within that range.
            weaponNumb++;
            weapons[weaponNumb].SetActive(true);
            missionSel[weaponNumb].SetActive(true);
            // Mission 2 gets the aiming idle pose, and every other index gets the plain idle pose.
            checkTank();
            checkFirstAndLast();
            yield break;
        }
        if (optionTouched == "goBack_weapons")
        {
            gameObject.audio.Play();
            weapons[weaponNumb].SetActive(false);
            missionSel[weaponNumb].SetActive(false);
            weaponNumb--;
            weapons[weaponNumb].SetActive(true);
            missionSel[weaponNumb].SetActive(true);
            checkTank();
            checkFirstAndLast();
            yield break;
        }
        if (optionTouched == "1911")
        {
            // Mission 0 is always open. Choosing it clears the unlock and collectable flags
            // through RestartConfigs, then stores the weapon and Scene 101 before loadAsync opens.
            RestartConfigs();
            gameObject.audio.Play();
            PlayerPrefs.SetString("currentWeapon", optionTouched);
            PlayerPrefs.SetInt("Scene", 101);
            Application.LoadLevel("loadAsync");
            yield break;
        }
        if (optionTouched == "m4a1")
        {
            // Locked until Second is 1: the error sound plays and nothing loads.
            if (PlayerPrefs.GetInt("Second") == 0)
            {
                this.audio.clip = errorSound;
                gameObject.audio.Play();
                yield break;
            }
            gameObject.audio.Play();
            PlayerPrefs.SetString("currentWeapon", optionTouched);
            PlayerPrefs.SetInt("Scene", 201);
            Application.LoadLevel("loadAsync");
            yield break;
        }
        if (optionTouched == "tank")
        {
            // Locked until Third is 1, in the same way as m4a1.
            if (PlayerPrefs.GetInt("Third") == 0)
            {
                this.audio.clip = errorSound;
                gameObject.audio.Play();
                yield break;
            }
            gameObject.audio.Play();
            PlayerPrefs.SetString("currentWeapon", optionTouched);
            PlayerPrefs.SetInt("Scene", 301);
            Application.LoadLevel("loadAsync");
            yield break;
        }
        if (optionTouched == "m1897")
        {
            // Always answers with the error sound and never loads a level.
            this.audio.clip = errorSound;
            gameObject.audio.Play();
            yield break;
        }
        if (optionTouched == "goBack")
        {
            StartCoroutine_Auto(goBackFunction());
        }
        if (optionTouched == "Low")
        {
            gameObject.audio.Play();
            // Low, Medium and High set quality levels 0, 3 and 5. Each then stores Scene 0 and
            // reopens through loadAsync, so the next menu start does not open the final screen.
            QualitySettings.SetQualityLevel(0, false);
            yield return new WaitForSeconds(0.1f);
            checkGraphics();
            PlayerPrefs.SetInt("Scene", 0);
            Application.LoadLevel("loadAsync");
        }
        if (optionTouched == "Medium")
        {
            gameObject.audio.Play();
            QualitySettings.SetQualityLevel(3, false);
            yield return new WaitForSeconds(0.1f);
            checkGraphics();
            PlayerPrefs.SetInt("Scene", 0);
            Application.LoadLevel("loadAsync");
        }
        if (optionTouched == "High")
        {
            gameObject.audio.Play();
            QualitySettings.SetQualityLevel(5, false);
            yield return new WaitForSeconds(0.1f);
            checkGraphics();
            PlayerPrefs.SetInt("Scene", 0);
            Application.LoadLevel("loadAsync");
        }
        if (optionTouched == "YesVolume")
        {
            // MusicVolume 0 means music on at full volume, and 1 means muted, as checkMusicVolume
            // reads it.
            PlayerPrefs.SetInt("MusicVolume", 0);
            checkMusicVolume();
        }
        if (optionTouched == "NoVolume")
        {
            PlayerPrefs.SetInt("MusicVolume", 1);
            checkMusicVolume();
        }
    }

    public virtual void RestartConfigs()
    {
        // Clears the two mission unlock flags and the five collectable flags. It runs on first
        // start and whenever mission 0 is chosen.
        PlayerPrefs.SetInt("Second", 0);
        PlayerPrefs.SetInt("Third", 0);
        PlayerPrefs.SetInt("One", 0);
        PlayerPrefs.SetInt("Two", 0);
        PlayerPrefs.SetInt("Three", 0);
        PlayerPrefs.SetInt("Four", 0);
        PlayerPrefs.SetInt("Five", 0);
    }

    public virtual void checkMusicVolume()
    {
        // A missing key reads as 0, so music defaults to on.
        int musicSetting = PlayerPrefs.GetInt("MusicVolume");
        if (musicSetting == 0)
        {
            // Setting 0 shows [1] and [2], setting 1 shows [0] and [3], and any other value
            // changes nothing.
            musicVolume[0].SetActive(false);
            musicVolume[1].SetActive(true);
            musicVolume[2].SetActive(true);
            musicVolume[3].SetActive(false);
            this.mainCamera.audio.volume = 1f;
            // Play is skipped while the music is already playing, so refreshing the toggles
            // doesn't restart the track.
            if (this.mainCamera.audio.isPlaying)
            {
                return;
            }
            this.mainCamera.audio.Play();
        }
        if (musicSetting == 1)
        {
            musicVolume[0].SetActive(true);
            musicVolume[1].SetActive(false);
            musicVolume[2].SetActive(false);
            musicVolume[3].SetActive(true);
            this.mainCamera.audio.volume = 0f;
        }
    }

    public virtual void checkTank()
    {
        if (weaponNumb == 2)
        {
            soldierMenu.animation.CrossFade("combat_idle_aim");
        }
        if (weaponNumb != 2)
        {
            soldierMenu.animation.CrossFade("combat_idle");
        }
    }

    public virtual void checkGraphics()
    {
        int qualityLevel = QualitySettings.GetQualityLevel();
        Debug.Log(qualityLevel);
        // Quality 0, 3 or 5 shows graphics[1], [3] or [5] and hides its partner, while the other
        // two pairs show their even entry. Any other level leaves the toggles unchanged.
        if (qualityLevel == 0)
        {
            graphics[0].SetActive(false);
            graphics[1].SetActive(true);
            graphics[2].SetActive(true);
            graphics[3].SetActive(false);
            graphics[4].SetActive(true);
            graphics[5].SetActive(false);
        }
        if (qualityLevel == 3)
        {
            graphics[0].SetActive(true);
            graphics[1].SetActive(false);
            graphics[2].SetActive(false);
            graphics[3].SetActive(true);
            graphics[4].SetActive(true);
            graphics[5].SetActive(false);
        }
        if (qualityLevel == 5)
        {
            graphics[0].SetActive(true);
            graphics[1].SetActive(false);
            graphics[2].SetActive(true);
            graphics[3].SetActive(false);
            graphics[4].SetActive(false);
            graphics[5].SetActive(true);
        }
    }

    public virtual void checkFirstAndLast()
    {
        // At 3 only the forward arrow is hidden and at 0 only the back arrow. Indices 1 and 2 show
        // both, so stepping from 0 to 1 brings the back arrow back.
        if (weaponNumb >= 3)
        {
            forwardWeap.SetActive(false);
        }
        else if (weaponNumb <= 0)
        {
            backWeap.SetActive(false);
        }
        else if (weaponNumb > 0 && weaponNumb < 3)
        {
            backWeap.SetActive(true);
            forwardWeap.SetActive(true);
        }
    }

    public virtual void Main()
    {
    }
}
