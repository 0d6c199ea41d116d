using UnityEngine;

/// <summary>
/// Google plus log level.
/// </summary>
public enum GPLogLevel {
		/// <summary>
		/// The verbose level is used for logging events that
		/// may occur frequently.
		/// </summary>
		VERBOSE = 0,
		
		/// <summary>
		/// The info level is used for logging events that are
		/// informational in nature and do not indicate that an
		/// error occurred.
		/// </summary>
		INFO = 1,
		
		/// <summary>
		/// The warning level indicates that an unexpected event has
		/// occurred, but operation can continue. Warnings may indicate
		/// that an external dependency is not setup properly such as
		/// different versions of dependencies or missing packages.
		/// </summary>
		WARNING = 2,
		
		/// <summary>
		/// The error level indicates that a serious error has occurred and
		/// will prevent the operation from completing successfully.
		/// </summary>
		ERROR = 3		
}
