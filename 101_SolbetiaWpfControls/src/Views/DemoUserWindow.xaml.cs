/*
 * Code-behind for a small window whose OK button closes the window hosting it and whose hyperlink
 * opens a mail popup addressed to one fixed recipient.
 */
using System;
using System.Windows;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.ViewModels;
namespace Solbetia.WpfControls.Views
{
    public partial class DemoUserWindow
    {

        public DemoUserWindow()
        {
            InitializeComponent();
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // GetWindow walks up from this element to the Window that contains it, so the close
            // also works when this content sits inside another window.
            var window = Window.GetWindow(this);
            window.Close();

        }
       

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MailSender mailSender = new MailSender();
                mailSender.AddRecipientTo("sales@vendor.example");
                if (mailSender.SendMailPopup("", "") == 0) return;

            }
            catch (Exception excep)
            {
                // If building or showing the mail throws, the error is logged and the user is
                // shown the recipient address to write to by hand.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(excep.Message);
                MessageBox.Show("Please send the mail to:sales@vendor.example");
            }
        }


    }
}
