using UnityEngine;

/// <summary>
/// Unlocks each achievement once: reported through Social at 100% and remembered in PlayerPrefs
/// under its ID. The counted ones (blind messer, never give up, liberator) add up a game's events
/// at game over and report the progress towards their goal.
/// </summary>
public class Achievements : MonoBehaviour
{
    public static Achievements instance;

    const int blindMesserGoal = 100;
    const int neverGiveUpGoal = 50;
    const int liberatorGoal = 100;

    int blindMesserCount;
    int neverGiveUpCount;
    int liberatorCount;

    void Awake()
    {
        instance = this;
    }

    public void OnGoodMesser() { Unlock("ACH_GoodMesser"); }
    public void OnExcellentMesser() { Unlock("ACH_ExcellentMesser"); }
    public void OnAwesomeMesser() { Unlock("ACH_AwesomeMesser"); }
    public void OnAlliedForces() { Unlock("ACH_AlliedForces"); }
    public void OnNoMoreAlone() { Unlock("ACH_NoMoreAlone"); }
    public void OnNextBird() { Unlock("ACH_NextBird"); }
    public void OnPersistentPlayer() { Unlock("ACH_PersistentPlayer"); }
    public void OnLevelMexico() { Unlock("ACH_LevelMexico"); }
    public void OnLevelAsia() { Unlock("ACH_LevelAsia"); }
    public void OnLevelArctic() { Unlock("ACH_LevelArctic"); }
    public void OnAlienEncounter() { Unlock("ACH_AlienEncounter"); }
    public void OnUfoSeeker() { Unlock("ACH_UfoSeeker"); }
    public void OnCityExplorer() { Unlock("ACH_CityExplorer"); }
    public void OnMexicoExplorer() { Unlock("ACH_MexicoExplorer"); }
    public void OnAsiaExplorer() { Unlock("ACH_AsiaExplorer"); }
    public void OnArcticExplorer() { Unlock("ACH_ArcticExplorer"); }

    /// <summary>
    /// flocks: how many flocks of ten birds besides the main bird are unlocked.
    /// </summary>
    public void OnFlock(int flocks)
    {
        if (flocks >= 1)
            Unlock("ACH_Flock");
    }

    public void OnBlindMesser() { blindMesserCount++; }
    public void OnNeverGiveUp() { neverGiveUpCount++; }
    public void OnLiberator() { liberatorCount++; }

    public void saveOnBlindMesser()
    {
        SaveCount("ACH_BlindMesser", blindMesserCount, blindMesserGoal);
        blindMesserCount = 0;
    }

    public void saveNeverGiveUp()
    {
        SaveCount("ACH_NeverGiveUp", neverGiveUpCount, neverGiveUpGoal);
        neverGiveUpCount = 0;
    }

    public void saveLiberator()
    {
        SaveCount("ACH_Liberator", liberatorCount, liberatorGoal);
        liberatorCount = 0;
    }

    void Unlock(string id)
    {
        if (PlayerPrefs.GetInt(id, 0) == 1)
            return;
        Social.ReportProgress(id, 100, delegate(bool success)
        {
            if (success)
                PlayerPrefs.SetInt(id, 1);
        });
    }

    /// <summary>
    /// The saved total is kept under the ID + "Count"; reaching the goal unlocks the achievement.
    /// </summary>
    void SaveCount(string id, int count, int goal)
    {
        if (count == 0 || PlayerPrefs.GetInt(id, 0) == 1)
            return;
        int total = PlayerPrefs.GetInt(id + "Count", 0) + count;
        PlayerPrefs.SetInt(id + "Count", total);
        if (total >= goal)
            Unlock(id);
        else
            Social.ReportProgress(id, 100.0 * total / goal, delegate(bool success) { });
    }
}
