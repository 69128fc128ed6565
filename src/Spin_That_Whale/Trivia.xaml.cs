/*
 * Runs a timed trivia round on a WPF page. Enabling sets the shared triviaenabled flag, posts the
 * time limit to Twitch chat and starts a one-second timer that counts the countdown box down. When
 * the count drops below one, or the disable button is used, the flag clears, a closing message is
 * sent and the timer stops. Add_Answer appends answers to a box that can be cleared or hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Spin_That_Whale
{
  /// <summary>
  /// Interaction logic for trivia.xaml
  /// </summary>
  public partial class Trivia : Page
  {
    public void Add_Answer(string value)
    {
      // WPF controls belong to the dispatcher's thread, so calls from other threads re-invoke this
      // method there synchronously.
      if (!this.Dispatcher.CheckAccess())
      {
        this.Dispatcher.Invoke(new Action<string>(Add_Answer), value);
        return;
      }
      else
      {
        TriviaAnswers_Textbox.Text += value + Environment.NewLine;
      }
    }
    DispatcherTimer TTM = new DispatcherTimer();
    public Trivia()
    {
      InitializeComponent();
      Common_Class.trivia = this;
      TTM.Tick += TTM_Tick;
      TTM.Interval = new TimeSpan(0, 0, 0, 1);
    }

    private void TTM_Tick(object sender, EventArgs e)
    {
      // The countdown lives only in the box's text: from 45 it reads 44 after the first tick, and
      // the tick that reaches 0 ends the round.
      TriviaCountdown_Textbox.Text = (Convert.ToDouble(TriviaCountdown_Textbox.Text) - 1).ToString();
      if (Convert.ToDouble(TriviaCountdown_Textbox.Text) < 1)
      {
        disable_trivia();
      }
    }

    private void EnableTriva(object sender, RoutedEventArgs e)
    {
      Trivia_Options.triviaenabled = true;
      JALVOTRATwitchLibChatBot.Bot.Send_Chat($"Whisper me now to answer you have {Trivia_Options.Trivia_Timer} seconds!");
      TriviaCountdown_Textbox.Text = Trivia_Options.Trivia_Timer.ToString();
      TTM.Start();
    }

    private void DisableTrivia(object sender, RoutedEventArgs e)
    {
      disable_trivia();
    }
    void disable_trivia()
    {
      Trivia_Options.triviaenabled = false;
      JALVOTRATwitchLibChatBot.Bot.Send_Chat("Wally says time is up! No more answers will be accepted.");
      TTM.Stop();
    }

    private void ClearAnswers(object sender, RoutedEventArgs e)
    {
      TriviaAnswers_Textbox.Text = "";
    }

    private void ShowHide(object sender, RoutedEventArgs e)
    {
      if (TriviaAnswers_Textbox.Visibility == Visibility.Collapsed)
      {
        TriviaAnswers_Textbox.Visibility = Visibility.Visible;
      }
      else
      {
        TriviaAnswers_Textbox.Visibility = Visibility.Collapsed;
      }
    }

    public struct Trivia_Options
    {
      public static double Trivia_Timer = 45;
      public static bool triviaenabled = false;
    }
  }
}
