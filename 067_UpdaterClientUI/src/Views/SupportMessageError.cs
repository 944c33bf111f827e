using System.Windows;
using System.Windows.Controls;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Tells the user that the support request could not be prepared (the log zips) or the mail
    /// program could not be opened, and where to send the request and which files to attach.
    /// </summary>
    public class SupportMessageError : Window
    {
        public SupportMessageError(string supportEmailAddress, ErrorMsgType errorType, params string[] attachmentFiles)
        {
            Title = "Solbetia Updater";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            string text = errorType == ErrorMsgType.CreateZipFailed
                ? "The log files for the support request could not be collected."
                : "Your mail program could not be opened.";
            text += "\nPlease send your request to " + supportEmailAddress;
            if (attachmentFiles.Length > 0)
            {
                text += " and attach these files:\n" + string.Join("\n", attachmentFiles);
            }
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => Close();
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBox { Text = text, IsReadOnly = true, BorderThickness = new Thickness(0), TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 12) });
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
