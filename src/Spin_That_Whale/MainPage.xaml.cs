using DrWPF.Windows.Controls;
using static Spin_That_Whale.JALVOTRATwitchLibChatBot;
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using System.Timers;
using Microsoft.Extensions.Logging;

namespace Spin_That_Whale
{
    /// <summary>
    /// Interaction logic for MainPage.xaml
    /// </summary>
    public partial class MainPage : Page
    {

        /// <summary>
        /// Tuning values read while spinning. Every count here is in timer ticks, not milliseconds,
        /// so how long a spin lasts depends on the real tick rate.
        /// </summary>
        public struct Spinner_Settings
        {
            public static int MaxSpeed = 2;
            /// <summary>
            /// Ticks spent at full speed before the random extra stretch begins.
            /// </summary>
            public static int HoldTime = 150;

            /// <summary>
            /// Random.Next excludes its upper bound, so the extra stretch is 25 to 74 ticks.
            /// </summary>
            public static int Minimum_Random = 25;
            public static int Maximum_Random = 75;

            public static double FontSize = 22;
            /// <summary>
            /// Must match the 60-pixel height of WinnerIndicator so the item under the centre line
            /// fills the gold border.
            /// </summary>
            public static double Height = 60;

            /// <summary>
            /// Each tick moves Offset by this times speedMultiplier: 0.05 × 2 = 0.1 at full speed.
            /// </summary>
            public static double SpinSpeedMultiplier = 0.05;
        }
        /// <summary>
        /// Run order is SpinUp, Hold, RandomHold, SpinDown, SpinDownEx, Reset; each phase sets the
        /// next one itself.
        /// </summary>
        private enum phase
        {
            SpinUp,
            Hold,
            RandomHold,
            SpinDown,
            Reset,
            SpinDownEx
        }
        /// <summary>
        /// DispatcherTimer ticks on the UI thread, so DSPT_Tick can touch controls without
        /// Dispatcher.Invoke.
        /// </summary>
        DispatcherTimer DSPT = new DispatcherTimer();
        /// <summary>
        /// Per-spin state kept as a struct in a field; change it only through cSpinner, since a
        /// copy would not feed back into the spin.
        /// </summary>
        struct Spinner
        {
            public phase CurrentPhase;
            public double speedMultiplier;
            public double RandomTime;
            public double cHoldTime;
            public double cRandomTime;
            public DateTime cBeepTime;
        }


        Spinner cSpinner = new Spinner();
        /// <summary>
        /// So our timer can update the text
        /// </summary>
        public string ChatSpinnerName { get; internal set; }

        public MainPage()
        {
            InitializeComponent();

            // MainWindow navigates back to this instance through Common_Class.mainPage, so it must
            // be set before those buttons are used.
            Common_Class.mainPage = this;
            TwitchInfo.mainPage = this; //Let the TwitchInfo Class know about us

            //Play a short silent file to warm up the sound player
            SoundPlayer player = new SoundPlayer(Spin_That_Whale.Properties.Resources.Silent);
            player.Play();

            DSPT.Tick += DSPT_Tick;
            //For whatever reason the default wants to tick so fast you'd think it's intentionally toying with you.
            DSPT.Interval = new TimeSpan(0, 0, 0, 0, 1);

        }
        /// <summary>
        /// Simple method to thread safe add text to the Text list
        /// </summary>
        /// <param name="Value">The string you wish to add</param>
        public void AppendGame(string value)
        {
            // Chat handlers call this off the UI thread; Invoke reruns it on the UI thread and
            // blocks the caller until it finishes.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action<string>(AppendGame), value);
            }
            else
            {
                // value already ends with a line break added by the chat handler, so entries stay
                // one per line.
                LoadBoxText.Text += value;

                Bot.Send_Chat(value + " Added");
            }
        }
        public void RemoveGame(string value)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action<string>(RemoveGame), value);
            }
            else
            {
                // The length comparison is the only found or not-found test; uppercasing keeps the
                // length of ordinary text, so a change comes from the removal.
                int Count = LoadBoxText.Text.Length;
                // Both sides are uppercase, so matching ignores case, but the whole box is left
                // uppercased. value ends with a line break and must start a line, so only whole
                // entries followed by one can match, and every occurrence is removed.
                LoadBoxText.Text = Regex.Replace(LoadBoxText.Text.ToUpper(), "(?m)^" + Regex.Escape(value ?? ""), "");
                if (LoadBoxText.Text.Length != Count)
                {
                    Bot.Send_Chat(value + " Removed!");
                }
                else
                {
                    Bot.Send_Chat(value + " Not found!");
                }
            }
        }
        public void ClearGames()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(ClearGames));
            }
            else
            {
                LoadBoxText.Text = "";
                // Items.Clear throws while ItemsSource is set, so ItemsSource is dropped first.
                SpinnerListbox.ItemsSource = null;
                SpinnerListbox.Items.Clear();
                Bot.Send_Chat("Games list cleared");
            }
        }
        public void ListGames()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(ListGames));

            }
            else
            {
                // Blank lines are skipped, as LoadSpinner skips them.
                string[] str = LoadBoxText.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                string combined = "";
                foreach (string s in str)
                {
                    combined += " " + s + " | ";
                }
                // Drops the leading space and the final "| ": "A\r\nB\r\n" gives "A |  B ". An
                // empty box gives an empty list.
                if (combined != "") combined = combined.Substring(1, combined.Length - 3);

                Bot.Send_Chat("Game List: " + combined);
            }
        }

        /// <summary>
        /// Called by DSPT(Dispatch Time)
        /// Is our acceleration timimg for the List Spinner
        /// </summary>
        private void DSPT_Tick(object sender, EventArgs e)
        {
            //Update The string - in case chat changes it
            SpinnerName.Text = ChatSpinnerName;

            // Runs before the phase logic on every tick, including the Reset tick, so the
            // announced winner is the item last found at the centre.
            Select_MiddleNode();
            switch (cSpinner.CurrentPhase)
            {
                case phase.SpinUp:
                    //Slowly work us up to the max speed as defined by MaxSpeed
                    cSpinner.speedMultiplier = cSpinner.speedMultiplier + 0.1;
                    // Adding 0.1 from 0 takes about 20 ticks to reach MaxSpeed 2.
                    if (cSpinner.speedMultiplier >= Spinner_Settings.MaxSpeed)
                    {
                        cSpinner.CurrentPhase = phase.Hold;
                    }
                    //This makes the spin go faster and base it maximum speed
                    SpinnerListbox.Offset -= (Spinner_Settings.SpinSpeedMultiplier * cSpinner.speedMultiplier);
                    break;
                case phase.Hold:
                    //Ride at our maximum speed for a bit
                    cSpinner.cHoldTime = cSpinner.cHoldTime + 1;
                    if (cSpinner.cHoldTime >= Spinner_Settings.HoldTime)
                    {
                        cSpinner.CurrentPhase = phase.RandomHold;
                    }
                    SpinnerListbox.Offset -= (Spinner_Settings.SpinSpeedMultiplier * cSpinner.speedMultiplier);
                    break;
                case phase.RandomHold:
                    //Generate a new RandomTime, this will loop until we're done.
                    if (cSpinner.RandomTime == 0)
                    {
                        Random random = new Random();
                        cSpinner.RandomTime =
                            random.Next(
                                Spinner_Settings.Minimum_Random,
                                Spinner_Settings.Maximum_Random
                                );
                    }
                    cSpinner.cRandomTime = cSpinner.cRandomTime + 1;
                    if (cSpinner.cRandomTime >= cSpinner.RandomTime)
                    {
                        cSpinner.CurrentPhase = phase.SpinDown;
                    }
                    SpinnerListbox.Offset -= (Spinner_Settings.SpinSpeedMultiplier * cSpinner.speedMultiplier);
                    break;
                case phase.SpinDown:
                    //Spin Down in a predetermined way.
                    cSpinner.speedMultiplier = cSpinner.speedMultiplier - 0.1;
                    // With MaxSpeed 2 the multiplier is already under 3, so this phase lasts one
                    // tick and the slowdown happens in SpinDownEx.
                    if (cSpinner.speedMultiplier <= 3)
                    {
                        cSpinner.CurrentPhase = phase.SpinDownEx;
                    }
                    SpinnerListbox.Offset -= (Spinner_Settings.SpinSpeedMultiplier * cSpinner.speedMultiplier);
                    break;
                case phase.SpinDownEx:
                    //Spin Down in a predetermined way.
                    cSpinner.speedMultiplier = cSpinner.speedMultiplier - 0.005;
                    if (cSpinner.speedMultiplier <= 0)
                    {
                        cSpinner.CurrentPhase = phase.Reset;
                    }
                    SpinnerListbox.Offset -= (Spinner_Settings.SpinSpeedMultiplier * cSpinner.speedMultiplier);
                    break;
                case phase.Reset:
                    //Stop the spin
                    DSPT.Stop();
                    //Send the outcome; nothing is selected when the list was empty or cleared mid-spin
                    if (SpinnerListbox.SelectedItem != null) Bot.Send_Chat(string.Format("Wally Picks: {0}!", ((ListBoxItem)SpinnerListbox.SelectedItem).Content));
                    break;
            }
        }
        private void SpinCommands(XmlNode commands)
        {
        }
        /// <summary>
        /// Called by DSPT, combobox keeps resetting or something so I just wrote this mess
        /// It works to select and play the sound once.
        /// </summary>
        private void Select_MiddleNode()
        {
            // The cast needs every item to be a ListBoxItem, as LoadSpinner builds them.
            foreach (ListBoxItem LBI in SpinnerListbox.Items)
            {
                double fromTop = LBI.TranslatePoint(new Point(), SpinnerListbox).Y;
                double Listbox_Center = SpinnerListbox.ActualHeight / 2;
                // The centre line is where WinnerIndicator sits, since the border is vertically
                // centred over the list.
                if (Listbox_Center >= fromTop && Listbox_Center <= fromTop + LBI.ActualHeight)
                {
                    // Playing only on a change gives one blip per item crossing the centre rather
                    // than one per tick.
                    if (LBI.IsSelected != true)
                    {
                        Play_Sound();
                        LBI.IsSelected = true;
                    }
                }
            }
        }
        private void Load_Spinner_Button(object sender, RoutedEventArgs e)
        {
            LoadSpinner();
        }

        /// <summary>
        /// Called To Load "Items" from either a Chat Command OR the Load Items Button
        /// </summary>
        private void LoadSpinner()
        {
            List<ListBoxItem> genLBI = new List<ListBoxItem>();

            //Iterate ALL entries in LoadBoxText.Text (the UI box)
            foreach (string s in LoadBoxText.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                ListBoxItem temp = new ListBoxItem();
                {
                    temp.Content = s;
                    temp.ToolTip = temp.Content.ToString();
                    temp.Tag = s;

                    temp.HorizontalContentAlignment = HorizontalAlignment.Center;
                    temp.VerticalContentAlignment = VerticalAlignment.Center;

                    temp.FontSize = Spinner_Settings.FontSize;
                    // Loads the font by family name from the application's own resources through a
                    // pack URI.
                    temp.FontFamily = new FontFamily(new Uri("pack://application:,,,/"), "./#Bungee");
                    temp.FontWeight = FontWeights.Bold;
                    temp.Height = Spinner_Settings.Height;

                    LinearGradientBrush B_LGB = new LinearGradientBrush(
                        Color.FromArgb(255, 17, 72, 126), Colors.DeepSkyBlue,
                        new Point(0.5, 0),
                        new Point(0.5, 1));

                    temp.Foreground = Brushes.DarkBlue;
                    temp.Background = B_LGB;

                    genLBI.Add(temp);
                }
            }

            // A new list each call replaces the previous items; the box text is their only source.
            SpinnerListbox.ItemsSource = genLBI;
        }
        /// <summary>
        /// FileSelector used by the Load Bot button
        /// Tends to cause a dispatch timer if pressed multiple times...it's weird. Wasnt worth meddling in
        /// </summary>
        /// <returns></returns>
        public string GetFile()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Bot Settings File|*.BSF";
            dlg.DefaultExt = ".BSF";

            dlg.ShowDialog();
            // A cancelled dialog leaves FileName empty, and the caller reads an empty return as
            // cancel.
            if (dlg.FileName != "")
            {
                return dlg.FileName;
            }
            else
                return "";
        }

        private void Spin_Button(object sender, RoutedEventArgs e)
        {
            // With nothing in the box the list is emptied and no spin starts.
            if(LoadBoxText.Text == "")
            {
                SpinnerListbox.ItemsSource = null;
                SpinnerListbox.Items.Clear();
            }
            else
            {
                // Items are rebuilt from the box before each spin, so chat edits since the last
                // spin are included.
                LoadSpinner();
                RunSpin();
            }
        }

        public void RunSpin()
        {
            // Resets the per-spin counters; calling this during a spin restarts it from SpinUp.
            cSpinner.cHoldTime = 0d;
            cSpinner.cRandomTime = 0d;
            cSpinner.RandomTime = 0d;
            cSpinner.CurrentPhase = phase.SpinUp;
            cSpinner.speedMultiplier = 0d;

            DSPT.Start();
        }

        /// <summary>
        /// Simple method to play the Blip Sound when the selected item moves events.
        /// </summary>
        private void Play_Sound()
        {
            SoundPlayer Player = new SoundPlayer(Spin_That_Whale.Properties.Resources.blip);
            // Play returns at once, so the tick is not held up by the sound.
            Player.Play();
        }
        private void SpinnerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            ChatSpinnerName = SpinnerName.Text;
        }

        /// <summary>
        /// Used to load bot settings through a .bsf file.
        /// </summary>
        private void Load_Bot_Button(object sender, RoutedEventArgs e)
        {
            //Disconnect
            if (TwitchInfo.Client != null)
            {
                // Errors from the old connection are swallowed so new settings can still load.
                try
                {
                    Bot.Send_Chat("Wally-Bot has gone Offline!");
                    TwitchInfo.Client.Disconnect();
                }
                catch (Exception)
                {
                }
            }
            //Load New Settings
            string Path = GetFile();
            if (Path == "")
            {
                //You hit Cancel
            }
            else
            {
                XmlDocument XML = new XmlDocument();
                // Any of the three elements that is missing keeps its previous TwitchInfo value.
                XML.Load(Path);
                // <root>
                //      <Settings>
                //          <BotToken>
                //          <BotUserName>
                //          <ChannelName>
                if (XML.SelectSingleNode("root/Settings/BotToken") != null) TwitchInfo.BotToken = XML.SelectSingleNode("root/Settings/BotToken").InnerText;
                if (XML.SelectSingleNode("root/Settings/BotUserName") != null) TwitchInfo.BotUserName = XML.SelectSingleNode("root/Settings/BotUserName").InnerText;
                if (XML.SelectSingleNode("root/Settings/ChannelName") != null) TwitchInfo.ChannelName = XML.SelectSingleNode("root/Settings/ChannelName").InnerText;


                //Start the Bot
                new Bot();
                // Handlers go on TwitchInfo.Client as it stands after new Bot(), so these lines
                // must follow it.
                TwitchInfo.Client.OnLog += Client_OnLog;
                TwitchInfo.Client.OnJoinedChannel += Client_OnJoinedChannel;
                TwitchInfo.Client.OnMessageReceived += Client_OnMessageReceived;
                TwitchInfo.Client.OnWhisperReceived += Client_OnWhisperReceived;
                TwitchInfo.Client.OnNewSubscriber += Client_OnNewSubscriber;
                TwitchInfo.Client.OnConnected += Client_OnConnected;
            }
        }

        private void Client_OnLog(object sender, OnLogArgs e)
        {
            Console.WriteLine($"{e.DateTime.ToString()}: {e.BotUsername} - {e.Data}");
        }

        private void Client_OnConnected(object sender, OnConnectedArgs e)
        {
            Console.WriteLine($"Connected to {e.AutoJoinChannel}");

        }

        private void Client_OnJoinedChannel(object sender, OnJoinedChannelArgs e)
        {
            TwitchInfo.Client.SendMessage(e.Channel, "Wally-Bot is Online! Type !wb.help for Wally-Bot commands or !stw.help for Spin The Whale commands.");
        }

        private void Client_OnMessageReceived(object sender, OnMessageReceivedArgs e)
        {

            // All !stw commands
            if (e.ChatMessage.Message.ToUpper().Contains("!STW"))
            {
                // Splitting into at most two parts keeps spaces in the argument: "!stw.add Some
                // Game" gives r[1] "SOME GAME". Commands are compared uppercase, so case does not
                // matter.
                string[] r = e.ChatMessage.Message.ToUpper().Split(new string[] { " " }, 2, StringSplitOptions.None);

                //All !stw mod/broadcaster only commands
                if (e.ChatMessage.IsBroadcaster || e.ChatMessage.IsModerator)
                {
                    //Commands
                    if (r[0] == "!STW.HELP")
                    {
                        Bot.Send_Chat("Current commands are (!stw.add GameName, !stw.del GameName, !stw.clr, !stw.help)");
                    }
                    if (r[0] == "!STW.LST")
                    {
                        ListGames();
                    }
                    // r.Length > 1 skips a command sent without a name.
                    if (r[0] == "!STW.ADD" && r.Length > 1)
                    {
                        //!add GameName
                        //r[1] == "GameName"
                        AppendGame(r[1] + System.Environment.NewLine);
                    }
                    if (r[0] == "!STW.DEL" && r.Length > 1)
                    {
                        //!del GameName
                        //r[1] == "GameName"
                        RemoveGame(r[1] + System.Environment.NewLine);
                    }
                    if (r[0] == "!STW.CLR")
                    {
                        //!clr
                        ClearGames();
                    }
                }
            }

            // All !wb commands
            if (e.ChatMessage.Message.ToUpper().Contains("!WB"))
            {
                // !wb.help is answered for every viewer, not only moderators.
                string[] r = e.ChatMessage.Message.ToUpper().Split(new string[] { " " }, 2, StringSplitOptions.None);

                //Commands
                if (r[0] == "!WB.HELP")
                {
                    Bot.Send_Chat("Current commands are (!stw.help, !wb.help)");
                }
            }

        }

        private void Client_OnWhisperReceived(object sender, OnWhisperReceivedArgs e)
        {
            //If trivia is not currently enabled we will send this message back to the chat whisper
            if (!Trivia.Trivia_Options.triviaenabled)
            {
                TwitchInfo.Client.SendWhisper(e.WhisperMessage.Username, "Thank you for your whisper, We are not currently accepting whisper commands. Please try again later");
            }
            else
            {
                // Answers are stored as "username: message".
                Common_Class.trivia.Add_Answer($"{e.WhisperMessage.Username}: {e.WhisperMessage.Message}");
                TwitchInfo.Client.SendWhisper(e.WhisperMessage.Username, $"We heard you say: ({e.WhisperMessage.Message}) if this is not correct please message again.");
            }
        }
   

        private void Client_OnNewSubscriber(object sender, OnNewSubscriberArgs e)
        {

        }
    }
}
