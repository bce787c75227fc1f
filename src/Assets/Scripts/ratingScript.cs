/*
 * Shows the collectable count stored in staticData as text. The count is read once in Start and
 * redrawn every frame.
 */
using UnityEngine;
using TMPro;

public class ratingScript : MonoBehaviour
{

    TMP_Text collectResult;

    int score;

    private void Awake()
    {
        collectResult = GetComponent<TMP_Text>();
    }
    void Start()
    {
        score = staticData.CollectData;
    }

    // Update is called once per frame
    void Update()
    {
        collectResult.text = score.ToString();
    }

    
}
