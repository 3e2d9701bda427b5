// Stand-in for UnityEngine.SocialPlatforms: the local user and score interfaces used with Social (Game Center).
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        // Signs the user in and calls back with the result.
        void Authenticate(System.Action<bool> callback);

        bool authenticated { get; }
        string id { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
        int rank { get; }
    }
}
