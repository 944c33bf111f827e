/*
 * Builds a FlowDocument for display from a collection of ErrorMessageViewModel items. Each message
 * becomes a list item holding a paragraph with a two-column Grid: a severity icon with a tooltip
 * on the left, wrapped text on the right, and a gray separator line after it. Message text is
 * split on '&', and any part that matches a key in HyperLinkToId becomes a Hyperlink. Clicking a
 * link writes its ItemIdentifier into the message's MessageId and calls OnNevigateToError. Input
 * that is not an ObservableCollection<ErrorMessageViewModel> yields null, and ConvertBack always
 * returns null.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using PelreVo.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelreVo.Converters
{
    public class MessagesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (null == value)
                return null;

            // Only this exact collection type is accepted; a List or other enumerable of the same
            // items fails the cast, and the converter returns null.
            ObservableCollection<ErrorMessageViewModel> messages = value as ObservableCollection<ErrorMessageViewModel>;

            if (null == messages)
                return null;
            
            FlowDocument flowDoc = new FlowDocument();
            flowDoc.FontSize = 12;

            // Create a list
            List listToDisplay = new List();
            listToDisplay.MarkerStyle = TextMarkerStyle.None;
            listToDisplay.LineStackingStrategy = System.Windows.LineStackingStrategy.BlockLineHeight;
            foreach (var msg in messages)
            {
                var section = CreateMsgSection(msg);
                // Messages whose MessageItem is null or empty produce no section and are left out,
                // so a collection of only empty messages yields a document with an empty list.
                if (section == null)
                    continue;
                section.LineStackingStrategy = System.Windows.LineStackingStrategy.BlockLineHeight;
                section.Margin = new Thickness(0);
                RenderOptions.SetClearTypeHint(section, ClearTypeHint.Enabled);
                RenderOptions.SetEdgeMode(section, System.Windows.Media.EdgeMode.Aliased);

                ListItem listItem = new ListItem(section);
                listItem.TextAlignment = TextAlignment.Left;
                listItem.BorderThickness = new Thickness(0);
                listItem.Margin = new Thickness(0);
                listItem.Padding = new Thickness(3);
                listItem.LineStackingStrategy = System.Windows.LineStackingStrategy.BlockLineHeight;
                RenderOptions.SetClearTypeHint(listItem, ClearTypeHint.Enabled);
                RenderOptions.SetEdgeMode(listItem, System.Windows.Media.EdgeMode.Aliased);
                listToDisplay.ListItems.Add(listItem);
            }

            flowDoc.FontFamily = new FontFamily("SegoeUI");
            flowDoc.Blocks.Add(listToDisplay);
            RenderOptions.SetClearTypeHint(flowDoc, ClearTypeHint.Enabled);
            RenderOptions.SetEdgeMode(flowDoc, System.Windows.Media.EdgeMode.Aliased);

            return flowDoc;
        }

        private Paragraph CreateMsgSection(ErrorMessageViewModel vmMsg)
        {
            if(string.IsNullOrEmpty(vmMsg.MessageItem))
            {
                return null;
            }

            Paragraph par = new Paragraph();
            par.LineStackingStrategy = System.Windows.LineStackingStrategy.BlockLineHeight;
            RenderOptions.SetClearTypeHint(par, ClearTypeHint.Enabled);
            RenderOptions.SetEdgeMode(par, System.Windows.Media.EdgeMode.Aliased);

            // Column 0 sizes to the icon, and column 1 takes the remaining width so the text can
            // wrap.
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            AddImageToGrid(grid, vmMsg.ErrorType);
            AddTextToGrid(grid, vmMsg);

            par.Inlines.Add(grid);

            // The separator is appended to the same paragraph after the grid, so each message ends
            // with its own line.
            AddSeparator(par);

            return par;
        }


        private bool AddTextToGrid(Grid grid, ErrorMessageViewModel vmMsg)
        {
            if(null == grid)
            {
                return false;
            }

            // For example, "Option &X-100& is invalid" splits into "Option ", "X-100" and " is
            // invalid"; only "X-100" can become a link, and only if it is an exact key in
            // HyperLinkToId.
            var msgItems = vmMsg.MessageItem.Split('&');
            if(null == msgItems)
            {
                return false;
            }

            TextBlock tb = new TextBlock();
            tb.Margin = new Thickness(6, 0, 0, 0);
            tb.TextWrapping = TextWrapping.Wrap;

            // Check each part if it is a hyperlink and react accordingly
            foreach (var item in msgItems)
            {
                // Empty parts, produced by consecutive, leading or trailing '&' characters, are
                // dropped.
                if(!string.IsNullOrEmpty(item))
            {
                    ItemIdentifier id = null;
                    if (vmMsg.HyperLinkToId.TryGetValue(item, out id))
                    {
                        Hyperlink hyperlink = new Hyperlink();
                        // When a message has several links, MessageId holds the last link's id
                        // once the build finishes; the click handler resets it to the id of the
                        // link that was clicked.
                        vmMsg.MessageId = id;
                        hyperlink.Click += link_Click;

                        hyperlink.Inlines.Add(new Run(item));
                        // The Tag carries both the view model and the id, so the shared link_Click
                        // handler can tell which message and which target were clicked.
                        hyperlink.Tag = new object[] { vmMsg, id };

                        tb.Inlines.Add(hyperlink);
                    }
                    else
                    {
                        tb.Inlines.Add(new Run(item));
                    } 
                }
            }

            tb.SetValue(Grid.ColumnProperty, 1);
            tb.SetValue(Grid.RowProperty, 0  );
            grid.Children.Add(tb);

            return true;
        }


        private bool AddImageToGrid(Grid grid, MessageType type)
        {
            if (null == grid)
            {
                return false;
            }

            string msg;
            // A MessageType with no icon yields a null URI; no image is added in that case, and
            // the text still shows in column 1.
            var imageURI = GetIconUri(type, out msg);

            if (imageURI == null)
            {
                return false;
            }
            BitmapImage image = new BitmapImage(imageURI);
            var img = new Image()
                {
                    Source = image,
                    VerticalAlignment = VerticalAlignment.Top,
                    Stretch = Stretch.Uniform,
                    Width = 17,
                    Height = 16
                };
            img.SetValue(Grid.ColumnProperty, 0);
            img.SetValue(Grid.RowProperty, 0);
            if (msg != null)
                img.ToolTip = msg;
            grid.Children.Add(img);

            return true;
        }


        /// <summary>
        /// Maps a severity to a packed resource icon and tooltip text. RegularError and
        /// ViolationError share the error icon, Warning and Info each have their own, and any other
        /// type gets a null URI and a null tooltip.
        /// </summary>
        private Uri GetIconUri(MessageType type, out string toolTip)
        {
            Uri imageUri = null;

            if (MessageType.RegularError == type || MessageType.ViolationError == type) 
            {
                imageUri = new Uri("pack://application:,,,/PelreVo;component/Resources/Error_16_16.png");
                toolTip = "Errors indicate invalid Cisco configurations (cannot be ordered)";
            }
            else if (MessageType.Warning == type)
            {
                imageUri = new Uri("pack://application:,,,/PelreVo;component/Resources/Warning-Sign_16_16.png");
                toolTip = "Warnings might indicate a configuration which is not optimal";
            }
            else if (MessageType.Info == type) 
            {
                imageUri = new Uri("pack://application:,,,/PelreVo;component/Resources/info_16_16.png");
                toolTip = "Informational messages";
            }
            else
            {
                toolTip = null;
            }

            return imageUri;
        }

        /// <summary>
        /// Reads the view model and id pair that AddTextToGrid stored in Tag; a link with no id in
        /// its Tag does nothing.
        /// </summary>
        void link_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            if(null == hyperlink)
            {
                return;
            }

            object[] obj = hyperlink.Tag as object[];
            ErrorMessageViewModel vmMsg = obj[0] as ErrorMessageViewModel;
            ItemIdentifier id = obj[1] as ItemIdentifier;

            if(null == id)
            {
                return;
            }

            vmMsg.MessageId = id;

            vmMsg.OnNevigateToError();
        }

        private static void AddSeparator(Paragraph p)
        {
            // The Separator is a control, so it is wrapped in an InlineUIContainer to sit inside
            // the paragraph's inline content, centered on the text baseline.
            InlineUIContainer inL = new InlineUIContainer();
            inL.BaselineAlignment = BaselineAlignment.Center;
            Separator separator = new Separator();
            separator.Width = 200;
            separator.Background = Brushes.Gray;
            separator.Margin = new Thickness(0, 5, 0, 0);
            inL.Child = separator;
            p.Inlines.Add(inL);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return null;
        }
  }
}
