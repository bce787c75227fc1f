/*
 * Pressing Escape toggles pause, which swaps the HUD for the pause menu and freezes game time
 * through Time.timeScale. Paused and InputBlock are static so other scripts can read them.
 * InputBlock is set on resume and counts down afterwards. The button handlers resume before
 * loading a scene so the time scale is back at 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class pauseMenu : MonoBehaviour
{

    public GameObject HUD;
    public GameObject PauseMenu;
    public GameObject ResumeButton;

    private GameObject previousButton;

    public static bool Paused;
    public static float InputBlock;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // if already paused
            if (Paused)
            {
                ResumeGame();
            }
            else // if not paused
            {
                PauseGame();
            }
        }

        if (Paused)
        {
            PreventDeselection();
        }
        
        // The 0.2 s count only advances while unpaused, because Time.deltaTime is 0 when timeScale
        // is 0.
        if (InputBlock > 0) {
            InputBlock -= Time.deltaTime;
        }
    }

    private void PauseGame()
    {
        Paused = true;
        HUD.SetActive(false);
        PauseMenu.SetActive(true);
        Time.timeScale = 0f;
        EventSystem.current.SetSelectedGameObject(ResumeButton);
    }

    private void ResumeGame()
    {
        Paused = false;
        HUD.SetActive(true);
        PauseMenu.SetActive(false);
        Time.timeScale = 1f;
        InputBlock = 0.2f;
    }

    public void ResumeGameButton()
    {
        ResumeGame();
    }

    public void RestartGameButton()
    {
        // Resuming first puts timeScale back to 1 and clears Paused. Both outlive a scene load, so
        // the new scene would otherwise start frozen.
        ResumeGame();
        SceneManager.LoadScene("mainScene");
    }

    public void MenuButton()
    {
        ResumeGame();
        SceneManager.LoadScene("mainMenu");
    }

    private void PreventDeselection()
    {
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

    public void SelectHighlighted(GameObject button)
    {
        EventSystem.current.SetSelectedGameObject(button);
    }
}
