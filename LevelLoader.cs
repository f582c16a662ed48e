/*
 * Runs once when the scene starts: it reads the saved Scene code, picks the level to open and, for
 * mission codes, stores the matching currentWeapon, then loads that level at once. For Mission 02
 * and 03, while Rated is still 0, it shows the rating prompt and stops there instead. Update then
 * raycasts taps through Camera_GUI, and Touched handles the prompt's buttons, which do the load.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Only codes 101, 201, 301 and 401 change this, so any other Scene code, including the 0 that
    /// PlayerPrefs returns for a missing key, loads Menu.
    /// </summary>
    public string levelName = "Menu";
    public GameObject rateUs;
    public GameObject Canvas;
    public GameObject loadingCamera;
    public Camera Camera_GUI;
    public AudioClip buttonSound;

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("Scene") == 0 || PlayerPrefs.GetInt("Scene") == 1)
        {
            levelName = "Menu";
        }
        if (PlayerPrefs.GetInt("Scene") == 0 || PlayerPrefs.GetInt("Scene") == 1)
        {
            levelName = "Menu";
        }
        // Each mission code names a level and the weapon it starts with, e.g. 201 gives Mission 02
        // with m4a1.
        if (PlayerPrefs.GetInt("Scene") == 101)
        {
            PlayerPrefs.SetString("currentWeapon", "1911");
            levelName = "Mission 01";
        }
        if (PlayerPrefs.GetInt("Scene") == 201)
        {
            PlayerPrefs.SetString("currentWeapon", "m4a1");
            levelName = "Mission 02";
        }
        if (PlayerPrefs.GetInt("Scene") == 301)
        {
            PlayerPrefs.SetString("currentWeapon", "tank");
            levelName = "Mission 03";
        }
        if (PlayerPrefs.GetInt("Scene") == 401)
        {
            levelName = "Mission 04";
            PlayerPrefs.SetString("currentWeapon", "hand");
        }
        // Example: Scene 301 with Rated 0 turns on the prompt and returns, so LoadLevel below is
        // skipped until a prompt button is tapped.
        if (levelName == "Mission 02" || levelName == "Mission 03")
        {
            if (PlayerPrefs.GetInt("Rated") == 0)
            {
                RateUs();
                return;
            }
        }
        Application.LoadLevel(levelName);
    }

    public virtual void Update()
    {
        RaycastHit raycastHit = default(RaycastHit);
        if (Input.GetMouseButtonDown(0))
        {
            // A click only counts if the ray from Camera_GUI hits a collider, and that collider's
            // name becomes the option passed to Touched.
            Ray ray = Camera_GUI.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out raycastHit))
            {
                StartCoroutine_Auto(Touched(raycastHit.collider.name));
            }
        }
    }

    public virtual IEnumerator Touched(string optionTouched)
    {
        this.audio.clip = buttonSound;
        gameObject.audio.Play();
        // Here YesVolume and NoVolume are the rating prompt's buttons. Yes opens the store page
        // and marks the game rated, and takes no further taps. No brings back the loading view.
        // Both then load levelName.
        if (optionTouched == "YesVolume")
        {
            enabled = false;
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.elitesoldier");
            PlayerPrefs.SetInt("Rated", 1);
            yield return new WaitForSeconds(1f);
            Application.LoadLevel(levelName);
        }
        if (optionTouched == "NoVolume")
        {
            rateUs.SetActive(false);
            Canvas.SetActive(true);
            loadingCamera.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Application.LoadLevel(levelName);
        }
    }

    /// <summary>
    /// Switches the same three objects that Touched's NoVolume branch switches back.
    /// </summary>
    public virtual void RateUs()
    {
        rateUs.SetActive(true);
        Canvas.SetActive(false);
        loadingCamera.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
