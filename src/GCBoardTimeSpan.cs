using UnityEngine;

/**
 * An enumeration of time spans for which leaderboard scores may be shown.
 */
public enum GCBoardTimeSpan {
    /**
     * All time leaderboard data.
     */
    ALL_TIME = 2,
    
    /**
     * One week leaderboard data.
     */
    WEEK = 1,
    
    /*
     * Today's leaderboard data
     */
    TODAY = 0   
};
