using UnityEngine;

/**
 * An enumeration of collections for which leaderboard scores may be shown.
 */
public enum GCCollectionType {
    /**
     * Show global leaderboards on the front page.
     */
    GLOBAL = 1,
    
    /**
     * Show your friends' leaderboards on the front page.
     */
    FRIENDS = 0    
};
