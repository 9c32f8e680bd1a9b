// The game's scenes, built in code with the objects and fields that the scripts use, the way Unity's
// loader builds them from the scene files; and the game's configuration asset, read from its data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is built by a delegate: Register ties scene names to builders that SceneManager runs
/// on load. Label, Portrait and the builders add components to Shown, which Program.Screen reads,
/// and prunes of destroyed entries, after each step.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What the host shows after each step: texts, portraits, the light, the player, the camera and the characters.
    /// </summary>
    public static readonly List<Component> Shown = new List<Component>();

    /// <summary>
    /// The index of an NPC in the level's NpcList picks its place, so a level holds at most three
    /// NPCs; the second, for example, stands at (8, 0, 8).
    /// </summary>
    static readonly Vector3[] NpcPlaces = { new Vector3(0f, 0f, 10f), new Vector3(8f, 0f, 8f), new Vector3(-8f, 0f, 7f) };

    public static GameConfig LoadConfig()
    {
        // IncludeFields is needed for config classes that keep their data in public fields, which
        // System.Text.Json otherwise skips; the converter reads enum values written as names.
        var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        // The file sits beside the executable; a missing file throws, and a JSON null gives a null
        // config that Register cannot read.
        return JsonSerializer.Deserialize<GameConfig>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameConfig.json")), options);
    }

    public static void Register(GameConfig config)
    {
        // Awake is held back while a scene is built, so fields written by Set, such as this
        // private _gameConfig, are in place before the scripts wake.
        SceneManager.Register("Main", () => Set(new GameObject("GameLoader") { tag = Tag.GAME_LOADER }.AddComponent<GameController>(), "_gameConfig", config));
        SceneManager.Register("GameScene", BuildGameScene);
        // foreach gives each iteration a fresh level variable, so each lambda builds its own level
        // under its own SceneName.
        foreach (var level in config.LevelConfigs)
            SceneManager.Register(level.SceneName, () => BuildLevel(level));
    }

    static void BuildGameScene()
    {
        // The MainCamera tag lets Camera.main find it; it stands at (0, 10, -10) and looks down at
        // 45 degrees towards +z.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 10f, -10f);
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(0f, -1f, 1f), Vector3.up);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraPosition>();
        camera.AddComponent<PostProcessingBehaviour>().profile = new PostProcessingProfile { colorGrading = { enabled = true } };
        // Listing the camera's transform makes Screen show its position; the light is listed for
        // its intensity.
        Shown.Add(camera.transform);
        Shown.Add(new GameObject("Light") { tag = Tag.DIRECTIONAL_LIGHT }.AddComponent<Light>());

        var audio = new GameObject("AudioController") { tag = Tag.AUDIO_CONTROLLER };
        var audioController = audio.AddComponent<AudioController>();
        var sources = new Dictionary<string, AudioSource>();
        // Each pair names an AudioController field and the source put in it; the source's clip
        // takes the same name, so playing it logs, for example, "Sound: Music".
        foreach (var (field, name) in new[] { ("_bgmMusicAudioSource", "Music"), ("_ambientSoundAudioSource", "Ambience"), ("_secondaryAmbientSoundAudioSource", "Siren"),
            ("_stepAudioSource", "Steps"), ("_sfxAudioSource", "Effects"), ("_longSfxAudioSource", "LongEffects"), ("_deadVoiceAudioSource", "DeadVoice"), ("_jinggleAudioSource", "Jingle") })
        {
            sources[name] = audio.AddComponent<AudioSource>();
            sources[name].clip = new AudioClip { name = name };
            Set(audioController, field, sources[name]);
        }
        // These clips get no source of their own; their names are what the log shows when one is
        // played.
        foreach (var (field, name) in new[] { ("_click", "Click"), ("_lightSwitch", "LightSwitch"), ("_curchBell", "ChurchBell"), ("_thunder", "Thunder"),
            ("_coffin", "Coffin"), ("_deadMale", "MaleScream"), ("_deadFemale", "FemaleScream"), ("_gameOver", "GameOver") })
            Set(audioController, field, new AudioClip { name = name });
        // The siren source plays from the start at volume zero, so it is silent until its volume
        // is raised.
        sources["Siren"].volume = 0f;
        sources["Music"].Play();
        sources["Ambience"].Play();
        sources["Siren"].Play();

        var ui = new GameObject("UI") { tag = Tag.UI_CONTROLLER };
        var uiController = ui.AddComponent<UIController>();
        var start = Child(ui, "StartView");
        var startView = start.AddComponent<StartView>();
        Set(startView, "_startViewText", Label(start, "StartText"));
        // Screen hides everything under a CanvasGroup whose alpha is 0, so fading this group shows
        // or hides the start text.
        Set(startView, "_canvasGroup", start.AddComponent<CanvasGroup>());
        var gameOver = Child(ui, "GameOverView");
        var gameOverView = gameOver.AddComponent<GameOverView>();
        Set(gameOverView, "_gameOverViewText", Label(gameOver, "GameOverText"));
        Set(gameOverView, "_canvasGroup", gameOver.AddComponent<CanvasGroup>());
        var dialog = Child(ui, "DialogView");
        var dialogView = dialog.AddComponent<DialogView>();
        var choices = Child(dialog, "Choices");
        var more = Child(dialog, "Continue");
        // The continue label has a fixed text; Screen lists it only while its Continue parent is
        // active and visible.
        Label(more, "ContinueText").text = "[Interact]";
        Set(dialogView, "_dialogText", Label(dialog, "DialogText"));
        Set(dialogView, "_choiceContainer", choices);
        Set(dialogView, "_positiveText", Label(choices, "PositiveText"));
        Set(dialogView, "_negativeText", Label(choices, "NegativeText"));
        Set(dialogView, "_npcImage", Portrait(dialog, "NpcPortrait"));
        Set(dialogView, "_playerImage", Portrait(dialog, "PlayerPortrait"));
        Set(dialogView, "_continueTextContainer", more);
        uiController._dialogView = dialogView;
        Set(uiController, "_startView", startView);
        Set(uiController, "_gameOverView", gameOverView);

        new GameObject("LevelController").AddComponent<LevelController>();
    }

    static void BuildLevel(LevelConfig level)
    {
        var player = new GameObject("Player") { tag = Tag.PLAYER };
        player.transform.rotation = Quaternion.LookRotation(new Vector3(0f, 0f, -1f), Vector3.up);
        Set(player.AddComponent<PlayerMovement>(), "animator", player.AddComponent<Animator>());
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<Interactor>();
        player.AddComponent<Kill>();
        player.AddComponent<AutoMovement>();
        player.AddComponent<CameraFollow>();
        Shown.Add(player.transform);

        new GameObject("CameraBounds") { tag = Tag.CAMERA_BOUNDS }.AddComponent<BoxCollider>().size = new Vector3(8f, 1f, 8f);
        new GameObject("LightSwitch") { tag = Tag.MOVE_TARGET }.transform.position = new Vector3(0f, 0f, -4f);

        // Only actors that IsNpc accepts get a NavMeshAgent, an NPCMovement and a place in Shown;
        // the rest stay where they are placed.
        for (int i = 0; i < level.NpcList.Count; i++)
        {
            ActorId id = level.NpcList[i].ActorId;
            var npc = Interactable<NPCBehaviour>(id.ToString(), NpcPlaces[i], behaviour => behaviour.StartDialog);
            npc.ActorId = id;
            if (Game.GameConfig.IsNpc(id))
            {
                npc.gameObject.AddComponent<NavMeshAgent>();
                npc.gameObject.AddComponent<NPCMovement>();
                Shown.Add(npc.transform);
            }
        }
        // Credits and exit stand at x = -8 and x = 8; their _actorId is written by reflection.
        Set(Interactable<CreditsBehaviour>("Credits", new Vector3(-8f, 0f, 0f), credits => credits.ShowCredits), "_actorId", ActorId.Credits);
        Set(Interactable<ExitBehaviour>("Exit", new Vector3(8f, 0f, 0f), exit => exit.ExitGame), "_actorId", ActorId.Exit);
    }

    // An object the player can use in its range: a trigger sphere, its script, and a prompt that faces the camera.
    static T Interactable<T>(string name, Vector3 position, Func<T, UnityAction> action) where T : MonoBehaviour, new()
    {
        var thing = new GameObject(name);
        thing.transform.position = position;
        // Engine.Triggers sees two spheres overlap when their centres are closer than the sum of
        // their radii: 3 units with the player's default radius of 0.5, if either of them is a
        // trigger.
        thing.AddComponent<SphereCollider>().radius = 2.5f;
        var script = thing.AddComponent<T>();
        var interactable = thing.AddComponent<Interactable>();
        var onInteract = new UnityEvent();
        onInteract.AddListener(action(script));
        Set(interactable, "action", onInteract);
        var prompt = Label(thing, name + " prompt");
        prompt.text = "[Interact]";
        prompt.gameObject.AddComponent<RotateToCamera>();
        // The prompt starts inactive, so Screen leaves it out until interactableUI is activated.
        prompt.gameObject.SetActive(false);
        interactable.interactableUI = prompt.gameObject;
        return script;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Text Label(GameObject parent, string name)
    {
        var text = Child(parent, name).AddComponent<Text>();
        Shown.Add(text);
        return text;
    }

    static Image Portrait(GameObject parent, string name)
    {
        var image = Child(parent, name).AddComponent<Image>();
        Shown.Add(image);
        return image;
    }

    /// <summary>
    /// GetField searches public and private instance fields of the runtime type; a misspelled name
    /// gives null, and SetValue then throws. A private field declared on a base class is not found.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
