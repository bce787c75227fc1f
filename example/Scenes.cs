/*
 * Builds the game's four scenes in code and registers each builder with Host under the name used
 * to load it. Each builder creates GameObjects, adds components and fills their fields: public
 * ones directly, private serialized ones through Serialize by reflection. Behaviours added while
 * Host is loading are only queued, and are woken after the builder returns. So every field set
 * here is in place before their Awake and OnEnable run. Control also records in handlers the
 * method each slider or toggle calls, which Game.Set looks up.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The game's four scenes, built in code where Unity would load them from their .unity files.
public static class Scenes
{
    // what each slider and toggle calls when it changes
    public static readonly Dictionary<string, string> handlers = new Dictionary<string, string>();

    public static void Register()
    {
        Host.Register("mainMenu", MainMenu);
        Host.Register("Intro", Intro);
        Host.Register("mainScene", MainScene);
        Host.Register("endScreen", EndScreen);
    }

    static void MainMenu()
    {
        // Only the main menu canvas starts enabled; the how-to-play and options canvases start
        // with their Canvas off.
        GameObject mainCanvas = Canvas("MainMenuCanvas", true), howToPlayCanvas = Canvas("HowToPlayCanvas", false), optionsCanvas = Canvas("OptionsCanvas", false);
        menuButtonMethods menu = new GameObject("Menu").AddComponent<menuButtonMethods>();
        menu.MainMenuCanvas = mainCanvas;
        menu.HowToPlayCanvas = howToPlayCanvas;
        menu.OptionsCanvas = optionsCanvas;
        menu.MainMenuStartButton = Child("StartButton", mainCanvas);
        Child("HowToPlayButton", mainCanvas);
        Child("OptionsButton", mainCanvas);
        Child("ExitButton", mainCanvas);
        menu.HowToPlayBackButton = Child("HowToPlayBackButton", howToPlayCanvas);
        menu.OptionsBackButton = Child("OptionsBackButton", optionsCanvas);
        // Each control's handler name is stored under the control's name, for Game.Set to call
        // after changing the control.
        menu.OptionsSliderMaster = Control<Slider>("OptionsSliderMaster", optionsCanvas, "SliderChangedMasterVol");
        menu.OptionsSliderMusic = Control<Slider>("OptionsSliderMusic", optionsCanvas, "SliderChangedMusicVol");
        menu.OptionsSliderSoundEffects = Control<Slider>("OptionsSliderSoundEffects", optionsCanvas, "SliderChangedSoundEffectsVol");
        menu.OptionsTickboxMute = Control<Toggle>("OptionsTickboxMute", optionsCanvas, "TickboxChangedMute");
        Serialize(menu, "buttonClick", Clip("ButtonClick"));
        SoundFX();
        Events(menu.MainMenuStartButton);
    }

    static void Intro()
    {
        GameObject dialogue = new GameObject("DialogueText");
        dialogue.AddComponent<TMP_Text>();
        dialogue.AddComponent<cutsceneText>();
        Events(new GameObject("NextButton"));
    }

    static void MainScene()
    {
        Events(null);
        SoundFX();
        // Centred at x 100 and 220 wide, the ground spans x -10 to 210, with its top at y 0.
        Box<BoxCollider2D>("Ground", "Ground", 100f, -0.5f, 220f, 1f);
        // The walls stand 20 high on the ground at x -5 and x 200; these two objects are also the
        // ends given to the progress pointer below.
        GameObject startWall = Box<BoxCollider2D>("StartWall", "Wall", -5f, 10f, 1f, 20f);
        GameObject endWall = Box<BoxCollider2D>("EndWall", "Wall", 200f, 10f, 1f, 20f);
        // The coin triggers sit at the player's height, y 0.5, so running right from x 0 passes
        // through them.
        foreach (float x in new[] { 3f, 4f, 5f })
            Box<BoxCollider2D>("Coin", "Collectable", x, 0.5f, 0.5f, 0.5f, true);
        Box<BoxCollider2D>("Obstacle", "Obstacle", 12f, 0.5f, 1f, 1f);
        Box<BoxCollider2D>("Bench", "Bench", 24f, 0.3f, 3f, 0.6f);
        Box<BoxCollider2D>("Railing", "Railing", 45f, 1.2f, 20f, 0.2f);
        Box<PolygonCollider2D>("LampPost", "Lamp Post", 70f, 3f, 1f, 6f, true);
        Box<BoxCollider2D>("Finish", "Finish", 190f, 5f, 1f, 10f, true);

        GameObject player = new GameObject("Player") { tag = "Player" };
        // The player's default 1 by 1 box at y 0.5 starts with its bottom on the ground's top at y
        // 0.
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>().gravityScale = 3f;
        player.AddComponent<Animator>();
        Serialize(player.AddComponent<playerMovement>(), "ObstacleSound", Clip("ObstacleHit"), "BenchSound", Clip("BenchBounce"));
        player.AddComponent<playerAnimationSpeedController>();

        GameObject hud = Canvas("HUD", true);
        GameObject hp = Child("HP", hud);
        // HP's animator starts with health 4, which Screen prints in its animator line.
        hp.AddComponent<Animator>().SetInteger("health", 4);
        // playerCollectableManager goes on the player, not on HUD; its HP field points at the HUD
        // child.
        Serialize(player.AddComponent<playerCollectableManager>(), "HP", hp, "CollectSound", Clip("Coin"));
        GameObject time = Child("TimeText", hud);
        Serialize(time.AddComponent<Timer>(), "timerText", time.AddComponent<TMP_Text>());
        // The pointer, 2 wide, is a child of the 100-wide ProgressBar under HUD; Screen prints its
        // local x.
        GameObject pointer = Rect("ProgressPointer", Rect("ProgressBar", hud, 100f), 2f);
        ProgressScroll progress = pointer.AddComponent<ProgressScroll>();
        progress.player = player;
        progress.startWall = startWall;
        progress.endWall = endWall;

        GameObject camera = new GameObject("Main Camera");
        // The camera sits at z -10 while every other object is at z 0, and it follows the player's
        // transform with a minimum height of 2.
        camera.transform.position = new Vector3(0f, 2.5f, -10f);
        follow cameraFollow = camera.AddComponent<follow>();
        cameraFollow.minCamHeight = 2f;
        Serialize(cameraFollow, "target", player.transform);

        GameObject pause = Canvas("PauseMenu", true);
        pauseMenu pauseManager = new GameObject("PauseManager").AddComponent<pauseMenu>();
        pauseManager.HUD = hud;
        pauseManager.PauseMenu = pause;
        pauseManager.ResumeButton = Child("ResumeButton", pause);
        Child("RestartButton", pause);
        Child("MenuButton", pause);
        // Deactivating the pause object hides it and its buttons from Screen, Behaviours and
        // GameObject.Find until something activates it; its Canvas stays enabled.
        pause.SetActive(false);
    }

    static void EndScreen()
    {
        GameObject rank = new GameObject("Rank");
        rank.AddComponent<Animator>();
        // Serialize takes name and value pairs: the Results component gets four texts and the rank
        // object.
        Serialize(new GameObject("Results").AddComponent<GiveValue>(), "Collectable", Text("CollectableText"), "Health", Text("HealthText"),
            "Time", Text("TimeText"), "Rank", rank, "GradeText", Text("GradeText"));
        Text("RatingText").gameObject.AddComponent<ratingScript>();
        new GameObject("Buttons").AddComponent<endScreenButtonMethods>();
        Events(new GameObject("RestartButton"));
    }

    static void Events(GameObject selected)
    {
        // Each scene makes its own EventSystem; the previous scene's goes with the rest of its
        // objects when a new scene loads.
        new GameObject("EventSystem").AddComponent<EventSystem>().SetSelectedGameObject(selected);
    }

    static void SoundFX()
    {
        // The AudioSource template stays an active scene object. SoundFXManager clones it for each
        // sound, and Screen lists it only while it plays.
        AudioSource prefab = new GameObject("soundFXObject").AddComponent<AudioSource>();
        Serialize(new GameObject("SoundFXManager").AddComponent<SoundFXManager>(), "soundFXObject", prefab);
    }

    static AudioClip Clip(string name)
    {
        // 22050 samples at 44100 Hz give every clip a length of 0.5 seconds, which is how long
        // SoundFXManager keeps each played copy.
        return AudioClip.Create(name, 22050, 1, 44100, false);
    }

    static GameObject Canvas(string name, bool enabled)
    {
        GameObject canvas = new GameObject(name);
        canvas.AddComponent<Canvas>().enabled = enabled;
        return canvas;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Rect(string name, GameObject parent, float width)
    {
        GameObject rect = new GameObject(name);
        rect.AddComponent<RectTransform>().rect.width = width;
        rect.transform.parent = parent.transform;
        return rect;
    }

    static GameObject Control<T>(string name, GameObject canvas, string handler) where T : Component, new()
    {
        GameObject control = Child(name, canvas);
        control.AddComponent<T>();
        handlers[name] = handler;
        return control;
    }

    static TMP_Text Text(string name)
    {
        return new GameObject(name).AddComponent<TMP_Text>();
    }

    /// <summary>
    /// Box accepts PolygonCollider2D because it derives from BoxCollider2D. Boxes get no
    /// Rigidbody2D, so the physics step never moves them and only tests bodies against them.
    /// </summary>
    static GameObject Box<T>(string name, string tag, float x, float y, float width, float height, bool isTrigger = false) where T : BoxCollider2D, new()
    {
        GameObject box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, 0f);
        T collider = box.AddComponent<T>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }

    // sets serialized fields by name, as a scene's loading does
    static void Serialize(Component target, params object[] namesAndValues)
    {
        // Arguments alternate field name and value. Each name must be a non-public instance field
        // found on the component's type, or GetField returns null and SetValue throws.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
    }
}
