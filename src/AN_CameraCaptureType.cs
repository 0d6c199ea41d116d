using UnityEngine;

/// <summary>
/// Explicit values keep the stored numbers stable if members are reordered.
/// </summary>
public enum AN_CameraCaptureType {
    /// <summary>
    /// THUMBNAIL
    /// </summary>
    Thumbnail = 0,
    
    /// <summary>
    /// FULLSIZE
    /// </summary>
    FullSizePhoto = 1
};
