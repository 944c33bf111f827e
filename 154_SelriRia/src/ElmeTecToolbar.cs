/*
 * A WinForms user control that wraps a ToolStrip and forwards its button clicks to a native parent
 * window as WM_COMMAND messages carrying each button's command ID. The constructor adds each
 * instance to a static registry and Dispose removes it, so GetToolbar can find a live toolbar by
 * name. Callers set ToolbarName and ParentHandle, then fill the strip with AddButton and
 * AddSeparator. UpdateUI sends a custom message to the parent for each command button in turn, and
 * Enable switches one button by ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelriRia {

    /// <summary>
    /// Toolbar button that stores the command ID sent to the parent window when it is clicked.
    /// </summary>
    class ElmeTecToolStripButton : ToolStripButton {
        private int m_nCmdId;
        private string m_CmdName;

        public ElmeTecToolStripButton(int nID, string Text) {
            m_nCmdId = nID;

            // ButtonName gets whatever Name holds at construction; later changes to Name do not
            // update it.
            m_CmdName = this.Name;
            this.ToolTipText = Text;
        }

        public int ID {
            get { return this.m_nCmdId; }
            set { this.m_nCmdId = value; }
        }
        public string ButtonName {
            get { return this.m_CmdName; }

            set { this.m_CmdName = value; }
        }
    }

    public class ElmeTecToolbar : UserControl {
        public static ElmeTecToolbar GetToolbar(string toolbarName) {
            if (toolbarName.Equals(string.Empty)) {
                return null;
            }

            foreach (ElmeTecToolbar oElmeTecToolbar in s_Toolbars) {
                // The match ignores case; if several toolbars share a name, the first one
                // registered wins.
                if (toolbarName.ToLower().Equals(oElmeTecToolbar.ToolbarName.ToLower())) {
                    return oElmeTecToolbar;
                }
            }
            return null;
        }

        public ElmeTecToolbar() {
            this.InitializeComponent();
            // The static registry keeps a reference to this control until Dispose removes it.
            s_Toolbars.Add(this);
        }

        /// <summary>
        /// Called to update whole location of toolbar.
        /// </summary>
        /// <param name="x">coordinates and size</param>
        /// <param name="y">.</param>
        /// <param name="width">.</param>
        /// <param name="height">.</param>
        public void MoveWindow(int x, int y, int width, int height) {
            this.Location = new Point(x, y);
            Width = width;
            Height = height;

            Refresh();
        }

        /// <summary>
        /// Called to add new button.
        /// </summary>
        /// <param name="nID">New button ID.</param>
        /// <param name="buttonName">New button name.</param>
        /// <param name="Text">Text placed on button.</param>
        /// <returns>Methods execution result.</returns>
        public bool AddButton(int nID, string buttonName, string Text) {
            // Create toolbar button.
            ElmeTecToolStripButton button = new ElmeTecToolStripButton(nID, Text);
            // buttonName is used only as a resource key for the icon; an unknown key makes
            // GetObject return null, so the button has no image.
            button.Image = (Image)Resource.ResourceManager.GetObject(buttonName);
            button.Enabled = true;
            // Magenta pixels in the icon are drawn as transparent.
            button.ImageTransparentColor = Color.Magenta;

            // Add to toolbar and register click event handler.
            this.toolStrip.Items.Add(button);
            // All buttons share one handler, which tells them apart by their stored ID.
            button.Click += new EventHandler(this.item_Click);

            // The result is true on every path.
            return true;
        }

        /// <summary>
        /// Called to add new toolbar separator.
        /// </summary>
        /// <returns>Methods execution result.</returns>
        public bool AddSeparator() {
            // Create and add separator.
            ToolStripSeparator separator = new ToolStripSeparator();
            this.toolStrip.Items.Add(separator);
            return true;
        }

        /// <summary>
        /// Called when button is clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="ea">Arguments.</param>
        private void item_Click(object sender, EventArgs ea) {
            if (sender is ElmeTecToolStripButton) {
                ElmeTecToolStripButton button = (ElmeTecToolStripButton)sender;
                // PostMessage queues the message and returns without waiting; for ID 40001, wParam
                // is 40001 and lParam is 0.
                PostMessage(new IntPtr(m_ParentHandle), WM_COMMAND, (IntPtr)button.ID, (IntPtr)0);
            }
        }

        public string ToolbarName {
            get { return this.m_ToolbarName; }
            set { this.m_ToolbarName = value; }
        }
        /// <summary>
        /// Stored as a long and turned into an IntPtr when a message is sent; in a 32-bit process a
        /// value outside the int range makes that conversion throw.
        /// </summary>
        public long ParentHandle {
            get { return this.m_ParentHandle; }
            set { this.m_ParentHandle = value; }
        }

        private void ElmeTecToolbar_Paint(object sender, PaintEventArgs e) {
            // Repaints the inner strip whenever the control itself paints.
            this.toolStrip.Refresh();
        }

        private const int WM_COMMAND = 0x0111;
        private const int WM_USER_UPDATE_UI = 11038;

        [DllImport("USER32.DLL", SetLastError = false)]
        public static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("USER32.DLL", SetLastError = false)]
        public static extern int PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        public void UpdateUI() {
            IntPtr hWnd = new IntPtr(m_ParentHandle);
         
            // Update UI all commands in toolbar.
            foreach (object toolStripItem in toolStrip.Items) {
                ElmeTecToolStripButton button = toolStripItem as ElmeTecToolStripButton;
                if (button != null) {
                    // SendMessage waits for the parent to process each message before the loop
                    // moves to the next button; the return value is ignored.
                    SendMessage(hWnd, WM_USER_UPDATE_UI, (IntPtr)button.ID, (IntPtr)0);
                }
            }
        }

        public void Enable(int nID, bool bEnable) {
            foreach (object toolStripItem in toolStrip.Items) {
                ElmeTecToolStripButton button = toolStripItem as ElmeTecToolStripButton;

                // Only the first button with a matching ID changes; an unknown ID changes nothing.
                if (button != null && button.ID == nID) {
                    button.Enabled = bEnable;
                    break;
                }
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Leaves the registry on both the disposing and finalizer paths, so GetToolbar no
            // longer returns this instance.
            s_Toolbars.Remove(this);
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.SuspendLayout();
            // toolStrip
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(180, 25);
            this.toolStrip.TabIndex = 0;
            // ElmeTecToolbar
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Name = "ElmeTecToolbar";
            this.Size = new System.Drawing.Size(180, 25);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ElmeTecToolbar_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shared by every toolbar instance and not locked, so it should be changed only from the
        /// UI thread.
        /// </summary>
        private static List<ElmeTecToolbar> s_Toolbars = new List<ElmeTecToolbar>();

        private string m_ToolbarName;
        private long m_ParentHandle;
        private IContainer components;
        private ToolStrip toolStrip;
    }
};
