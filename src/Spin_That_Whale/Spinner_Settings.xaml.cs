/*
 * Shows and edits the spinner and trivia settings held in MainPage.Spinner_Settings and
 * Trivia.Trivia_Options. Page_Loaded copies the stored numbers into the text boxes as
 * current-culture text. Button_Click writes them back only after every box parses, so a save
 * changes all of them or none.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using System.Windows.Threading;
using System.Windows.Forms;
namespace Spin_That_Whale
{
    /// <summary>
    /// Interaction logic for Spinner_Settings.xaml
    /// </summary>
    public partial class Spinner_Settings : Page 
    {
        public Spinner_Settings()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This runs on each load of the page, so the boxes show whatever values are stored at that
        /// moment, including any changed since the page was last shown.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            MaxSpeed_Textbox.Text = MainPage.Spinner_Settings.MaxSpeed.ToString();
            HoldTime_Textbox.Text = MainPage.Spinner_Settings.HoldTime.ToString();
            Minimum_Random_Textbox.Text = MainPage.Spinner_Settings.Minimum_Random.ToString();
            Maximum_Random_Textbox.Text = MainPage.Spinner_Settings.Maximum_Random.ToString();
            FontSize_Textbox.Text = MainPage.Spinner_Settings.FontSize.ToString();
            Height_Textbox.Text = MainPage.Spinner_Settings.Height.ToString();
            SpinSpeedMultiplier_Textbox.Text = MainPage.Spinner_Settings.SpinSpeedMultiplier.ToString();
            TriviaTimer_Textbox.Text = Trivia.Trivia_Options.Trivia_Timer.ToString();
        }

        /// <summary>
        /// Every value is checked first, with the same current-culture parsing as the conversions
        /// below, so empty or non-numeric text, or a minimum above the maximum, saves nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // An int box rejects text such as "3.5" or a value outside the int range. A random
            // range of 5 to 5 is accepted, while a minimum of 10 with a maximum of 5 is rejected.
            if (!int.TryParse(MaxSpeed_Textbox.Text, out _) || !int.TryParse(HoldTime_Textbox.Text, out _)
                || !int.TryParse(Minimum_Random_Textbox.Text, out int minimum) || !int.TryParse(Maximum_Random_Textbox.Text, out int maximum) || minimum > maximum
                || !double.TryParse(FontSize_Textbox.Text, out _) || !double.TryParse(Height_Textbox.Text, out _)
                || !double.TryParse(SpinSpeedMultiplier_Textbox.Text, out _) || !double.TryParse(TriviaTimer_Textbox.Text, out _))
            {
                System.Windows.MessageBox.Show("Every setting must be a number, and the random minimum no more than the random maximum. Nothing was saved.");
                return;
            }
            MainPage.Spinner_Settings.MaxSpeed = Convert.ToInt32(MaxSpeed_Textbox.Text);
            MainPage.Spinner_Settings.HoldTime = Convert.ToInt32(HoldTime_Textbox.Text);
            MainPage.Spinner_Settings.Minimum_Random = Convert.ToInt32(Minimum_Random_Textbox.Text);
            MainPage.Spinner_Settings.Maximum_Random = Convert.ToInt32(Maximum_Random_Textbox.Text);
            MainPage.Spinner_Settings.FontSize = Convert.ToDouble(FontSize_Textbox.Text);
            MainPage.Spinner_Settings.Height = Convert.ToDouble(Height_Textbox.Text);
            MainPage.Spinner_Settings.SpinSpeedMultiplier = Convert.ToDouble(SpinSpeedMultiplier_Textbox.Text);
            // The trivia timer is stored on the trivia options rather than on the spinner
            // settings, yet it is saved by the same button.
            Trivia.Trivia_Options.Trivia_Timer = Convert.ToDouble(TriviaTimer_Textbox.Text);
        }
    }
}
