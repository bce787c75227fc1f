/// <summary>
/// Static fields shared across scenes: run results (collectables, health, time text and seconds)
/// and the audio settings.
/// </summary>
public static class staticData
{
    public static int CollectData;
    public static int healthData;
    public static string timeData;
    public static float timeCompareData;

    public static float settingsMasterVol;
    public static float settingsMusicVol;
    public static float settingsSoundEffectsVol;
    public static bool settingsMute;
}
