using UnityEngine;

/// <summary>
/// Google play games activity result codes.
/// In addition to the standard result codes applicable to all activities,
/// these values apply to the the results passed back from invoking Google Play Games
/// activity intents.  For example, if you use a startActivityForResult
/// to start a GooglePlay Games leaderboard, the Activity result will contain
/// one of these codes.
/// </summary>
public enum GP_GamesActivityResultCodes {
		/// <summary>
		/// The operation succeeded.
		/// </summary>
        RESULT_OK = -1,
		
		/// <summary>
		/// The user decided to cancel the entire flow.
		/// Perhaps the user decided to cancel a sign-in flow, or the user pressed the back button from the connecting page in the invitation or waiting room flows.
		/// </summary>
        RESULT_CANCELED = 0,
		
		/// <summary>
		/// The first activity result user code that can be used in your own enums. Codes less than this
		/// value are reserved.
		/// </summary>
        RESULT_FIRST_USER = 1,
		
		/// <summary>
		/// If this value is returned, the user is in need of reconnecting to Google Play games.
		/// This needs to be handled gracefully with an in-game prompt to login with the appropriate
		/// account.  This value should be handled by ignored or immediately resuming the previous
		/// activity. Another request to the Google Play games client API will result in a new sign-in
		/// screen being triggered to get the user to reconnect to Google Play Games Services.
		/// </summary>
        RESULT_RECONNECT_REQUIRED = 10001,
		
		/// <summary>
		/// The call to establish an initial connection to the Google Games Services did not succeed.
		/// The presence of the Google client SDK should be checked to ensure there is not
		/// a problem attempting to resume the pending client request.
		/// </summary>
        RESULT_SIGN_IN_FAILED = 10002,
		
		/// <summary>
		/// The call to license the APK with Google Play licensing service failed. This
		/// callback is passed to us if licensing has not yet fired, but the license result
		/// cannot be guaranteed.
		/// This should ignored or at worst immediately resume the pending operation.
		/// </summary>
        RESULT_LICENSE_FAILED = 10003,
		
		/// <summary>
		/// This error code indicates that google play game services mis-configured.
		/// An example of a mis-configuration situation is a game trying to use a real time
		/// multiplayer invitation UI, but has not enabled the real time multiplayer API.
		/// </summary>
        RESULT_APP_MISCONFIGURED = 10004,
		
		/// <summary>
		/// This result code is returned when the user leaves a room which has either been
		/// auto-matched or has been explicitly created by a PlayGamesClient.rooms.createRoom request.
		/// What to do when this result code is returned depends on the details of the game's server-side
		/// logic, and whether the user can re-join the left room. (i.e: whether it's a reconnect-able game or not)
		///
		/// For games which allow rejoining rooms, this request, and all other requests are rejected until
		/// the user signs out and becomes a guest again.
		/// 
		/// Warning: Calling this for an auto-matched room will permenantly abandon the room,
		/// you can not re-join a room once you leave it via an intent.
		/// </summary>
        RESULT_LEFT_ROOM = 10005,
		
		/// <summary>
		/// A room cannot continue due to a network failure.
		/// </summary>
        RESULT_NETWORK_FAILURE = 10006,
		
		/// <summary>
		/// A network failure has occurred while we were submitting gift requests to other players.
		/// </summary>
        RESULT_SEND_REQUEST_FAILED = 10007,
		
		/// <summary>
		/// A request to return a room has failed due to the room no longer being valid. This may be due to a normal timeout.
		/// Rooms are normally copmpletely destroyed 24 hours after their creation, so they can conceivably time out during
		/// a flow.
		/// </summary>
		RESULT_INVALID_ROOM = 10008
}
