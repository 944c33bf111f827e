using System.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ELTERIX.GARNOVEX.Foundation.SharePointForceMode
{
    /// <summary>
    /// INteraction logic for Message Box
    /// </summary>
    public partial class ELTERIXMessageBox : Window
    {
        /// <summary>
        /// A dependency property for message text.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string),
                                                                                    typeof(ELTERIXMessageBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Returns or sets message box text.
        /// </summary>
        public string Message
        {
            // The message TextBlock binds here by ElementName, so Message can be set before or
            // after the window is shown. The default is an empty string.
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Constructor for message box; initializes components.
        /// </summary>
        public ELTERIXMessageBox()
        {
            // Must run before imgWarning is used, because the named XAML elements are assigned
            // here.
            InitializeComponent();
            //Image Control that is used to assign the image 
            this.imgWarning.Source = Imaging.CreateBitmapSourceFromHIcon(
                SystemIcons.Warning.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Click event of "Cancel" button
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cancel is IsCancel in the XAML, so Escape also lands here. Setting DialogResult
            // closes the window and ShowDialog returns false.
            this.DialogResult = false;
        }

        /// <summary>
        /// Click event of "Continue" button
        /// </summary>
        private void btnContinue_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, and ShowDialog then returns true. That is
            // the only path that returns true. The close box returns false, like Cancel.
            this.DialogResult = true;
        }
    }
}
