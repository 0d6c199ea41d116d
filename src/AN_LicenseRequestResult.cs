using UnityEngine;

/// <summary>
/// Only RESULT_LICENSED (0) means licensed. RESULT_RETRY is a server error that can be retried, and
/// codes 3 to 9 are failures of the check itself.
/// </summary>
public enum AN_LicenseRequestResult {
    /// <summary>
    /// APP_LICENSED
    /// </summary>
    RESULT_LICENSED = 0,
    
    /// <summary>
    /// GOOGLE_SERVER_BUSY_OR_ERROR
    /// </summary>
    RESULT_RETRY = 1,
    
    /// <summary>
    /// APP_NOT_LICENSED
    /// </summary>
    RESULT_NOT_LICENSED = 2,
    
    /// <summary>
    /// CHECK_IN_PROGRESS
    /// </summary>
    ERROR_CHECK_IN_PROGRESS = 3,
    
    /// <summary>
    /// INVALID_PACKAGE_NAME
    /// </summary>
    ERROR_INVALID_PACKAGE_NAME = 4,
    
    /// <summary>
    /// INVALID_PUBLIC_KEY
    /// </summary>
    ERROR_INVALID_PUBLIC_KEY = 5,
    
    /// <summary>
    /// MISSING_PERMISSION
    /// </summary>
    ERROR_MISSING_PERMISSION = 6,
    
    /// <summary>
    /// NON_MATCHING_UID
    /// </summary>
    ERROR_NON_MATCHING_UID = 7,
    
    /// <summary>
    /// NOT_MARKET_MANAGED
    /// </summary>
    ERROR_NOT_MARKET_MANAGED = 8,
    
    /// <summary>
    /// ERROR_UNKNOWN
    /// </summary>
    ERROR_UNKNOWN = 9
};
