using UnityEngine;

/// <summary>
/// These codes are not contiguous. Values 8 to 13 are unused, and the 2000s are write and key
/// errors. Among the network codes, 3 and 4 may still carry data that should be refreshed later, 5
/// is queued for an automatic retry, and only 6 cannot recover. Success is only 0, so checks should
/// compare exact values rather than ranges.
/// </summary>
public enum GP_AppStateStatusCodes {
    /// <summary>
    /// The operation was successful.
    /// </summary>
    STATUS_OK = 0,
    
    /// <summary>
    /// The operation failed without a more specific error code.
    /// </summary>
    STATUS_INTERNAL_ERROR = 1,
    
    /// <summary>
    /// An authentication error occurred while connecting to the AppState service.
    /// </summary>
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    
    /// <summary>
    /// A recoverable network error occurred (e.g. a client-side timeout) and the result of the operation may contain
    /// data from the local cache but should be refreshed once the device has a current network connection.
    /// </summary>
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    
    /// <summary>
    /// A recoverable network error occurred (e.g. a server-side timeout) and the result of the operation contains
    /// possibly-incomplete/inconsistent data that should be re-fetched once the device has a current network
    /// connection.
    /// </summary>
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    
    /// <summary>
    /// A recoverable network error occurred (e.g. an update request occurring while the device is offline) and the
    /// operation has been placed in a queue for automatic retry when the device next encounters network availability.
    /// </summary>
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    
    /// <summary>
    /// A non-recoverable network error occurred (e.g. the application is not authorized to access the App State API).
    /// </summary>
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    
    /// <summary>
    /// A developer error occurred (e.g. an invalid state key is being accessed).
    /// </summary>
    STATUS_DEVELOPER_ERROR = 7,
    
    /// <summary>
    /// The operation was interrupted.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    
    /// <summary>
    /// The requested resource failed to return in a reasonable amount of time.
    /// </summary>
    STATUS_TIMEOUT = 15,
    
    /// <summary>
    /// An attempt was made to write data using an out-of-date cloud version.
    /// </summary>
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    
    /// <summary>
    /// An attempt was made to write more data than is allowed for the given key.
    /// </summary>
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    
    /// <summary>
    /// An attempt was made to read a key which has not been created.
    /// </summary>
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    
    /// <summary>
    /// An attempt was made to write to a state key which is not allowed by the application's quota.
    /// </summary>
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
};
