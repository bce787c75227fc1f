/*
 * Counts elapsed seconds while running and shows them. EventManager's TimerStart resets and starts
 * the count, TimerStop halts it and TimerUpdate adds seconds, with the handlers attached only
 * while the component is enabled. Each running frame writes the text and copies it, with the
 * seconds, into staticData.
 */
using System;
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    [SerializeField]
    private TMP_Text timerText;

    private float currentTime;
    private bool timerRunning;

    private void OnEnable()
    {
        EventManager.TimerStart += TimerStart;
        EventManager.TimerStop += TimerStop;
        EventManager.TimerUpdate += TimerUpdate;
    }

    private void OnDisable()
    {
        EventManager.TimerStart -= TimerStart;
        EventManager.TimerStop -= TimerStop;
        EventManager.TimerUpdate -= TimerUpdate;
    }

    // Update is called once per frame
    void Update()
    {
        if (timerRunning)
        {
            currentTime += Time.deltaTime;
            // For example, 65.5 seconds show as 01:05.50.
            timerText.text = TimeSpan.FromSeconds(currentTime).ToString(@"mm\:ss\.ff");
            staticData.timeData = timerText.text;
            staticData.timeCompareData = currentTime;
        }
    }

    private void TimerStart()
    {
        currentTime = 0f;
        timerRunning = true;
    }

    private void TimerStop()
    {
        timerRunning = false;
    }

    private void TimerUpdate(float value)
    {
        currentTime += value;
    }
}
