/*
 * Tests the chat bot end to end over a real socket and through the static TwitchInfo settings. One
 * test plays the chat server on a loopback port and checks each line the bot writes. The other
 * checks that a missing setting leaves no client. The settings are static and shared between the
 * tests, so the theory resets Client before every run.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;
using static Spin_That_Whale.JALVOTRATwitchLibChatBot;

namespace Spin_That_Whale.Tests
{
    /// <summary>
    /// Drives JALVOTRATwitchLibChatBot.Bot as MainPage.Load_Bot_Button does, against a chat server
    /// that the test runs on 127.0.0.1. TwitchInfo is static, so these tests share one class.
    /// </summary>
    public class BotTests
    {
        [Fact]
        public async Task Bot_connects_joins_and_sends_chat_to_the_channel()
        {
            // Port 0 lets the system pick a free port, which the next steps read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // This must be set before new Bot(), since the client reads it on its own thread
                // once it starts connecting.
                Environment.SetEnvironmentVariable("TWITCH_CHAT_SERVER", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                TwitchInfo.BotUserName = "wallybot";
                TwitchInfo.BotToken = "secret";
                TwitchInfo.ChannelName = "WhaleChannel";

                new Bot();

                using (TcpClient server = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10)))
                {
                    // Makes a ReadLine fail after ten seconds instead of hanging when the bot
                    // writes nothing.
                    server.ReceiveTimeout = 10000;
                    StreamReader reader = new StreamReader(server.GetStream());
                    // The bare token "secret" gets the "oauth:" prefix added before it is sent.
                    Assert.Equal("PASS oauth:secret", reader.ReadLine());
                    Assert.Equal("NICK wallybot", reader.ReadLine());
                    Assert.StartsWith("CAP REQ", reader.ReadLine());
                    // "WhaleChannel" is lowercased when the client is initialised, so the join
                    // goes to #whalechannel.
                    Assert.Equal("JOIN #whalechannel", reader.ReadLine());

                    Bot.Send_Chat("Wally Picks: Tetris!");

                    Assert.Equal("PRIVMSG #whalechannel :Wally Picks: Tetris!", reader.ReadLine());
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Theory]
        [InlineData("wallybot", "secret", "")]
        [InlineData("wallybot", null, "whalechannel")]
        public void Bot_without_all_three_settings_leaves_no_client_and_Send_Chat_does_nothing(string userName, string token, string channel)
        {
            // Clears any client left by the other test, so the null check below only passes if Bot
            // creates none.
            TwitchInfo.Client = null;
            TwitchInfo.BotUserName = userName;
            TwitchInfo.BotToken = token;
            TwitchInfo.ChannelName = channel;

            new Bot();

            Assert.Null(TwitchInfo.Client);
            // There is no assertion here: the run passes only if Send_Chat returns without
            // throwing while Client is null.
            Bot.Send_Chat("Games list cleared");
        }
    }
}
