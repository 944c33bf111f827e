/*
 * Shows a combo box whose drop-down is a separate grid form instead of a native list, and folds
 * the grid's selected values into one delimited string. Opening the combo builds a new
 * ElmeTecDropDownList from Source and the current value, places it just below the combo and shows
 * it owned by the HWndParent window. When the grid loses focus, ComboCloseUp joins its
 * SelectedValues into StringValue, closes the form and notifies EventSink. HWndParent and Source
 * need to be set before the user opens the combo, since CreateDropList reads both.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ElterixAPI;
using NnetGEventSink;
using ZenviNo;

namespace AlveRel
{
    /// <summary>
    /// Wraps a raw window handle as an IWin32Window so it can be passed to Form.Show as the owner
    /// of the drop-down form.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        IntPtr _hwnd;

        public WindowWrapper(IntPtr handle) {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
    public partial class NNetMultiSelectDropDown : UserControl
    {
        IntPtr                  m_hWndParent;
        bool                    m_bDropDown;
        IDevice                 m_Source;
        NnetEventSink           m_EventSink;
        string                  m_strDelimiter;
        string                  m_strValue;
        /// <summary>
        /// Null while no drop-down is open; each opening creates a new instance, and ComboCloseUp
        /// sets it back to null.
        /// </summary>
        ElmeTecDropDownList        gridForm;

        public NNetMultiSelectDropDown()
        {
            InitializeComponent();
            gridForm   = null;
            m_EventSink = null;
            // Default separator used to join selected values, so "A", "B" and "C" become "A; B;
            // C".
            m_strDelimiter = "; ";

            comboBox.TextUpdate += new EventHandler(this.comboBox_TextUpdate);
            // The native list is set to one pixel high in the designer, so this handler supplies
            // the visible drop-down.
            comboBox.DropDown += new EventHandler(comboBox_DropDown);

        }

        void CreateDropList()
        {
            //create a new grid form to contain the grid
            WindowWrapper wrapper = new WindowWrapper(m_hWndParent);
            gridForm = new ElmeTecDropDownList();
            gridForm.Grid.LostFocus += new EventHandler(gridForm_LostFocus);

            // Source has to be assigned before Initialize, which runs on the next line.
            gridForm.Source = m_Source;
            gridForm.Initialize();
            gridForm.Delimiter = m_strDelimiter;
            // the size, not a full screen...
            RecalcGridLayout();
            //set the value in the combo
            gridForm.SetValue(m_strValue);

            // Shown modeless with the handle wrapper as owner, so the combo keeps running while
            // the grid is open.
            gridForm.Show(wrapper);

            //and this class has an open drop down
            m_bDropDown = true;
        }
        public IntPtr HWndParent
        {
            get { return m_hWndParent; }
            set { m_hWndParent = value; }
        }
        void comboBox_TextUpdate(object sender, EventArgs e)
        {
            m_strValue = comboBox.Text;
        }
        void comboBox_DropDown(object sender, EventArgs e)
        {
            CreateDropList();
        }
        void gridForm_LostFocus(object sender, EventArgs e)
        {
            ComboCloseUp();
        }
        public void ComboCloseUp()
        {
            // Returns at once if nothing is open, so repeated LostFocus events cannot close or
            // notify twice.
            if (!m_bDropDown)
                return;

            m_bDropDown = false;

            if (gridForm == null)
                return;

            //we get items from the transfer form and format a 
            ArrayList  Selected     = gridForm.SelectedValues;
            string     strVal       = null;

            // With no selected items the loop never runs and StringValue becomes null, not an
            // empty string. For items "A" and "B", the delimiter is added only after "A", giving
            // "A; B".
            for( int iItem = 0; iItem < Selected.Count; iItem++)
            {
                object o = Selected[iItem];
                strVal += o.ToString();
                if (iItem < (Selected.Count - 1)) //not the last item
                    strVal += m_strDelimiter;
            }
            // Only the stored value changes here; the combo's own text is left untouched.
            m_strValue = strVal;
            //and discard the form
            gridForm.Close();
            gridForm = null;
            if (EventSink != null)
            {
                EventSink.OnSelChanged();
            }

        }
        void RecalcGridLayout()
        {
            if (ParentForm != null)
                ParentForm.AddOwnedForm(gridForm);

            //we where asked for a drop down so we should shorw a drop-down
            //recalc the location
            Rectangle    ctlRect    = new Rectangle(comboBox.Location, comboBox.Size);
            // Places the form directly under the combo in this control's client coordinates; with
            // the combo at (0,0) and 21 pixels high, it starts at (0,21).
            Rectangle    formRect   = new Rectangle(new Point(ctlRect.Left, ctlRect.Bottom), gridForm.Size);            
            //move the form rectangle back to form as owner

            Rectangle screen = RectangleToScreen(formRect);
            gridForm.Location = screen.Location;
            
        }
        public void SetText(string text)
        {
            comboBox.Text = text;
            // Makes the text the only list item and selects it, so the combo can show it even in
            // DropDownList style, where only list items can be displayed.
            comboBox.Items.Clear();
            comboBox.Items.Add(text);
            comboBox.SelectedIndex = 0;

            m_strValue = text;
        }
        public IDevice Source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        public NnetEventSink EventSink
        {
            get { return m_EventSink; }
            set { m_EventSink = value; }
        }

        public string Delimiter
        {
            get { return m_strDelimiter; }
            set 
            {
                m_strDelimiter = value;
                if (gridForm != null)
                {
                    // Passes the new separator on to an open drop-down so it takes effect without
                    // reopening.
                    gridForm.Delimiter = value;
                }
            }
        }

        /// <summary>
        /// The text value in the drop-down, a field can be multiselect, but has a single
        /// aggregated field value
        /// </summary>
        public string StringValue
        {
            get { return m_strValue; }
            set { m_strValue = value; }
        }

        public bool FreeTextEditing
        {
            set
            {
                // DropDown style lets the user type, and each typed change is copied into
                // StringValue by comboBox_TextUpdate.
                if (value == true)
                    this.comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                else
                    this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

    }
}
