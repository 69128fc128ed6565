/*
 * Shows an about page whose version label is filled from the ClickOnce deployment, and opens the
 * address stored in a clicked text block's Tag through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Forms
{
  /// <summary>
  /// Interaction logic for about.xaml
  /// </summary>
  public partial class about : Page
  {
    public about()
    {
      InitializeComponent();
      VersionTag.Text = "Version: " + Version_Number(true);
    }
    /// <summary>
    /// The sender must be a TextBlock whose Tag holds the target, and an empty Tag launches
    /// nothing.
    /// </summary>
    private void OpenWebPage(object sender, MouseButtonEventArgs e)
    {
      TextBlock tb = (TextBlock)sender;
      string url = tb.Tag.ToString();
      if (url == "")
      {
        return;
      }
      System.Diagnostics.Process.Start(url);
    }

    private void back_main(object sender, RoutedEventArgs e)
    {

    }
    /// <summary>
    /// When network deployed the text comes from CurrentDeployment.CurrentVersion, and otherwise a
    /// fixed placeholder is used; Number_Only picks the bare form or a labelled sentence in both
    /// cases.
    /// </summary>
    public static string Version_Number(bool Number_Only = false)
    {
      string V = "";
      if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
      {
        System.Deployment.Application.ApplicationDeployment CD = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
        if (Number_Only)
        {
          V += CD.CurrentVersion.ToString();
        }
        else
        {
          V += "Local Deployment Build: " + CD.CurrentVersion.ToString();
        }
      }
      else
      {
        if (Number_Only)
        {
          V += "ND0.0.0.0";
        }
        else
        {
          V += "Not deployed. Build Number Not Available.";
        }
      }
      return V;
    }
  }
}
