using System;
using System.Collections.Generic;
using System.Diagnostics;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;

namespace ZenviNo
{
/// <summary>
    /// MultiSelectCombo is a drop down control that allow multiple selection of checkbox items.
    /// 
    /// Usage:
    ///     Add MultiSelectCombo to the Designer of your choice.  
    ///     Set Caption to set the caption (usually "Select" or blank)
    ///     Add items to CheckableItems in the order that you would like to be displayed.
    ///     Call SetItemChecked or GetItemChecked for Item selection
    ///     Call CheckAll(true|false) to select all items or no items
    /// 
    /// </summary>



    public class MultiSelectCombo : ComboBox
    {
        private MultiSelectForm m_Panel;
        public event EventComboItemChecked ItemChecked;

        private string _Caption = string.Empty;
        private System.ComponentModel.IContainer components = null;
        public delegate void EventComboItemChecked(object sender, int itemIdx, CheckState newState);


        public MultiSelectCombo()
        {
            InitializeComponent();

            this.DropDownHeight = 1;
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            this.CheckableItems = new List<ElterixCheckedListboxItem>();
        }


        public bool GetItemChecked(int nItemIdx)
        {
            if (this.m_Panel == null)
                return this.CheckableItems[nItemIdx].Checked;
            return this.m_Panel.GetItemChecked(nItemIdx);
        }


        public void SetItemChecked(int nItemIdx, bool bChecked)
        {
            this.CheckableItems[nItemIdx].Checked = bChecked;
            if (this.m_Panel != null)
                this.m_Panel.SetItemChecked(nItemIdx, bChecked);
        }

        public void CheckAll(bool bCheck)
        {
            foreach (ElterixCheckedListboxItem item in this.CheckableItems)
                item.Checked = bCheck;
            if (this.m_Panel != null)
                this.m_Panel.CheckAll(bCheck);
        }

        public void HidePanel()
        {
            if (this.m_Panel != null)
                this.m_Panel.Hide();
        }

        protected override void OnClick(EventArgs e)
        {
            Refresh();
            Point pt = Parent.PointToScreen(new Point(Left, Bottom));

            this.m_Panel = new MultiSelectForm(pt, this);

            foreach (ElterixCheckedListboxItem item in CheckableItems)
            {
                this.m_Panel.CheckableItems.Add(item.Text, item.Checked);
            }

            this.m_Panel.Show();

            this.m_Panel.ItemChecked += checkedListBox1_ItemChecked;
        }

        private void checkedListBox1_ItemChecked(object sender, int itemIdx, CheckState newState)
        {
            if (ItemChecked != null)
            {
                Trace.WriteLine("Item Checked");
                ItemChecked(this, itemIdx, newState);
            }
        }

        /// <summary>
        /// Caption of text for the default item
        /// </summary>

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
            }
        }

        public List<ElterixCheckedListboxItem> CheckableItems { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region VisibleItem


        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            Rectangle rctClientRectangle = this.ClientRectangle;

            //Use the default caption when none is set
            if (_Caption == null || _Caption.Equals(string.Empty))
                _Caption = "Select";

            e.Graphics.DrawString(_Caption, this.Parent.Font, new SolidBrush(Color.Black), new Point(rctClientRectangle.Left + 2, rctClientRectangle.Top + 4));
        }

        #endregion VisibleItem



        #region MultiSelectForm

        public class MultiSelectForm : Form
        {
            public delegate void EventItemChecked(object sender, int itemIdx, CheckState newState);
            private ElterixCheckedListBox checkedListBox1;
            private MultiSelectCombo m_MultiSelectCombo;

            public CheckedListBox.ObjectCollection CheckableItems
            {
                get { return this.checkedListBox1.Items;  }
            }

            public event EventItemChecked ItemChecked;

            public MultiSelectForm(Point pt, MultiSelectCombo button)
            {
                this.m_MultiSelectCombo = button;
                BackColor = m_MultiSelectCombo.BackColor;
                this.FormBorderStyle = FormBorderStyle.FixedSingle;

                this.checkedListBox1 = new ElterixCheckedListBox(this);

                SuspendLayout();

                // checkedListBox1

                this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.checkedListBox1.CheckOnClick = true;
                this.checkedListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.checkedListBox1.IntegralHeight = false;
                this.checkedListBox1.FormattingEnabled = true;
                this.checkedListBox1.CheckOnClick = true;
                this.checkedListBox1.Location = new System.Drawing.Point(0, 0);
                this.checkedListBox1.Name = "checkedListBox1";
                this.checkedListBox1.Size = new System.Drawing.Size(284, 157);
                this.checkedListBox1.TabIndex = 0;
                this.checkedListBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkedListBox1_MouseDown);
                this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemChecked);

                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                ClientSize = new Size(220, 305);
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                Controls.Add(this.checkedListBox1);
                this.ActiveControl = this.checkedListBox1;
                this.ResumeLayout(false);


                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.ControlBox = false;
                this.ShowInTaskbar = false;
                this.TopMost = true;




                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                Width = m_MultiSelectCombo.Width;
                this.Height = 130;

                CenterToScreen();
                Location = pt;

                this.Capture = true;
            }

            public bool GetItemChecked(int nItemIdx)
            {
                return this.checkedListBox1.GetItemChecked(nItemIdx);
            }


            public void SetItemChecked(int nItemIdx, bool bChecked)
            {
                this.checkedListBox1.SetItemChecked(nItemIdx, bChecked);
            }

            private void checkedListBox1_ItemChecked(object sender, ItemCheckEventArgs e)
            {
                if (this.ItemChecked != null)
                {
                    ItemChecked(this, e.Index, e.NewValue);
                }
            }


            private void checkedListBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                Trace.WriteLine("Listbox Click");
                MouseClicked(e);
            }

            protected override void OnClosed(EventArgs e)
            {
                base.OnClosed(e);

                for (int i = 0; i < checkedListBox1.Items.Count; i++)
                {
                    ElterixCheckedListboxItem checkBox = this.m_MultiSelectCombo.CheckableItems.Find(item => item.Text.Equals(checkedListBox1.Items[i].ToString()));
                    bool isItemChecked = checkedListBox1.GetItemChecked(i);
                            
                    checkBox.Checked = isItemChecked;
                }

                m_MultiSelectCombo.Refresh();

            }

            protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
            {
                Trace.WriteLine("Form Click");

                if (e.Button == MouseButtons.Right)
                {
                    base.OnMouseDown(e);
                    MouseClicked(e);
                }
                else
                    checkedListBox1.PerformClick(e);
            }

            private void MouseClicked(System.Windows.Forms.MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    base.OnMouseDown(e);

                    bool bAllChecked = true;
                    if (!this.AllChecked(ref bAllChecked))
                        return;

                    ContextMenuStrip ctxmenu = CreateCheckUnCheckContextMenu(bAllChecked);

                    ctxmenu.Show(this, e.X, e.Y);
                }
                else
                {
                    if (!this.RectangleToScreen(this.ClientRectangle).Contains(Cursor.Position))
                        Close();
                }
            }



            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                Graphics g = this.CreateGraphics();

                Rectangle rect = ClientRectangle;

                if (this.RectangleToScreen(rect).Left > 400)
                {
                    if (this.Width > m_MultiSelectCombo.Width)
                    {
                        int diff = this.Width - m_MultiSelectCombo.Width;
                        Location = new Point(Location.X - diff, Location.Y);
                    }
                }

                checkedListBox1.BringToFront();
            }

            public ContextMenuStrip CreateCheckUnCheckContextMenu(bool bCheck)
            {
                ContextMenuStrip ctxMenu = new ContextMenuStrip();

                ctxMenu.Closed += new ToolStripDropDownClosedEventHandler(
                    contextMenu_Closed);

                ToolStripItem ctxCheckAllItem = ctxMenu.Items.Add(
                    "&Check All", null, OnCheckAll);

                ToolStripItem ctxUncheckAllItem = ctxMenu.Items.Add(
                    "&Uncheck All", null, OnUncheckAll);

                if (!bCheck)
                    ctxUncheckAllItem.Visible = false;
                else
                    ctxCheckAllItem.Visible = false;

                return ctxMenu;
            }

            private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
            {
                ContextMenuStrip ctxMenu = (ContextMenuStrip)sender;
            }

            private void OnCheckAll(object sender, EventArgs e)
            {
                this.CheckAll(true);
            }

            private void OnUncheckAll(object sender, EventArgs e)
            {
                this.CheckAll(false);
            }

            public void CheckAll(bool bCheck)
            {
                for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
                {
                    this.checkedListBox1.SetItemChecked(i, bCheck);

                }

            }

            private bool AllChecked(ref bool bAllChecked)
            {
                bAllChecked = this.checkedListBox1.CheckedItems.Count == this.checkedListBox1.Items.Count;

                return true;
            }

            private bool AllUnchecked(ref bool bAllUnchecked)
            {
                bAllUnchecked = this.checkedListBox1.CheckedItems.Count == 0;

                return true;
            }
        }
        #endregion
    }



    public class ElterixCheckedListboxItem
    {
        public ElterixCheckedListboxItem()
        {
            Text = string.Empty;
            Checked = false;
        }

        public ElterixCheckedListboxItem(string text)
        {
            Text = text;
            Checked = false;
        }

        public ElterixCheckedListboxItem(string text, bool bChecked)
        {
            Text = text;
            Checked = bChecked;
        }

        public string Text { get; set; }
        public bool Checked { get; set; }
    }



    public class MultiSelectPopup : Form
    {

        CheckedListBox _Listbox = new CheckedListBox();

        public MultiSelectPopup(Point pt, List<CheckedItem> items)
        {
            InitControls(pt);

            this.CheckedItems = items;

            FillListBoxData();
        }
        private void InitControls(Point pt)
        {
            SuspendLayout();

            Controls.Add(_Listbox);

            ClientSize = new Size(160, 110);
            FormBorderStyle = FormBorderStyle.FixedSingle;

            StartPosition = FormStartPosition.Manual;

            this.ActiveLocation = new Point(pt.X, pt.Y);

            this.MaximumSize = new Size(400, 200);

            ResumeLayout(false);


            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;




            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _Listbox.Dock = DockStyle.Fill;
            _Listbox.ScrollAlwaysVisible = false;
            _Listbox.CheckOnClick = true;


            _Listbox.LostFocus += new EventHandler(_Columns_LostFocus);
            _Listbox.ItemCheck += new ItemCheckEventHandler(_Listbox_ItemCheck);

            CenterToScreen();
        }

        private void _Listbox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int nIdx = -1;
            foreach (CheckedItem item in this.CheckedItems)
            {
                if (item.Name.Equals(string.Empty))
                    continue;
                if (++nIdx == e.Index)
                {
                    item.Checked = e.NewValue == CheckState.Checked;
                    break;
                }
            }
        }

        private void _Columns_LostFocus(object sender, EventArgs e)
        {
            Close();
        }

        private void FillListBoxData()
        {
            if (this.CheckedItems == null)
                return;

            foreach (CheckedItem item in this.CheckedItems)
            {
                string itemName = item.Name;
                if (itemName.Equals(string.Empty))
                    continue;

                _Listbox.Items.Add(itemName, item.Checked);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Location = ActiveLocation;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Dispose();
        }

        public List<CheckedItem> CheckedItems { get; private set; }

        Point ActiveLocation { get; set; }
    }

    public class CheckedItem
    {
        public CheckedItem()
        {

        }

        public string Name { get; set; }
        public bool Checked { get; set; }
    }




    public static class ElterixColors
    {
        public static Color LightLightViolet
        {
            get { return Color.FromArgb(214, 215, 231); }
        }

        public static Color LightBlue
        {
            get { return Color.FromArgb(156, 182, 205); }
        }

        public static Color ElterixOrange
        {
            get { return Color.FromArgb(255, 205, 145); }
        }

        public static Color BackColorDisabled
        {
            get { return Color.FromArgb(224, 224, 224); }
        }

        public static Color HeaderBackColor
        {
            get { return Color.FromArgb(223, 230, 255);  }
        }

        public static Color HeaderBackColor2
        {
            get { return Color.FromArgb(174, 192, 255); }
        }
    };
}
