/*
 * Holds one error entry for the error panel: its text and numeric id as bindable WPF dependency
 * properties, plus a plain click flag.
 */
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.DeviceConfiguration.Models
{
    public class ErrorMessageData : DependencyObject
    {
        /// <summary>
        /// Neither registration passes metadata, so Message defaults to null and Id to 0 until the
        /// constructor sets them.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ErrorMessageData));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id", typeof(long), typeof(ErrorMessageData));

        public ErrorMessageData(string message, long id, bool fixByClick = false)
        {
            Message = message;
            Id = id;
            FixByClick = fixByClick;
        }

        [Accessibility(AccessibilityEnum.Paste)]
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        [Accessibility(AccessibilityEnum.Paste)]
        public long Id
        {
            get { return (long)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// Unlike the two properties above, this is a plain CLR property outside the dependency
        /// system.
        /// </summary>
        public bool FixByClick { get; set; }
    }
}
