/*
 * Keeps a UI element selected on the end screen and gives a Restart handler that returns to the
 * main menu scene.
 */
using TMPro;
using UnityEngine;
using EasyTransition;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class endScreenButtonMethods : MonoBehaviour
{
    GameObject previousButton;
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        PreventDeselection();
    }

    private void PreventDeselection()
    {
        // When the selection becomes null, the last selected object is reselected. previousButton
        // stays null until something has been selected at least once.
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

    public void Restart()
    {
        SceneManager.LoadScene("mainMenu");
    }
}
