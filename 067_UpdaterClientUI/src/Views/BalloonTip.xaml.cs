using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;

namespace UpdaterClientUI.Views
{
    /// <summary>
    /// Interaction logic for BalloonTip.xaml
    /// </summary>
    public partial class BalloonTip : UserControl
    {
        public static readonly DependencyProperty BalloonTextProperty =
            DependencyProperty.Register("BalloonText", typeof(string), typeof(BalloonTip),
                                        new FrameworkPropertyMetadata(""));

        public static readonly DependencyProperty BalloonTitleProperty =
            DependencyProperty.Register("BalloonTitle", typeof(string), typeof(BalloonTip),
                                        new FrameworkPropertyMetadata(""));

        /// <summary>
        /// The icon is a string bound as the Image source, so it must be a resolvable image path or
        /// URI.
        /// </summary>
        public static readonly DependencyProperty BalloonIconProperty =
            DependencyProperty.Register("BalloonIcon", typeof(string), typeof(BalloonTip),
                                        new FrameworkPropertyMetadata(""));


        public string BalloonText
        {
            get { return (string)GetValue(BalloonTextProperty); }
            set { SetValue(BalloonTextProperty, value); }
        }

        public string BalloonTitle
        {
            get { return (string)GetValue(BalloonTitleProperty); }
            set { SetValue(BalloonTitleProperty, value); }
        }

        public string BalloonIcon
        {
            get { return (string)GetValue(BalloonIconProperty); }
            set { SetValue(BalloonIconProperty, value); }
        }

        public BalloonTip()
        {
            InitializeComponent();
            
            //intercept the closing method of the ballon (event is 
            //fired by the TaskbarIcon) and set handled to 'true'
            // to prevent the balloon from closing when the user clicks
            // on the close button!
            TaskbarIcon.AddBalloonClosingHandler(this, OnBalloonClosing);
        }

        private void OnBalloonClosing(object sender, RoutedEventArgs e)
        {
            //make sure the balloon doesn't close
            e.Handled = true;
        }

        /// <summary>
        /// Resolves the <see cref="TaskbarIcon"/> that
        /// displayed the balloon and requests a close action.
        /// </summary>
        private void imgClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //the tray icon assigned this attached property to simplify access
            TaskbarIcon taskbarIcon = TaskbarIcon.GetParentTaskbarIcon(this);
            // Both steps are needed: CloseBalloon tells the tray icon, and closing the hosting
            // Popup hides the control, which assumes the balloon's parent is a Popup.
            taskbarIcon.CloseBalloon();
            ((Popup) Parent).IsOpen = false;
        }
    }
}
