using UnityEngine;

/**
 * An enumeration of achievement states. An unlocked achievement is one that the user has earned. A revealed
 * achievement has appears as a normal part of the game. A hidden achievement only appears after it is
 * unlocked.
 */
public enum GPAchievementState {
    /**
     * Unlocked achievement state.
     */
    STATE_UNLOCKED = 0,
    
    /**
     * Revealed achievement state.
     */
    STATE_REVEALED = 1,
    
    /**
     * Hidden achievement state.
     */
    STATE_HIDDEN = 2    
};
