// Stand-in for the TwitchLib.Client package, which the package registry does not serve: only the
// members that Spin_That_Whale calls.
namespace TwitchLib.Client.Models
{
    public class ConnectionCredentials
    {
        public ConnectionCredentials(string username, string oauthToken)
        {
            TwitchUsername = username;
            TwitchOAuth = oauthToken;
        }

        internal string TwitchUsername { get; }
        internal string TwitchOAuth { get; }
    }

    public class ChatMessage
    {
        public string Message { get; internal set; }
        public bool IsBroadcaster { get; internal set; }
        public bool IsModerator { get; internal set; }
    }

    public class WhisperMessage
    {
        public string Username { get; internal set; }
        public string Message { get; internal set; }
    }
}
