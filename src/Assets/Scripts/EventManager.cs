/*
 * Static timer events that any script can subscribe to; the on* methods raise them and do nothing
 * when no handler is attached.
 */
using UnityEngine;
using UnityEngine.Events;

public static class EventManager
{
    public static event UnityAction TimerStart;
    public static event UnityAction TimerStop;
    public static event UnityAction<float> TimerUpdate;

    public static void onTimerStart()
    {
        if (TimerStart != null)
            TimerStart();
    }

    public static void onTimerStop()
    {
        if (TimerStop != null)
            TimerStop();
    }

    public static void onTimerUpdate(float value)
    {
        TimerUpdate?.Invoke(value);
    }
}
