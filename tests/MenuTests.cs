/*
 * Drives the main menu, options and intro through button clicks and slider sets. Each click moves
 * between canvases and sets the selected button. The option values land in staticData and persist
 * in the tests' PlayerPrefs file, so a second Start within the same test reads them back. Sound
 * volume is the product of the master and effects sliders.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuButtonsMoveBetweenCanvasesAndStartTheIntro()
    {
        // With default settings each click plays ButtonClick at full volume.
        string screen = Start("click HowToPlayOpen");
        Assert.Contains("canvas HowToPlayCanvas", screen);
        Assert.DoesNotContain("canvas MainMenuCanvas", screen);
        Assert.Contains("selected: HowToPlayBackButton", screen);
        Assert.Contains("sound ButtonClick at (0.00, 0.00): volume 1.00", screen);

        screen = Run("click MainMenuOpen");
        Assert.Contains("canvas MainMenuCanvas", screen);
        Assert.DoesNotContain("canvas HowToPlayCanvas", screen);
        Assert.Contains("selected: StartButton", screen);

        // Naming a button in SelectHighlighted selects it. Calling it without a name leaves the
        // current selection as it was.
        Assert.Contains("selected: OptionsButton", Run("click SelectHighlighted OptionsButton"));
        Assert.Contains("selected: OptionsButton", Run("click SelectHighlighted"));

        // StartGame loads the intro scene, not the level.
        Assert.StartsWith("scene Intro", Run("click StartGame"));

        // A fresh Start runs ExitGame from the main menu. It quits the host, and the prefs file
        // exists afterwards.
        Start("click ExitGame");
        Assert.True(Host.quit);
        Assert.True(File.Exists(PlayerPrefs.file));
    }

    [Fact]
    public void OptionsAreStoredOnBackAndShownAfterARestart()
    {
        string screen = Start("click OptionsOpen");
        Assert.Contains("slider OptionsSliderMaster: 1.00\nslider OptionsSliderMusic: 1.00\nslider OptionsSliderSoundEffects: 1.00\ntoggle OptionsTickboxMute: off", screen);

        Run("set OptionsSliderMaster 0.5", "set OptionsSliderMusic 0.75", "set OptionsSliderSoundEffects 0.25", "set OptionsTickboxMute on", "click OptionsClose");
        // The values are read only after OptionsClose has been clicked.
        Assert.Equal((0.5f, 0.75f, 0.25f, true), (staticData.settingsMasterVol, staticData.settingsMusicVol, staticData.settingsSoundEffectsVol, staticData.settingsMute));

        // This second Start is a new program run. The sliders show the stored values because the
        // prefs file is deleted only when the test class is constructed.
        screen = Start("click OptionsOpen");
        Assert.Contains("slider OptionsSliderMaster: 0.50\nslider OptionsSliderMusic: 0.75\nslider OptionsSliderSoundEffects: 0.25\ntoggle OptionsTickboxMute: on", screen);
    }

    [Fact]
    public void SoundsPlayAtTheSetVolumeAndGoWhenTheyEnd()
    {
        string screen = Start("click OptionsOpen", "set OptionsSliderMaster 0.5", "set OptionsSliderSoundEffects 0.5", "click OptionsClose");
        // 0.5 master times 0.5 effects gives 0.25.
        Assert.Contains("sound ButtonClick at (0.00, 0.00): volume 0.25", screen);
        // Once the click sound has ended it is no longer listed on the screen.
        Assert.DoesNotContain("sound ", Run("wait 0.5"));
        // With mute on, the volume is 0 whatever the sliders say.
        Assert.Contains("volume 0.00", Run("click OptionsOpen", "set OptionsTickboxMute on", "click OptionsClose"));
    }

    [Fact]
    public void IntroShowsTheBossOnTheLeftAndTheCourierOnTheRightThenTheLevel()
    {
        // The Boss's lines align TopLeft and the courier's TopRight. The third Progress click
        // loads mainScene.
        Assert.Contains("text DialogueText (TopLeft): Hey, you there!", Start("click StartGame"));
        Assert.Contains("text DialogueText (TopRight): Sure thing Boss.", Run("click Progress"));
        Assert.Contains("text DialogueText (TopLeft): Now make it quick", Run("click Progress"));
        Assert.StartsWith("scene mainScene", Run("click Progress"));
    }
}
