using System.Windows;
using System.Windows.Controls;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using System.Windows.Threading;
using System.Windows.Forms;
namespace Spin_That_Whale
{
    /// <summary>
    /// Interaction logic for Tabs.xaml
    /// </summary>
    public partial class Tabs : Page
    {
        /// <summary>
        /// A tab for each page: MainPage, Trivia, Spinner_Settings and about, each in a Frame and
        /// created with this page, so MainPage and Trivia set their Common_Class slots at start.
        /// </summary>
        public Tabs()
        {
            InitializeComponent();
        }
    }
}
