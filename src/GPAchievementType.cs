using UnityEngine;

/**
 * An enumeration of achievement types. A standard achievement is either locked or unlocked. An incremental
 * achievement has a target number of steps and can have steps incremented toward that target.
 */
public enum GPAchievementType {
    /**
     * Standard achievement type.
     */
    TYPE_STANDARD = 0,
    
    /**
     * Incremental achievement type.
     */
    TYPE_INCREMENTAL = 1    
};
