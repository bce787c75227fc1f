/*
 * Steps through three lines of dialogue, one per call to Progress, then loads the main scene. Each
 * frame, Update first restores a lost UI selection. It then writes the line for the current index
 * and aligns it top-left or top-right to show which speaker is talking.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class cutsceneText : MonoBehaviour
{
    GameObject previousButton;
    TMP_Text _dialogueText;
    int progressIndex;

    void Awake()
    {
        _dialogueText = GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        PreventDeselection();
        string newText = "";
        if (progressIndex == 0)
        {
            newText = "Hey, you there! Deliver this pizza pronto!";
            _dialogueText.alignment = TextAlignmentOptions.TopLeft;
        }
        if (progressIndex == 1)
        {
            newText = "Sure thing Boss.";
            _dialogueText.alignment = TextAlignmentOptions.TopRight;
        }
        if (progressIndex == 2)
        {
            newText = "Now make it quick, any spare change you find is your commission.";
            _dialogueText.alignment = TextAlignmentOptions.TopLeft;
        }
        if (progressIndex == 3)
        {
            // At index 3 the scene load starts and newText stays empty, so the text box is
            // cleared.
            SceneManager.LoadScene("mainScene");
        }

        _dialogueText.text = newText;
    }

    public void Progress()
    {
        progressIndex++;
    }

    private void PreventDeselection()
    {
        // Remembers the last non-null selection, so a click on empty space cannot leave keyboard
        // or pad navigation with nothing selected.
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
}
