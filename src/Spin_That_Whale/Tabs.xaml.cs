using System.Windows;
using System.Windows.Controls;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using System.Windows.Threading;
using Spin_That_Whale.Classes;
using Trivia;
using System.Windows.Forms;
namespace Spin_That_Whale
{
    /// <summary>
    /// Interaction logic for Tabs.xaml
    /// </summary>
    public partial class Tabs : Page
    {
        /// <summary>
        /// The page holds only an empty grid, and the constructor just loads that markup.
        /// </summary>
        public Tabs()
        {
            InitializeComponent();
        }
    }
}
