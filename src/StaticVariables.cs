/*
 * Keeps scene references to effects, UI canvases and game systems in one component, reached
 * through a lazily found static instance. A few static values, such as the time speed and the
 * previous level's high score, are shared by every caller without going through the instance.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{
    public ParticleSystem explosionFX;
    public ParticleSystem explosionFailFX;
    public ParticleSystem explosionFailGroundFX;
    public ParticleSystem splatFX;

    public static float speedOfTime = 1;

    public MesserInstant messerInstant;
    public BirdControl birdControl;
    public ParticleSystem enemySurviveFX;

    public DescriptionOfFailure DescriptionOfFailure;
    public Canvas canvasPaper;
    public ShowWarningBar Warning;
    public AdditionaBirdsGUI canvasAcceptBirds;
    public GameOver canvasGameOver;

    public StateManager stateManager;
    public LevelConfig levelConfig;
    public AdditionalBirds additionalBirds;
    public Lives livesScript;
    public WaitScreen waitScreen;

    public Disguise disguise;
    public static long HighScoreFromPreviousLevel = 0;
    public MaintainBirdSlots maintainBirdSlots;
    public GamePayment gamePayment;
    public GameService gameService;
    public GameAdv gameAdv;
    public Achievements achievements;

    private static StaticVariables _instance = null;

    /// <summary>
    /// Searches the scene the first time it is read and caches the result; if no such component
    /// exists the search repeats on every read and returns null.
    /// </summary>
    public static StaticVariables instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (StaticVariables)FindObjectOfType(typeof(StaticVariables));
            }

            return _instance;
        }
    }

    public static bool resetStats;

    /// <summary>
    /// Raises the static resetStats flag before asking GameService to reset its stats.
    /// </summary>
    public void ResetPlayerPrefs()
    {
        resetStats = true;
        GameService.ResetStats();
    }
}
