using UnityEngine;

/// <summary>
/// G connection state.
/// </summary>
public enum GPConnectionState { 
            /// <summary>
            /// The state is not yet safely configured.  This is an error state.
            /// This should only occur if, for some reasons, the manifest is not configured
            /// correctly.
            /// </summary>
   STATE_UNCONFIGURED=0, 
            /// <summary>
            /// The GPGameHelper is currently disconnected.  This state occurs when connect hasn't
            /// yet successfully been called, or when connect has been called, but the user cancelled
            /// the sign in operation.
            /// </summary>
   	STATE_DISCONNECTED=1, 
            /// <summary>
            /// A connection to the HelperManager is being established now.
            /// </summary>
   	STATE_CONNECTING=2,
            /// <summary>
            /// The GPGameHelper is successfully connected to the service.
            /// </summary>
   	STATE_CONNECTED=3

}
