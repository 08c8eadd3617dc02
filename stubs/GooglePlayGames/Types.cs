// Stand-in for the Play Games plug-in (not its code): the types that
// src/GooglePlayGames/BasicApi/Events/SampleScene.cs names and no file holds, declared with no
// members, and the namespaces that scripts name in a using and take nothing from.
namespace GooglePlayGames
{
    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }
    public enum CommonStatusCodes { }
    public class PlayerStats { }
    public struct PlayGamesClientConfiguration { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame { }

namespace GooglePlayGames.OurUtils { }

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public interface PendingResult<R> { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}

namespace MoreMountains.Tools { }
