using UnityEngine;

/**
 * An enumeration of collections for which leaderboard scores may be shown.
 */
public enum GPCollectionType {
    /**
     * Show global leaderboards on the front page.
     */
    GLOBAL = 0,
    
    /**
     * Show your friends' leaderboards on the front page.
     */
    FRIENDS = 1    
};
