/*
 * A borderless-style main window that shows its pages in ContentFrame, starting on a Tabs page.
 * Its own title-bar buttons drag, close, minimize and toggle maximize. The Info and Settings
 * buttons switch the frame between the shared main page and another page. On closing, if a Twitch
 * client exists, it sends an offline chat message and disconnects.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Spin_That_Whale.JALVOTRATwitchLibChatBot;

namespace Spin_That_Whale
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public object ImageCodecInfo { get; private set; }

        public MainWindow()
        {
            InitializeComponent();

            ContentFrame.Navigate(new Tabs());
        }

        private void Drag_Move(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left mouse button is held down, so this handler must
            // be wired to a left-button press.
            this.DragMove();

        }

        private void Close_Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Restore_Button_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than Normal, including Minimized, returns to Normal.
            if (this.WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.WindowState = WindowState.Normal;
            }
        }

        private void Minimize_Button_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;

        }
        private void Info_Button_Click(object sender, RoutedEventArgs e)
        {
            // From any other page this goes to the shared main page, and from the main page it
            // goes to the about page.
            if (ContentFrame.Content != Common_Class.mainPage)
            {
                ContentFrame.Navigate(Common_Class.mainPage);
            }
            else
            {
                ContentFrame.Navigate(Common_Class.about);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TwitchInfo.Client != null)
            {
                // Hiding the window and then pumping queued messages lets it disappear on screen
                // before the offline message and disconnect run.
                Visibility = Visibility.Hidden;
                System.Windows.Forms.Application.DoEvents();
                Bot.Send_Chat("Wally-Bot has gone Offline!");
                // A failed disconnect is swallowed so it cannot stop the window from closing.
                try
                {
                    TwitchInfo.Client.Disconnect();
                }
                catch (Exception)
                {
                }
            }
        }

        private void Settings_Button_Click(object sender, RoutedEventArgs e)
        {
            if (ContentFrame.Content != Common_Class.mainPage)
            {
                ContentFrame.Navigate(Common_Class.mainPage);
            }
            else
            {
                // Each visit builds a fresh Spinner_Settings instance rather than reusing one.
                ContentFrame.Navigate(new Spinner_Settings());
            }
        }
    }
}
