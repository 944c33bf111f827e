/*
 * Text block that turns a marked-up string into a mix of plain text runs and hyperlinks. Setting
 * CustomText triggers OnCurrentCustomTextPropertyChanged, which rebuilds the inlines. Each
 * hyperlink runs the navigate command of the MainViewModel's messages panel, with its own text as
 * the parameter.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Input;
using Solbetia.Guided.Config.ViewModel.Panels;

namespace Solbetia.Guided.Config.View
{
    public class CustomTextBlock : TextBlock
    {
        public string CustomText
        {
            get { return (string)GetValue(CustomTextProperty); }
            set { SetValue(CustomTextProperty, value); }
        }

        public static readonly DependencyProperty CustomTextProperty =
            DependencyProperty.
            Register("CustomText", typeof(string),
            typeof(CustomTextBlock), new FrameworkPropertyMetadata("CustomText",
                new PropertyChangedCallback(OnCurrentCustomTextPropertyChanged),
                new CoerceValueCallback(OnCoerceCustomTextProperty)));

        private static bool OnValidateCustomTextProperty(object data)
        {
            return data is string;
        }

        /// <summary>
        /// Returns null when the data context is not a MainViewModel, which leaves the link without
        /// a command.
        /// </summary>
        private static ICommand GetNavigateCommand(object datacontext)
        {
            MainViewModel mainViewModel = datacontext as MainViewModel;
            if (mainViewModel == null)
            {
                return null;
            }
            return mainViewModel.MessagesPanel.NavigateCommand;
        }

        private static void OnCurrentCustomTextPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            CustomTextBlock ctb = source as CustomTextBlock;
            var result = (string)e.NewValue;
            ctb.Inlines.Clear();

            // Both separators are '&', so any run of ampersands splits the text and empty pieces
            // are dropped: "See &&Item&& now" gives "See ", "Item" and " now".
            var parts = (result ?? string.Empty).Split(new[] { '&', '&' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                // Even pieces are plain text and odd ones are links, so in that example only
                // "Item" becomes a hyperlink.
                if (i % 2 == 0)
                    ctb.Inlines.Add(parts[i]);
                else
                {
                    Hyperlink h = new Hyperlink();
                    // The command comes from the DataContext as it is when the text changes.
                    h.Command = GetNavigateCommand(ctb.DataContext);
                    h.CommandParameter = parts[i];
                    h.Inlines.Add(parts[i]);
                    ctb.Inlines.Add(h);
                }
            }
        }

        private static object OnCoerceCustomTextProperty(DependencyObject sender, object data)
        {
            return data;
        }
    }


}
