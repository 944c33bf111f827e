/*
 * Holds one sales-info icon and its tooltip for binding; OptionsViewModel creates one for each
 * sales-info entry of an option.
 */
using PelreVo.Commands;
using System.Windows;
using System.Windows.Media;


namespace PelreVo.ViewModels
{
    public class SalesInfoVm : ViewModelBase
    {
        private ImageSource _image;
        private string _toolTip;

        public SalesInfoVm(string toolTip, ImageSource image)
        {
            _image = image;
            _toolTip = toolTip;
        }

        public string ToolTip
        {
            // Raises the notification on every assignment, even when the value is unchanged.
            set
            {
                _toolTip = value;
                RaisePropertyChanged(() => ToolTip);
            }

            get { return _toolTip; }
        }
        public ImageSource SalesInfoImage
        {
            set
            {
                _image = value;
                RaisePropertyChanged(() => SalesInfoImage);
            }
            get { return _image; }
        }
    }
}
