using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;
/// <summary>
/// Achievement and leaderboard ids for this game. Each string is passed as the id to Play Games
/// calls, so it must equal the id registered with the service.
/// </summary>
public static class oyetipparun
{
    public const string achievement_unlock_goggles = "ACHIEVEMENT_UNLOCK_GOGGLES_ID";
    public const string achievement_unlock_skateboard = "ACHIEVEMENT_UNLOCK_SKATEBOARD_ID";
    public const string achievement_nerd = "ACHIEVEMENT_NERD_ID";
    public const string leaderboard_leaderboard = "LEADERBOARD_ID";
    public const string achievement_tippa = "ACHIEVEMENT_TIPPA_ID";
    public const string achievement_midas = "ACHIEVEMENT_MIDAS_ID";
    public const string achievement_lion = "ACHIEVEMENT_LION_ID";
    public const string achievement_unlock_jumping_shoes = "ACHIEVEMENT_UNLOCK_JUMPING_SHOES_ID";
    public const string achievement_flash = "ACHIEVEMENT_FLASH_ID";
    public const string achievement_tiger = "ACHIEVEMENT_TIGER_ID";
    public const string achievement_unlock_milk = "ACHIEVEMENT_UNLOCK_MILK_ID";
    public const string achievement_cheetah = "ACHIEVEMENT_CHEETAH_ID";
}
namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// An interface for interacting with GPGS Events and Quests instead of using 
    /// Unity's.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Increments the event.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);

        /// <summary>
        /// Fetches all the events.
        /// </summary>
        /// <param name="source">The source to fetch from.</param>
        /// <param name="callback">Callback invoked when events are loaded.</param>
        void FetchAllEvents(DataSource source,
            System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a single event.
        /// </summary>
        /// <param name="source">The source to fetch from.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Callback invoked when event is fetched.</param>
        void FetchEvent(DataSource source, string eventId,
            System.Action<ResponseStatus, IEvent> callback);
    }

    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is hidden.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is revealed.
        /// </summary>
        Revealed = 2,
    }
}
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate called for match event.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for client interactions with the Nearby API. These APIs are present
    /// only on Android.
    ///
    /// On iOS, we can connect to nearby devices using the native
    /// Multipeer Connectivity Framework.
    /// More on this here:
    /// https://developer.apple.com/library/ios/documentation/MultipeerConnectivity/Reference/MultipeerConnectivityFramework/index.html#//apple_ref/doc/uid/TP40013067
    /// This uses a mix of technologies
    /// to talk to nearby devices - Wifi, Bluetooth and Infrastructure Wifi.
    /// More here: https://forums.developer.apple.com/thread/15776
    /// and here: http://www.apple.com/proactive/appstories/
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a nearby endpoint is found. Notifies the local app that a remote
        /// endpoint that is advertising is available for connections.  Advertisers may
        /// be found through scanning or other discovery mechanisms.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when an endpoint is lost (for example, when it is out of range
        /// or otherwise unavailable).
        /// When this method is called, the framework assumes all connections
        /// to the endpoint are disconnected.  Your app should not call
        /// Disconnect(endpointId) when this method is called.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// A listener for incoming messages from a remote endpoint.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message was received from the remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint id that sent the message.
        /// </param>
        /// <param name="data">Payload (ie. Message).</param>
        /// <param name="isReliableMessage">True if this was a reliable message,
        /// false otherwise.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Called when an established connection with a remote endpoint is broken.
        /// The local endpoint can no longer send messages or streams to this
        /// endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">The unique ID of the remote endpoint
        /// that was disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }

    /// <summary>
    /// Result codes that can be returned in an InitializationResponse. These are
    /// present on Android only.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The initialization succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The initialization failed because the installed version of Google
        /// Play Services
        /// does not support the Nearby Connections API. To fix this, the user
        /// must upgrade the device to a newer version of Google Play Services.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// The initialization failed for an unknown reason.  Retrying may or may
        /// not succeed.
        /// </summary>
        InternalError = 2,
    }
}
namespace GooglePlayGames.BasicApi.Quests
{
    using GooglePlayGames.BasicApi.Multiplayer;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// The state of a milestone for a given player in the context
    /// of a given quest.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The quest or event has not yet started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// The quest or event has been started, but this milestone has not yet
        /// been completed.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// The quest or event has been started and this milestone has been
        /// completed, but its rewards
        /// have not yet been claimed.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// The rewards for this milestone have been claimed.
        /// </summary>
        Claimed = 4,
    }

    /// <summary>
    /// Return codes for the AcceptQuest operation.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// The quest was accepted successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The API call was invalid and the game contains a bug in the GPGS
        /// integration.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// An internal error occurred on the server.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The player is not logged in or the OAuth token is invalid.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The server did not respond in time.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest can no longer be accepted.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest has not yet reached its starting time. This may be
        /// because of the player's system
        /// clock, or because of clock drift on the game server compared to
        /// real time elsewhere.
        /// </summary>
        QuestNotStarted = 6,
    }
}
namespace GooglePlayGames.BasicApi
{
    using System;
    using System.Collections.Generic;

    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.OurUtils;

    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Data source to use when fetching data, events, quests, qchievements, etc
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache if present, otherwise read from network
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read from network only
        /// </summary>
        ReadNetworkOnly = 1,
    }

    // If new types are added, the values in the enum must match the Android
    //       SDK and all iOS SDKs
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Existing numbers must stay fixed too, since they are matched against the native SDK
        /// values; Unknown (-1) catches any value without a member here.
        /// </summary>
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
        Unknown = -1
    }

    // If new types are added, the values in the enum must match the Android
    //    SDK and all iOS SDKs
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Same rule applies here: 0 and 1 come from the native SDK values and must not be
        /// renumbered.
        /// </summary>
        File = 0,
        Stream = 1,

        // Used when new types are added that are not supported by this version
        // of the PGS SDK
        Unknown = -1
    }

    // If new states are added, the values in the enum must match the Android
    // SDK and all iOS SDKs
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Numbering starts at 1, so default(VideoCaptureOverlayState) is 0 and matches no member.
        /// </summary>
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,

        // Used when new states are added that are not supported by this version
        // of the PGS SDK
        Unknown = -1
    }

    /// <summary>
    /// TopScores starts the list at rank 1, and PlayerCentered starts it around the current player.
    /// Numbering starts at 1, so an uninitialised field holds 0, which is no member.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    /// <summary>
    /// Values run from 1 to 3; as above, 0 names no span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    /// <summary>
    /// Only 1 and 2 are valid here; a cast of 3 names nothing on either platform.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,

        // NOTE: There is no value for 3, as in Android the value COLLECTION_FRIENDS
        // does not exist and iOS has no value for this
        // Please do not add breaking enum changes!
    }

    /// <summary>
    /// Simplified way to specify where/how to display popups in Play Games
    /// contexts.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// These match Android's Gravity constants and combine by bitwise OR: TOP |
        /// CENTER_HORIZONTAL gives 49, top centre. LEFT (3) and RIGHT (5) already contain the
        /// CENTER_HORIZONTAL bit (1), so OR-ing it onto them changes nothing.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }

    public delegate void InvitationReceivedDelegate(
        Invitation invitation,
        bool shouldAutoAccept);
}
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// <para>Provides access to the status and value of the result of an asynchronous API call. See also: PendingResult. </para>
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// <para>Retrieves the results of the operation. </para>
        /// </summary>
        global::Com.Google.Android.Gms.Common.Api.Status getStatus();
    }

    /// <summary>
    /// <para>Called when a PendingResult is completed. </para>
    /// </summary>
    public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result
    {
        /// <param name="arg_Result_1">
        /// <para>the result when the pending call is ready. </para>
        /// </param>
        /// <java-name>
        /// onResult
        /// </java-name>
        void onResult(R arg_Result_1);
    }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// <para>The main entry point for accessing a player&apos;s stats. </para>
    /// </summary>
    public interface Stats
    {
        /// <java-name>
        /// loadPlayerStats
        /// </java-name>
        global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Extends Result, so one object gives both the call status and, through getPlayerStats, the
    /// loaded stats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
    {
        /// <java-name>
        /// getPlayerStats
        /// </java-name>
        PlayerStats getPlayerStats();
    }
}
namespace GooglePlayGames
{
    /// <summary>
    /// Reports a progress value for an id; the callback takes a single bool.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);

    /// <summary>
    /// Platform-specific hooks used by the native client; because the interface is internal, only
    /// this assembly can implement or call them.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// The native API client is passed as a raw IntPtr, which has to point to a live client for
        /// the call.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            System.Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        /// <summary>
        /// Builds the native platform configuration from the client configuration chosen by the
        /// game.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Takes one of the Gravity values above, possibly OR-combined, to set where popups appear.
        /// </summary>
        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);

        TokenClient CreateTokenClient(bool reset);
    }
}
namespace FFmpeg.AutoGen
{
    /// <summary>
    /// Represents a C# size_t value
    /// </summary>
    public struct size_t
    {
        /// <summary>
        /// Actual unsigned integer value
        /// </summary>
        public uint value;
    }
}
