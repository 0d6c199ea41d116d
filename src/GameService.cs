using UnityEngine;

/// <summary>
/// Scores of the current game, the current level's best and the total of all games, saved in
/// PlayerPrefs under the leaderboard IDs and reported through Social.
/// </summary>
public class GameService : MonoBehaviour
{
    const string totalLeaderBoard = "LB_Total";

    public static int scoreCurrent;
    public static long highScoreCurrentLevel;
    public static long highScoreTotal;
    public static int previouslyReachedScore;
    public static bool newHighScore;

    /// <summary>
    /// "LB_" + the level's name, set by SetCurrentLeaderBoard.
    /// </summary>
    static string currentLeaderBoard;

    public void Init()
    {
        Social.localUser.Authenticate(delegate(bool success)
        {
            Debug.Log("Signed in to game services: " + success);
        });
        highScoreTotal = LoadScore(totalLeaderBoard);
    }

    public static void SetCurrentLeaderBoard(string id)
    {
        currentLeaderBoard = id;
        highScoreCurrentLevel = LoadScore(id);
    }

    /// <summary>
    /// At game over: the score joins the total and may become the level's best.
    /// </summary>
    public static void pushHighScore()
    {
        previouslyReachedScore = scoreCurrent;
        highScoreTotal += scoreCurrent;
        if (scoreCurrent > highScoreCurrentLevel)
        {
            highScoreCurrentLevel = scoreCurrent;
            newHighScore = true;
        }

        PlayerPrefs.SetString(currentLeaderBoard, highScoreCurrentLevel.ToString());
        PlayerPrefs.SetString(totalLeaderBoard, highScoreTotal.ToString());
        Social.ReportScore(highScoreCurrentLevel, currentLeaderBoard, ScoreReported);
        Social.ReportScore(highScoreTotal, totalLeaderBoard, ScoreReported);
    }

    /// <summary>
    /// Clears every saved value, not only the scores.
    /// </summary>
    public static void ResetStats()
    {
        PlayerPrefs.DeleteAll();

        scoreCurrent = 0;
        highScoreCurrentLevel = 0;
        highScoreTotal = 0;
        previouslyReachedScore = 0;
        newHighScore = false;
    }

    static long LoadScore(string leaderBoard)
    {
        return long.Parse(PlayerPrefs.GetString(leaderBoard, "0"));
    }

    static void ScoreReported(bool success)
    {
        if (!success)
            Debug.Log("Score not reported.");
    }
}
