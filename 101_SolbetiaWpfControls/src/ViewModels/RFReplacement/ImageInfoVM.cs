/*
 * Pairs a tooltip string with an image source so a view can bind to both; ConfigItemVM.AddIcon
 * creates one per icon. Both setters raise change notices on every assignment, even when the value
 * has not changed.
 */
using System.Windows.Media;

namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    /// <summary>
    /// ViewModel for communication with resources
    /// </summary>
    public class ImageInfoVM : ViewModelBase
    {
        /// <summary>
        /// Sets the fields directly, so constructing an instance raises no change notices.
        /// </summary>
        public ImageInfoVM(string toolTip, ImageSource image)
        {
            _image = image;
            _toolTip = toolTip;
        }

        private string _toolTip;

        /// <summary>
        /// Tool Tip text
        /// </summary>
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                RaisePropertyChanged(() => ToolTip);
            }
        }

        private ImageSource _image;

        /// <summary>
        /// image
        /// </summary>
        public ImageSource Image
        {
            get { return _image; }
            set
            {
                _image = value;
                RaisePropertyChanged(() => Image);
            }
        }
    }
}
