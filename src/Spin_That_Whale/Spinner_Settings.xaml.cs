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
        /// Runs on every Loaded event, so each visit shows the current values. ToString uses the
        /// current culture, which matches how the save handler parses them.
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
        /// Each value is parsed and stored one at a time. Empty or non-numeric text throws and
        /// stops the save, and fields assigned before it keep their new values.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MainPage.Spinner_Settings.MaxSpeed = Convert.ToInt32(MaxSpeed_Textbox.Text);
            MainPage.Spinner_Settings.HoldTime = Convert.ToInt32(HoldTime_Textbox.Text);
            MainPage.Spinner_Settings.Minimum_Random = Convert.ToInt32(Minimum_Random_Textbox.Text);
            MainPage.Spinner_Settings.Maximum_Random = Convert.ToInt32(Maximum_Random_Textbox.Text);
            // The decimal separator is read using the current culture.
            MainPage.Spinner_Settings.FontSize = Convert.ToDouble(FontSize_Textbox.Text);
            MainPage.Spinner_Settings.Height = Convert.ToDouble(Height_Textbox.Text);
            MainPage.Spinner_Settings.SpinSpeedMultiplier = Convert.ToDouble(SpinSpeedMultiplier_Textbox.Text);
            Trivia.Trivia_Options.Trivia_Timer = Convert.ToDouble(TriviaTimer_Textbox.Text);
        }
    }
}
