/*
 * Connects a TwitchLib chat client using the bot name, token and channel held in static TwitchInfo
 * properties, and sends chat text through that shared client. Those properties must be set before
 * a Bot is constructed, because the constructor reads them. Send_Chat does nothing until a
 * constructor has created the client.
 */
using System;
using TwitchLib.Client.Models;
using TwitchLib.Client;

namespace Spin_That_Whale
{
  class JALVOTRATwitchLibChatBot
  {
    public JALVOTRATwitchLibChatBot()
    {
    }
    public static class TwitchInfo
    {
      public static string BotUserName { get; internal set; }
      public static string BotToken { get; internal set; }
      public static string ChannelName { get; internal set; }
      public static TwitchClient Client { get; internal set; }
      public static MainPage mainPage { get; internal set; }

    }

    public class Bot
    {
      public Bot()
      {
        // Missing or empty settings leave Client unset, so later Send_Chat calls quietly do
        // nothing.
        if (TwitchInfo.BotUserName == null || TwitchInfo.BotToken == null || TwitchInfo.ChannelName == null)
        {
          return;
        }
        if (TwitchInfo.BotUserName == "" || TwitchInfo.BotToken == "" || TwitchInfo.ChannelName == "")
        {
          return;
        }
        ConnectionCredentials credentials = new ConnectionCredentials(TwitchInfo.BotUserName, TwitchInfo.BotToken);

        TwitchInfo.Client = new TwitchClient();
        // The two '!' arguments are the chat and whisper command prefixes.
        TwitchInfo.Client.Initialize(credentials, TwitchInfo.ChannelName, '!', '!', true);
        TwitchInfo.Client.Connect();
      }
      public static void Send_Chat(string txt)
      {
        if (TwitchInfo.Client == null)
        {
          return;
        }
        try
        {
          // Exceptions from sending are caught and dropped, so a failed send never reaches the
          // caller.
          TwitchInfo.Client.SendMessage(TwitchInfo.ChannelName, txt);
        }
        catch (Exception)
        {

        }
      }
    }
  }
}
