/*
 * Drives the game flow: it loads GameScene additively, steps through the config's level list by
 * unloading the level being left and loading the next, and plays the timed kill sequence. The
 * current level config lives in GameModel and is set before each level load, because scene-load
 * handlers compare against it. The kill sequence chains the loop coroutines over a post-processing
 * profile and the directional light, then compares the victim with the level's kill target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;

public class GameController : MonoBehaviour
{
    private const string Gamescene = "GameScene";
    
    [SerializeField]
    private GameConfig _gameConfig;

    private string _activeSceneName;
    private int _currentLevel;

    private bool _isFirstLevel = true;
    
    
    // API to read state
    public bool IsFirstLevel => _isFirstLevel;

    private void Start() {


        SetupGame();
    }

    private void SetupGame()
    {
        GameModel.Instance.Setup(_gameConfig);
        SceneManager.sceneLoaded += SceneLoaded;

        StartFirstLevel(_gameConfig.LevelConfigs[_currentLevel]);
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    private void StartFirstLevel(LevelConfig levelConfig)
    {
        GameModel.Instance.SetCurrentLevelConfig(levelConfig);
        // _activeSceneName is only ever set to GameScene, so SceneLoaded activates that scene and
        // not the level scenes loaded later.
        _activeSceneName = Gamescene;
        SceneManager.LoadScene(Gamescene, LoadSceneMode.Additive);
    }

    public void StartNextLevel()
    {
        Game.AudioController.SetBgmMusicVolume(0.5f, 0.1f);
        Game.AudioController.SetAmbientSoundVolume(0.5f, 0.1f);
        

        // Read before the increment so the unload targets the level being left: going from index 0
        // to 1 unloads entry 0's scene and loads entry 1's.
        LevelConfig lastLevelConfig = _gameConfig.LevelConfigs[_currentLevel];

        _currentLevel++;

        // Set before the load so that LevelController.OnSceneLoaded, which compares scene names
        // with Game.CurrentLevelConfig, recognises the new scene.
        GameModel.Instance.SetCurrentLevelConfig(_gameConfig.LevelConfigs[_currentLevel]);

        LevelConfig levelConfig = _gameConfig.LevelConfigs[_currentLevel];

        _isFirstLevel = false;
        
        SceneManager.UnloadSceneAsync(lastLevelConfig.SceneName);
        SceneManager.LoadScene(levelConfig.SceneName, LoadSceneMode.Additive);
 
    }

    private void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (scene.name.Equals(_activeSceneName))
        {
   
            SceneManager.SetActiveScene(scene);
        }

    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void PlayKillSequence(ActorId npcToKill)
    {
        StartCoroutine(KillSequence(npcToKill));
    }

    bool EvaluateWinCondition(ActorId npcToKill)
    {
        LevelConfig levelConfig = GameModel.Instance.GetCurrentLevelConfig();

        if (levelConfig.KillTarget == npcToKill)
        {
            return true;
        }

        return false;
    }

    void KillAnimationInit(PostProcessingProfile postProcessing)
    {
        postProcessing.colorGrading.enabled = true;   
    }

    void KillAnimatonCleanup(PostProcessingProfile postProcessing)
    {
        postProcessing.colorGrading.enabled = false;
    }

   void LightAnimationInit(PostProcessingProfile postProcessing)
    {
        postProcessing.colorGrading.enabled = true;   
    }

    void LightAnimatonCleanup(PostProcessingProfile postProcessing)
    {
        postProcessing.colorGrading.enabled = false;
    }

    /// <summary>
    /// t = 0 is the dark look (black out -0.09, light 0, neutral colour) and t = 1 is the kill
    /// flash: saturation 0, contrast and red gain 2, black out 0, light 1. SmoothStep eases both
    /// ends, so t = 0.5 gives saturation 0.5 and contrast 1.5.
    /// </summary>
    void KillAnimationTick(PostProcessingProfile postProcessing, float t)
    {
        var colorGradingSettings = postProcessing.colorGrading.settings;

        var saturation = Mathf.SmoothStep(1f, 0f, t);
        var contrast = Mathf.SmoothStep(1f, 2f, t);
        var redGain = Mathf.SmoothStep(1f, 2f, t);
        
        colorGradingSettings.channelMixer.red.Set(redGain, 0f, 0f);
        colorGradingSettings.basic.saturation = saturation;
        colorGradingSettings.basic.contrast = contrast;
        colorGradingSettings.tonemapping.neutralBlackOut = Mathf.SmoothStep(-0.09f, 0f, t);
        
        // The edits were made on the local settings value; this assignment applies them to the
        // profile.
        postProcessing.colorGrading.settings = colorGradingSettings;
        
        Game.DirectionalLight.intensity = Mathf.SmoothStep(0f, 1f, t);
    }

    /// <summary>
    /// Forward t dims the scene to light 0 and black out -0.09, the same values as the kill tick's
    /// t = 0, so the kill flash starts and ends in that dark state.
    /// </summary>
    void LightAnimationTick(PostProcessingProfile postProcessing, float t)
    {
        var colorGradingSettings = postProcessing.colorGrading.settings;
        colorGradingSettings.tonemapping.neutralBlackIn = Mathf.SmoothStep(0.02f, 0.1f, t);
        colorGradingSettings.tonemapping.neutralBlackOut = Mathf.SmoothStep(0f, -0.09f, t);
        postProcessing.colorGrading.settings = colorGradingSettings;
        
        Game.DirectionalLight.intensity = Mathf.SmoothStep(1f, 0f, t);
    }
    
   private IEnumerator KillSequence(ActorId npcToKill) {

        PostProcessingProfile postProcessing = Camera.main.GetComponent<PostProcessingBehaviour>().profile;
        
        Game.AudioController.PlayLightSwitch();
        Game.AudioController.PlayDramaJingle();
        // Yielding on StartCoroutine waits for the whole loop to finish before the next step.
        yield return StartCoroutine(LightAnimationLoop(postProcessing, 0.15f, false));

        yield return new WaitForSeconds(2f);
        
        Game.AudioController.PlayThunderStrike();
        
        yield return StartCoroutine(KillAnimationLoop(postProcessing, 0.1f, false));

        yield return StartCoroutine(KillAnimationLoop(postProcessing, 0.3f, true));

        yield return new WaitForSeconds(1.25f);

        // Only the listed actors scream; any other actor passes silently to the next wait.
        switch (npcToKill)
        {
            case ActorId.MaevaOHara:
            case ActorId.Kathleen:
            case ActorId.MaevaOBrian:
            case ActorId.Shannon:         
                Game.AudioController.PlayFemalScream();
                break;
            case ActorId.Carter:
            case ActorId.Collin:
            case ActorId.Paul:
                Game.AudioController.PlayMaleScream();
                break;
        }
        

        yield return new WaitForSeconds(1f);
       
        Game.AudioController.SetSirenSoundVolume(1f, 0.5f);
        
        yield return new WaitForSeconds(4f);
        
        Game.AudioController.SetSirenSoundVolume(0f, 1f);
        
        bool didWin = EvaluateWinCondition(npcToKill);

        
        yield return new WaitForSeconds(1.5f);
        
        
        // On a loss, the game-over sound plays about 10.5 s after the sequence starts, plus frame
        // time: 0.15 + 2 + 0.1 + 0.3 + 1.25 + 1 + 4 + 1.5 + 0.2.
        if (!didWin)
        {
            Game.UIController.ShowGameOver();
            yield return new WaitForSeconds(0.2f);
            Game.AudioController.PlayGameOver();
        }
        else
        {
            
            Game.AudioController.PlayCoffin();
            yield return new WaitForSeconds(3.2f);
            
            // The level switch happens while the scene is still dark; the 3 s inverted light loop
            // that follows brings the light back in the new level.
            Game.GameController.StartNextLevel();

            yield return StartCoroutine(LightAnimationLoop(postProcessing, 3f, true));
        }
    }

    private IEnumerator KillAnimationLoop(PostProcessingProfile postProcessing, float interpDuration, bool invert = false) {

        // interpTime sums scaled frame time and t is clamped, so the final tick lands on exactly 1
        // (0 when inverted): a 0.1 s loop with 0.04 s frames ticks at 0.4, 0.8 and 1. A duration
        // of 0 or less runs no tick.
        float interpTime = 0f;
        float t = 0f;
        while (interpTime < interpDuration) {
            interpTime += Time.deltaTime;
            if (!invert) {
                t = Mathf.Clamp01(interpTime / interpDuration);
            }
            else {
                t = Mathf.Clamp01(1f - interpTime / interpDuration);
            }
            KillAnimationTick(postProcessing, t);
            yield return new WaitForEndOfFrame();
        }
    }
     
    private IEnumerator LightAnimationLoop(PostProcessingProfile postProcessing, float interpDuration, bool invert = false) {

        float interpTime = 0f;
        float t = 0f;
        while (interpTime < interpDuration) {
            interpTime += Time.deltaTime;
            if (!invert) {
                t = Mathf.Clamp01(interpTime / interpDuration);
            }
            else {
                t = Mathf.Clamp01(1f - interpTime / interpDuration);
            }
            LightAnimationTick(postProcessing, t);
            yield return new WaitForEndOfFrame();
        }
    }

}
