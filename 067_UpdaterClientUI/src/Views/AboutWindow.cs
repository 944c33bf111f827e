/*
 * Builds the About dialog in code, with no XAML: a bold name line, a version line and an OK button
 * stacked in a padded panel. The window sizes itself to its content, cannot be resized and opens
 * centred on its owner.
 */
using System.Windows;
using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// The About box: the program's name and the updater version.
    /// </summary>
    public class AboutWindow : Window
    {
        public AboutWindow(string updaterVersion)
        {
            Title = "About Solbetia Updater";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // IsDefault and IsCancel are both set, so both Enter and Escape trigger the button and
            // close the window.
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => Close();
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "Solbetia Updater", FontWeight = FontWeights.Bold });
            // The bottom margin of 12 separates the version line from the button.
            panel.Children.Add(new TextBlock { Text = "Version " + updaterVersion, Margin = new Thickness(0, 4, 0, 12) });
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
