/*
 * Plays the game end to end through Program. xUnit builds a fresh GameTests for each test, which
 * starts the game and records every logged message. The test then feeds step strings to
 * Program.Step and checks what Program.Screen shows under each element name. Helpers build the
 * expected screen text, close the opening dialog, walk until a prompt appears and talk until the
 * kill-or-leave choice, so each test begins from a known point. Expected texts and colours are
 * read from the game's own config rather than written out.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test starts the game as the host does and plays it with held input, frame by frame.
public class GameTests
{
    /// <summary>
    /// Holds every message the game logs during one test; sounds appear here as "Sound: name"
    /// entries, which several tests look for.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>
    /// The log handler is subscribed before Program.Start so that messages logged while the game
    /// starts are caught too.
    /// </summary>
    public GameTests()
    {
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
        Program.Start();
    }

    static Color PlayerColor => Game.GameConfig.PlayerConfigConfig.PlayerTextColor;

    /// <summary>
    /// Gives the text an element shows, or null when the screen has no entry of that name; tests
    /// use null to check that something is hidden.
    /// </summary>
    static string Shown(string name) => Program.Screen().TryGetValue(name, out string value) ? value : null;

    /// <summary>
    /// Builds the form in which the screen reports a text element: the text in double quotes, a
    /// space, then the colour's string form.
    /// </summary>
    static string Line(string text, Color color) => $"\"{text}\" {color}";

    static void Play(params string[] steps)
    {
        foreach (string step in steps)
            Program.Step(step);
    }

    /// <summary>
    /// Leaves the start screen, then presses Interact while the intro dialog is shown; the cap of
    /// ten rounds keeps a stuck dialog from hanging the test.
    /// </summary>
    static void StartGame()
    {
        Play("Submit", "3");
        for (int i = 0; i < 10 && Shown("DialogText") != null; i++)
            Play("Interact", "1");
    }

    /// <summary>
    /// Repeats the input in short steps, at most 100 times. The assert makes the test fail here,
    /// naming the prompt, rather than at some later check.
    /// </summary>
    static void WalkUntil(string input, string prompt)
    {
        for (int i = 0; i < 100 && Shown(prompt) == null; i++)
            Play(input + " 0.1");
        Assert.NotNull(Shown(prompt));
    }

    /// <summary>
    /// Walks to a character, starts the talk and advances its lines until the choice buttons
    /// appear, so the caller can answer with Submit or Cancel.
    /// </summary>
    static void TalkUntilQuestion(string walk, string prompt)
    {
        WalkUntil(walk, prompt);
        Play("Interact");
        for (int i = 0; i < 10 && Shown("PositiveText") == null; i++)
            Play("1", "Interact");
    }

    /// <summary>
    /// GetField gives null if this private field is renamed, and the call then fails with a
    /// NullReferenceException.
    /// </summary>
    static AudioSource Siren() => (AudioSource)typeof(AudioController)
        .GetField("_secondaryAmbientSoundAudioSource", BindingFlags.Instance | BindingFlags.NonPublic)
        .GetValue(Game.AudioController);

    [Fact]
    public void KeyOnTheStartScreenFadesItOutAndOpensTheIntro()
    {
        Assert.Equal(Line(Game.GameConfig.StartViewText, Color.white), Shown("StartText"));
        Play("Submit", "1");
        // After the first step the start text is still on screen; it is gone only after the next
        // one.
        Assert.NotNull(Shown("StartText"));
        Play("2");
        Assert.Null(Shown("StartText"));
        Assert.Contains("Sound: ChurchBell", log);
        Assert.Equal("Player", Shown("PlayerPortrait"));
        Assert.Equal(Line(Game.CurrentLevelConfig.IntroductionText[0].Text, PlayerColor), Shown("DialogText"));
    }

    [Fact]
    public void InteractCompletesTheLineThenShowsTheNextAndTheLastClosesTheBox()
    {
        var intro = Game.CurrentLevelConfig.IntroductionText;
        Play("Submit", "1.9");
        // The line is typed out over time, so early on it is incomplete; Interact then finishes it
        // at once instead of moving to the next line.
        Assert.NotEqual(Line(intro[0].Text, PlayerColor), Shown("DialogText"));
        Play("Interact");
        Assert.Equal(Line(intro[0].Text, PlayerColor), Shown("DialogText"));
        Play("Vertical=1 1");
        // While a dialog is open, movement input must not move the player.
        Assert.Equal(0f, Game.Player.transform.position.z);
        Play("Interact", "1");
        Assert.Equal(Line(intro[1].Text, PlayerColor), Shown("DialogText"));
        Play("Interact", "1");
        Assert.Null(Shown("DialogText"));
        Play("Vertical=1 1");
        Assert.Equal(2f, Game.Player.transform.position.z, 2);
    }

    [Fact]
    public void VerticalWalksThePlayerAwayFromTheCameraThatFollowsWithinItsBounds()
    {
        StartGame();
        var player = Game.Player;
        var camera = Camera.main.transform;
        Play("Vertical=1 1");
        Assert.Equal(2f, player.transform.position.z, 2);
        Assert.True(player.transform.forward.z > 0.99f);
        Assert.True(player.GetComponent<Animator>().GetBool("Walking"));
        Assert.Contains("Sound: Steps", log);
        Assert.True(camera.position.z > -10f);
        Play("Vertical=1 3", "3");
        // The camera stops at its bound of z = -6 however far the player walks on.
        Assert.Equal(-6f, camera.position.z, 2);
    }

    [Fact]
    public void CharacterTalksInItsColourThenAsksKillOrLeaveButTheCasketDoesNot()
    {
        StartGame();
        WalkUntil("Vertical=1", "Carter prompt");
        Play("Interact", "1");
        var carter = Game.GameConfig.GetNpcConfig(ActorId.Carter);
        Assert.Equal(Line(Game.CurrentLevelConfig.GetNpcLevelConfig(ActorId.Carter).Dialog[0].Text, carter.TextColor), Shown("DialogText"));
        Assert.Equal("Carter", Shown("NpcPortrait"));
        for (int i = 0; i < 10 && Shown("PositiveText") == null; i++)
            Play("Interact", "1");
        Assert.Equal(Line(Game.GameConfig.KillOrLeaveText, Game.GameConfig.ChoiceTextColor), Shown("DialogText"));
        Assert.StartsWith($"\"{Game.GameConfig.KillText}\"", Shown("PositiveText"));
        Assert.StartsWith($"\"{Game.GameConfig.CancelText}\"", Shown("NegativeText"));
        Play("Cancel", "1");
        Assert.Null(Shown("DialogText"));

        WalkUntil("Horizontal=-1", "Casket prompt");
        Play("Interact", "1");
        Assert.Equal("Casket", Shown("NpcPortrait"));
        Play("Interact", "1");
        Assert.Null(Shown("DialogText"));
    }

    [Fact]
    public void KillingTheTargetPlaysTheSequenceAndOpensTheNextLevel()
    {
        StartGame();
        TalkUntilQuestion("Vertical=1", "Carter prompt");
        var firstLevelPlayer = Game.Player;
        Play("Submit");
        // Waits in short steps, up to 60 of them, for the log line saying that the player reached
        // the light switch.
        for (int i = 0; i < 60 && !log.Contains("Reached light switch!"); i++)
            Play("0.1");
        Assert.Equal(Game.MoveTarget.position, firstLevelPlayer.transform.position);
        Play("7");
        Assert.Equal(0f, Game.DirectionalLight.intensity);
        Assert.Equal(1f, Siren().volume);
        Assert.Contains("Sound: LightSwitch", log);
        Assert.Contains("Sound: MaleScream", log);
        Play("12");
        Assert.Contains("Sound: Coffin", log);
        // The overloaded == treats a destroyed object as null. Assert.Null would check only the
        // reference, which is still set.
        Assert.True(firstLevelPlayer == null);
        Assert.Equal("Level2", Game.Player.scene.name);
        Assert.Equal(Line(Game.CurrentLevelConfig.IntroductionText[0].Text, PlayerColor), Shown("DialogText"));
        Assert.Equal(1f, Game.DirectionalLight.intensity);
    }

    [Fact]
    public void KillingAnotherCharacterEndsTheGameAndAKeyRestartsIt()
    {
        StartGame();
        TalkUntilQuestion("Horizontal=1 Vertical=1", "Kathleen prompt");
        // Kept so that, after the restart, the test can check that this loader was destroyed.
        var loader = GameObject.FindWithTag(Tag.GAME_LOADER);
        Play("Submit", "18");
        Assert.Contains("Sound: FemaleScream", log);
        Assert.Contains("Sound: GameOver", log);
        Assert.Equal(Line(Game.GameConfig.GameOverText, Color.white), Shown("GameOverText"));
        Play("Submit", "1");
        Assert.True(loader == null);
        Assert.Null(Shown("GameOverText"));
        Assert.Equal(Line(Game.GameConfig.StartViewText, Color.white), Shown("StartText"));

        StartGame();
        TalkUntilQuestion("Vertical=1", "Carter prompt");
        Play("Submit", "25");
        // The log spans the whole test, so this count covers everything played since the test
        // began.
        Assert.Equal(3, log.FindAll(message => message == "Sound: ChurchBell").Count);
    }

    [Fact]
    public void CreditsBoardShowsTheCreditsInWhite()
    {
        StartGame();
        WalkUntil("Horizontal=-1", "Credits prompt");
        Play("Interact", "1");
        Assert.Equal(Line(Game.GameConfig.Credits[0].Text, Color.white), Shown("DialogText"));
        Play("Interact", "1");
        Assert.Equal(Line(Game.GameConfig.Credits[1].Text, Color.white), Shown("DialogText"));
        Play("Interact 2");
        Assert.Null(Shown("DialogText"));
    }

    [Fact]
    public void ExitDoorAsksToQuitThenCancelClosesAndQuitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        StartGame();
        WalkUntil("Horizontal=1", "Exit prompt");
        Play("Interact", "1");
        Assert.StartsWith("\"Quit the game?\"", Shown("DialogText"));
        Play("Cancel", "1");
        Assert.Null(Shown("DialogText"));
        Assert.False(quit);
        Play("Interact", "1", "Submit");
        Assert.True(quit);
    }

    [Fact]
    public void DebugAutoMovementWalksThePlayerToTheLightSwitch()
    {
        StartGame();
        Play("DebugAutoMovement 2");
        Assert.Equal(Game.MoveTarget.position, Game.Player.transform.position);
    }

    [Fact]
    public void DialogAskedForWhileOneRunsIsIgnored()
    {
        Play("Submit", "3");
        // Asks for the credits while the intro dialog is still open. The next line shown must be
        // the intro's second one, which proves the request was dropped.
        Game.UIController.ShowDialog(new DialogData(ActorId.Credits, Game.GameConfig.Credits, Color.white));
        Play("Interact", "1");
        Assert.Equal(Line(Game.CurrentLevelConfig.IntroductionText[1].Text, PlayerColor), Shown("DialogText"));
    }

    [Fact]
    public void SirenRewindsOnlyWhenFadedUpFromSilence()
    {
        var siren = Siren();
        siren.time = 5f;
        // At the start the siren is silent, so fading it up rewinds it to time 0. After a step it
        // is no longer silent, and the same call leaves its time alone.
        Game.AudioController.SetSirenSoundVolume(1f, 0.5f);
        Assert.Equal(0f, siren.time);
        Play("1");
        siren.time = 5f;
        Game.AudioController.SetSirenSoundVolume(1f, 0.5f);
        Assert.Equal(5f, siren.time);
    }

    [Fact]
    public void LeavingARangeHidesThePrompt()
    {
        StartGame();
        WalkUntil("Horizontal=-1", "Credits prompt");
        Play("Horizontal=1 1");
        Assert.Null(Shown("Credits prompt"));
    }

    [Fact]
    public void ActorMissingFromTheConfigLogsItsError()
    {
        // Paul has no entry in the config: both lookups give null and log an error naming the
        // missing list or level.
        Assert.Null(Game.GameConfig.GetNpcConfig(ActorId.Paul));
        Assert.Null(Game.CurrentLevelConfig.GetNpcLevelConfig(ActorId.Paul));
        Assert.Contains("Paul missing in GameConfig.NpcConfig list", log);
        Assert.Contains("Paul missing in Level1", log);
    }
}
