/*
 * Runs the main menu. Button handlers switch which of three canvases is enabled, play a click
 * sound and move the UI selection to that canvas's first control. Audio settings pass between
 * PlayerPrefs, fields on staticData and the options widgets. Start loads saved prefs, or defaults,
 * into staticData and pushes them to the widgets, and closing options reads the widgets back into
 * staticData and saves them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class menuButtonMethods : MonoBehaviour
{

    [SerializeField]
    private AudioClip buttonClick;

    // menu canvases
    [Header("Menu Canvases")]
    public GameObject MainMenuCanvas;
    public GameObject HowToPlayCanvas;
    public GameObject OptionsCanvas;

    // primary buttons for use in UI Nav
    [Header("Menu Primary Buttons")]
    public GameObject MainMenuStartButton;
    public GameObject HowToPlayBackButton;

    public GameObject OptionsBackButton;
    public GameObject OptionsSliderMaster;
    public GameObject OptionsSliderMusic;
    public GameObject OptionsSliderSoundEffects;
    public GameObject OptionsTickboxMute;

    /// <summary>
    /// Canvas components are cached in Start. The handlers toggle Canvas.enabled instead of
    /// activating GameObjects, so the objects themselves stay active.
    /// </summary>
    private Canvas mainMenuCanvas;
    private Canvas howToPlayCanvas;
    private Canvas optionsCanvas;

    private GameObject previousButton;

    // Start is called before the first frame update
    void Start()
    {
        mainMenuCanvas = MainMenuCanvas.GetComponent<Canvas>();
        howToPlayCanvas = HowToPlayCanvas.GetComponent<Canvas>();
        optionsCanvas = OptionsCanvas.GetComponent<Canvas>();

        // Order matters here: staticData must be filled from prefs before the widgets are set from
        // it.
        LoadPlayerPrefs();
        SetOptionsValues();
    }

    // Update is called once per frame
    void Update()
    {
        PreventDeselection();
    }

    private void PreventDeselection()
    {
        // When the selection becomes null, for example after a mouse click on empty space, the
        // last remembered selection is restored.
        GameObject currentFrameHighlighted = EventSystem.current.currentSelectedGameObject;

        if (currentFrameHighlighted != null)
        {
            previousButton = currentFrameHighlighted;
        }

        if (currentFrameHighlighted == null)
        {
            EventSystem.current.SetSelectedGameObject(previousButton);
        }
    }

    /// <summary>
    /// Public so UI events can call it with the object to select.
    /// </summary>
    public void SelectHighlighted(GameObject button)
    {
        EventSystem.current.SetSelectedGameObject(button);
    }

    public void StartGame()
    {
        SoundFXManager.Instance.PlaySound(buttonClick, transform, 1f);
        SceneManager.LoadScene("Intro");
    }

    public void MainMenuOpen()
    {
        SoundFXManager.Instance.PlaySound(buttonClick, transform, 1f);
        // Both sub-canvases are disabled here, so whichever one was open gets hidden.
        mainMenuCanvas.enabled = true;
        howToPlayCanvas.enabled = false;
        optionsCanvas.enabled = false;
        EventSystem.current.SetSelectedGameObject(MainMenuStartButton);
    }

    public void HowToPlayOpen()
    {
        SoundFXManager.Instance.PlaySound(buttonClick, transform, 1f);
        mainMenuCanvas.enabled = false;
        howToPlayCanvas.enabled = true;
        EventSystem.current.SetSelectedGameObject(HowToPlayBackButton);
    }

    public void OptionsOpen()
    {
        SoundFXManager.Instance.PlaySound(buttonClick, transform, 1f);
        mainMenuCanvas.enabled = false;
        optionsCanvas.enabled = true;
        EventSystem.current.SetSelectedGameObject(OptionsBackButton);
        // staticData is read into the widgets each time the panel opens, so they show the last
        // stored values.
        SetOptionsValues();
    }

    public void OptionsClose()
    {
        // The widgets are read into staticData before it is written to PlayerPrefs. MainMenuOpen
        // then plays the click and reselects the start button.
        GetOptionsValues();
        SetPlayerPrefs();
        MainMenuOpen();
    }

    public void ExitGame()
    {
        SoundFXManager.Instance.PlaySound(buttonClick, transform, 1f);
        // This saves staticData, not the widgets, so edits in an options panel that was never
        // closed are not kept.
        SetPlayerPrefs();
        Application.Quit();
    }

    public void SliderChangedMasterVol()
    {
        
    }

    public void SliderChangedMusicVol()
    {
        
    }

    public void SliderChangedSoundEffectsVol()
    {
        
    }

    public void TickboxChangedMute()
    {
        
    }

    /// <summary>
    /// Each referenced GameObject must carry a Slider or Toggle component for GetComponent to find.
    /// </summary>
    private void SetOptionsValues()
    {
        OptionsSliderMaster.GetComponent<Slider>().value = staticData.settingsMasterVol;
        OptionsSliderMusic.GetComponent<Slider>().value = staticData.settingsMusicVol;
        OptionsSliderSoundEffects.GetComponent<Slider>().value = staticData.settingsSoundEffectsVol;
        OptionsTickboxMute.GetComponent<Toggle>().isOn = staticData.settingsMute;
    }

    private void GetOptionsValues()
    {
        staticData.settingsMasterVol = OptionsSliderMaster.GetComponent<Slider>().value;
        staticData.settingsMusicVol = OptionsSliderMusic.GetComponent<Slider>().value;
        staticData.settingsSoundEffectsVol = OptionsSliderSoundEffects.GetComponent<Slider>().value;
        staticData.settingsMute = OptionsTickboxMute.GetComponent<Toggle>().isOn;
    }

    private void SetPlayerPrefs()
    {
        PlayerPrefs.SetFloat("MasterVol", staticData.settingsMasterVol);
        PlayerPrefs.SetFloat("MusicVol", staticData.settingsMusicVol);
        PlayerPrefs.SetFloat("SoundEffectsVol", staticData.settingsSoundEffectsVol);
        // PlayerPrefs has no bool type, so mute is stored as an int: 1 for true, 0 for false.
        PlayerPrefs.SetInt("Mute", System.Convert.ToInt32(staticData.settingsMute));

        PlayerPrefs.Save();
    }

    private void LoadPlayerPrefs()
    {
        // Each missing key falls back to a default: volume 1 for the three sliders and mute off.
        if (PlayerPrefs.HasKey("MasterVol"))
        {
            staticData.settingsMasterVol = PlayerPrefs.GetFloat("MasterVol");
        }
        else
        {
            staticData.settingsMasterVol = 1f;
        }

        if (PlayerPrefs.HasKey("MusicVol"))
        {
            staticData.settingsMusicVol = PlayerPrefs.GetFloat("MusicVol");
        }
        else
        {
            staticData.settingsMusicVol = 1f;
        }

        if (PlayerPrefs.HasKey("SoundEffectsVol"))
        {
            staticData.settingsSoundEffectsVol = PlayerPrefs.GetFloat("SoundEffectsVol");
        }
        else 
        {
            staticData.settingsSoundEffectsVol = 1f;
        }

        if (PlayerPrefs.HasKey("Mute"))
        {
            // Any stored value other than 1 reads as not muted.
            staticData.settingsMute = PlayerPrefs.GetInt("Mute") == 1;
        }
        else
        {
            staticData.settingsMute = false;
        }
    }
}
