/*
 * Attached property that lets a RichTextBox's content be bound as a XAML string. Each new value
 * replaces the box's FlowDocument with one loaded from that string. Edits to that document are
 * saved back into the property, which binds two-way by default, so the bound source follows the
 * user's changes.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Solbetia.WpfControls.Helpers
{
    public class RichTextBoxHelper : DependencyObject
    {
        public static readonly DependencyProperty DocumentXamlProperty =
            DependencyProperty.RegisterAttached("DocumentXaml", typeof(string), typeof(RichTextBoxHelper),
            new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = (obj, e) =>
                {
                    // The cast throws InvalidCastException if the property is attached to anything
                    // other than a RichTextBox.
                    var richTextBox = (RichTextBox)obj;

                    // Parse the XAML to a document (or use XamlReader.Parse())
                    var xaml = GetDocumentXaml(richTextBox);
                    var doc = new FlowDocument();
                    var range = new TextRange(doc.ContentStart, doc.ContentEnd);

                    // Null or empty text leaves the new document blank.
                    if (!String.IsNullOrEmpty(xaml))
                        range.Load(new MemoryStream(Encoding.UTF8.GetBytes(xaml)), DataFormats.Xaml);

                    // Set the document
                    richTextBox.Document = doc;

                    // When the document changes update the source
                    range.Changed += (obj2, e2) =>
                    {
                        // Only the box's current document writes back; handlers on documents
                        // already replaced by a later value do nothing.
                        if (richTextBox.Document == doc)
                        {
                            MemoryStream buffer = new MemoryStream();
                            range.Save(buffer, DataFormats.Xaml);
                            // The whole range is saved as XAML and decoded as UTF-8, matching how
                            // it was loaded above.
                            SetDocumentXaml(richTextBox, Encoding.UTF8.GetString(buffer.ToArray()));
                        }
                    };
                }
            });

        public static string GetDocumentXaml(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentXamlProperty);
        }

        public static void SetDocumentXaml(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentXamlProperty, value);
        }
    }
}
