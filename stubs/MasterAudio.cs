// Stand-in for the MasterAudio sound manager plug-in: no sound device here, a played sound is only logged by its name.
using UnityEngine;
using DarkTonic.MasterAudio;

public class MasterAudio
{
    public static float MasterVolumeLevel = 1f;
    public static float PlaylistMasterVolume = 1f;

    static readonly PlaylistController playlistController = new PlaylistController();

    public static PlaylistController OnlyPlaylistController
    {
        get { return playlistController; }
    }

    /// <summary>
    /// Logs the sound's name; a muted master volume plays nothing.
    /// </summary>
    public static void PlaySound(string soundName)
    {
        if (MasterVolumeLevel > 0f)
        {
            Debug.Log("Sound: " + soundName);
        }
    }

    public static void StartPlaylist(string playlistName)
    {
        playlistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
    }

    public static void PausePlaylist(string playlistName)
    {
        if (playlistController.PlaylistState == PlaylistController.PlaylistStates.Playing)
        {
            playlistController.PlaylistState = PlaylistController.PlaylistStates.Paused;
        }
    }

    public static void ResumePlaylist(string playlistName)
    {
        if (playlistController.PlaylistState == PlaylistController.PlaylistStates.Paused)
        {
            playlistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        }
    }
}

namespace DarkTonic.MasterAudio
{
    public class PlaylistController
    {
        public enum PlaylistStates
        {
            Playing,
            Paused,
            Stopped
        }

        public PlaylistStates PlaylistState { get; internal set; } = PlaylistStates.Stopped;
    }
}
