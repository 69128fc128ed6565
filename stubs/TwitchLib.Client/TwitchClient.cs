// Stand-in for the TwitchLib.Client package, which the package registry does not serve: only the
// members that Spin_That_Whale calls. Twitch chat is IRC over TCP; the server is the one that the
// environment variable TWITCH_CHAT_SERVER names as host:port, else Twitch's own.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace TwitchLib.Client
{
    public class TwitchClient
    {
        private const string TwitchChatServer = "irc.chat.twitch.tv:6667";

        private readonly object sendLock = new object();
        private ConnectionCredentials credentials;
        private string channel;
        private TcpClient tcp;
        private StreamWriter writer;

        public event EventHandler<OnLogArgs> OnLog;
        public event EventHandler<OnConnectedArgs> OnConnected;
        public event EventHandler<OnJoinedChannelArgs> OnJoinedChannel;
        public event EventHandler<OnMessageReceivedArgs> OnMessageReceived;
        public event EventHandler<OnWhisperReceivedArgs> OnWhisperReceived;
        public event EventHandler<OnNewSubscriberArgs> OnNewSubscriber;

        /// <summary>
        /// Initialize ignores the two command identifiers and autoReListenOnExceptions in this
        /// stub, unlike TwitchLib, where a chat or whisper message starting with an identifier also
        /// raises a command-received event.
        /// </summary>
        public void Initialize(ConnectionCredentials credentials, string channel, char chatCommandIdentifier = '!', char whisperCommandIdentifier = '!', bool autoReListenOnExceptions = true)
        {
            this.credentials = credentials;
            this.channel = channel.ToLowerInvariant();
        }

        /// <summary>
        /// Returns at once; the connection, login and every event run on a background thread.
        /// </summary>
        public void Connect()
        {
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            lock (sendLock)
            {
                writer = null;
            }
            tcp?.Close();
        }

        public void SendMessage(string channel, string message)
        {
            Send("PRIVMSG #" + channel.ToLowerInvariant() + " :" + message);
        }

        public void SendWhisper(string username, string message)
        {
            Send("PRIVMSG #" + channel + " :/w " + username + " " + message);
        }

        private void Listen()
        {
            try
            {
                string server = Environment.GetEnvironmentVariable("TWITCH_CHAT_SERVER");
                if (string.IsNullOrEmpty(server))
                {
                    server = TwitchChatServer;
                }
                int colon = server.LastIndexOf(':');
                tcp = new TcpClient(server.Substring(0, colon), int.Parse(server.Substring(colon + 1)));
                StreamReader reader = new StreamReader(tcp.GetStream());
                lock (sendLock)
                {
                    writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                }
                string token = credentials.TwitchOAuth;
                Send("PASS " + (token.StartsWith("oauth:") ? token : "oauth:" + token));
                Send("NICK " + credentials.TwitchUsername);
                Send("CAP REQ :twitch.tv/tags twitch.tv/commands");
                Send("JOIN #" + channel);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Log(line);
                    Handle(line);
                }
            }
            catch (Exception e)
            {
                Log(e.Message);
            }
        }

        /// <summary>
        /// Splits "@tags :prefix COMMAND params :text" and raises the event that the command stands for.
        /// </summary>
        private void Handle(string line)
        {
            string tags = "";
            if (line.StartsWith("@"))
            {
                tags = line.Substring(1, line.IndexOf(' ') - 1);
                line = line.Substring(line.IndexOf(' ') + 1);
            }
            string sender = "";
            if (line.StartsWith(":"))
            {
                sender = line.Substring(1, line.IndexOf(' ') - 1).Split('!')[0];
                line = line.Substring(line.IndexOf(' ') + 1);
            }
            string text = "";
            int textStart = line.IndexOf(" :");
            if (textStart >= 0)
            {
                text = line.Substring(textStart + 2);
                line = line.Substring(0, textStart);
            }
            string[] command = line.Split(' ');
            string target = command.Length > 1 ? command[1] : "";

            switch (command[0])
            {
                case "PING":
                    Send("PONG :" + text);
                    break;
                case "001":
                    OnConnected?.Invoke(this, new OnConnectedArgs { AutoJoinChannel = channel });
                    break;
                case "JOIN":
                    if (string.Equals(sender, credentials.TwitchUsername, StringComparison.OrdinalIgnoreCase))
                    {
                        OnJoinedChannel?.Invoke(this, new OnJoinedChannelArgs { Channel = target.TrimStart('#') });
                    }
                    break;
                case "PRIVMSG":
                    if (target == "#" + channel)
                    {
                        string badges = Tag(tags, "badges");
                        OnMessageReceived?.Invoke(this, new OnMessageReceivedArgs
                        {
                            ChatMessage = new ChatMessage
                            {
                                Message = text,
                                IsBroadcaster = badges.Contains("broadcaster/") || sender == channel,
                                IsModerator = Tag(tags, "mod") == "1" || badges.Contains("moderator/")
                            }
                        });
                    }
                    break;
                case "WHISPER":
                    OnWhisperReceived?.Invoke(this, new OnWhisperReceivedArgs { WhisperMessage = new WhisperMessage { Username = sender, Message = text } });
                    break;
                case "USERNOTICE":
                    if (Tag(tags, "msg-id") == "sub")
                    {
                        // OnNewSubscriberArgs carries no data in this stub, unlike TwitchLib,
                        // whose arguments give the subscriber and the channel.
                        OnNewSubscriber?.Invoke(this, new OnNewSubscriberArgs());
                    }
                    break;
            }
        }

        private static string Tag(string tags, string name)
        {
            foreach (string tag in tags.Split(';'))
            {
                if (tag.StartsWith(name + "="))
                {
                    return tag.Substring(name.Length + 1);
                }
            }
            return "";
        }

        /// <summary>
        /// Throws when not connected; every line but PASS also goes to OnLog.
        /// </summary>
        private void Send(string line)
        {
            lock (sendLock)
            {
                if (writer == null)
                {
                    throw new InvalidOperationException("Not connected to the chat server.");
                }
                writer.WriteLine(line);
            }
            if (!line.StartsWith("PASS "))
            {
                Log(line);
            }
        }

        private void Log(string data)
        {
            OnLog?.Invoke(this, new OnLogArgs { DateTime = DateTime.Now, BotUsername = credentials.TwitchUsername, Data = data });
        }
    }
}
