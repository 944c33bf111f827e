/*
 * Shows a read-only text box placeholder for a long text field and edits the value in a modal
 * dialog. Double-clicking opens NnetTextEditDlg with the Source device's field value, stores the
 * dialog's text as Value and tells EventSink the selection changed. Focusing the box reports a
 * field entry to the same sink.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ElterixAPI;

using NnetGEventSink;

namespace AlveRel
{
    public partial class NnetLargeTextControl : UserControl
    {
        IDevice            m_Source;
        NnetEventSink      m_EventSink;
        string             m_strValue;
        public NnetLargeTextControl()
        {
            InitializeComponent();
            m_Source = null;
            m_EventSink = null;
        }

        public IDevice Source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        public int TextBoxWidth
        {
            get { return m_textBox.Size.Width; }
        }

        public NnetEventSink EventSink
        {
            get { return m_EventSink; }
            set { m_EventSink = value; }
        }

        public int TextBoxHeight
        {
            get { return m_textBox.Height; }
        }

        /// <summary>
        /// Stays null until the dialog has been shown at least once; it is not read from Source.
        /// </summary>
        public string Value
        {
            get { return m_strValue; }
        }

        private void m_textBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Without a source there is no field value to open the dialog with.
            if (m_Source==null){
                return;
            }
            // Collapses any selection to the caret so the placeholder text does not stay
            // highlighted.
            m_textBox.Select(m_textBox.SelectionStart, 0);

            NnetTextEditDlg nDlg = new NnetTextEditDlg(m_Source.FieldValue,false);
            nDlg.ShowDialog(ParentForm); //this - or the class should be a Windows Form so we can pass "this"
            // Read after ShowDialog returns, so it holds whatever text the dialog had when it
            // closed.
            m_strValue = nDlg.TextVal;

            if (m_EventSink != null)
            {
                m_EventSink.OnSelChanged();
            }
         }

        private void m_textBox_GotFocus(object sender, EventArgs e)
        {
            if (m_EventSink != null)
            {
                m_EventSink.EventFieldEnter(false);
            }
        }

        private void m_textBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Keeps a single click from leaving a highlighted selection in the read-only box.
            m_textBox.Select(m_textBox.SelectionStart, 0);
        }


 
    }
}
