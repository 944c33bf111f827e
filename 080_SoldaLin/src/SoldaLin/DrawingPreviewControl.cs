/*
 * Shows one floating, non-activating preview window of a named drawing at a screen point, keeping
 * it in a static field so at most one preview exists at a time. ShowDrawingPreview creates the
 * control, whose constructor looks up the drawing, sizes itself to the drawing's page aspect ratio
 * and starts the show timer and the backup-close timer. After 500 ms timerPreview shows the window
 * and renders the drawing into a bitmap at once; for drawings with more than 500 objects it hands
 * the rendering to timerLoadPreview 300 ms later, and until an image exists the picture box paints
 * "Loading preview...". The preview closes on mouse leave, on CloseDrawingPreview, or when the
 * 10-second backup timer fires with the cursor outside the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using DxAPI;

namespace SoldaLin
{
    public partial class DrawingPreviewControl : UserControl
    {
        /// <summary>
        /// The single live preview; every static entry point reads it and ClosePreview clears it.
        /// </summary>
        private static DrawingPreviewControl s_PreviewForm = null;
        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_NOACTIVATE = 0x8000000;
        [DllImport("user32")]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        /// <summary>
        /// For the drawing already shown, only the backup countdown restarts; for another name, the
        /// current preview closes and no new one is made on this call. The window becomes visible
        /// later through timerPreview, not here. Always returns true.
        /// </summary>
        public static bool ShowDrawingPreview(long handle, int x, int y, string DrawingName)
        {
          
            if (s_PreviewForm != null)
            {
                if (DrawingName.Equals(s_PreviewForm.CurrentDrawing))
                {
                    s_PreviewForm.ResetBackupTimer();
                    return true;
                }
                else
                {
                    ClosePreview();
                    return true;
                } 
            }

            s_PreviewForm = new DrawingPreviewControl(new Point(x, y), DrawingName);

            return true;
        }

        public static bool CloseDrawingPreview()
        {

            if (s_PreviewForm == null)
                return true;

            // Locks on the preview instance itself.
            lock (s_PreviewForm)
            {
                ClosePreview();
            }

            return true;
        }

        static void ClosePreview()
        {
            if (s_PreviewForm == null)
                return;

            // Blocks the calling thread for 200 ms before the window is hidden and disposed.
            Thread.Sleep(200);
            s_PreviewForm.Hide();
            s_PreviewForm.Dispose();
            // Clearing the field lets the next ShowDrawingPreview build a fresh preview.
            s_PreviewForm = null;
        }

        /// <summary>
        /// Set once the bitmap has been rendered, so the two timer paths render it at most once.
        /// </summary>
        bool m_bDrawingLoaded = false;
        /// <summary>
        /// WS_EX_NOACTIVATE keeps the window from taking focus, WS_EX_TOOLWINDOW keeps it off the
        /// taskbar, and a zero parent makes it a top-level window.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                cp.Parent = IntPtr.Zero;
                return cp;
            }
        }

        public DrawingPreviewControl(Point pt, string DrawingName)
        {
            InitializeComponent();

            this.Location = pt;
            m_DrawingName = DrawingName;

            m_Drawing = Drawing.GetDrawing(DrawingName);

            // When the lookup finds no drawing, the control disposes itself and no timers start.
            if (m_Drawing == null)
            {
                this.Dispose();
                return;
            }

            timerPreview.Start();
            timerBackupClose.Start();
            InitializeView();
        }

        /// <summary>
        /// Keeps the width and derives the height from the page aspect ratio, capped at
        /// MaximumSize.Height. Example at width 210: page 800x600 gives 1.333 and a height of 157;
        /// page 300x600 gives 0.5 and 420, clipped to 320.
        /// </summary>
        void InitializeView()
        {
            Size ds = m_Drawing.LogPageSize;
            double dAspectRatio = ((double)ds.Width)/((double)ds.Height);

            double dTargetHeight = (double)this.Width/dAspectRatio;

            int nWidth = this.Width;
            int nHeight = Math.Min(MaximumSize.Height, (int)dTargetHeight);

            this.Size = new Size(nWidth, nHeight);
            panelPreview.Size = new Size(nWidth, nHeight);
            pictureBoxPreview.Size = new Size(nWidth, nHeight);
        }

        private Bitmap m_PreviewImage;
        private Drawing m_Drawing;
        private string m_DrawingName;
        /// <summary>
        /// Hides the base Show: it makes sure a handle exists, detaches the window from any parent
        /// and shows it with SW_SHOWNORMAL.
        /// </summary>
        new public void Show()
        {
            if (this.Handle == IntPtr.Zero)
            {
                CreateControl();
            }

            SetParent(this.Handle, IntPtr.Zero);
            ShowWindow(this.Handle, 1 /*SW_SHOWNORMAL*/);
        }

        public string CurrentDrawing
        {
            get { return m_DrawingName; }
        }

        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {

            Rectangle rect = this.ClientRectangle;

            Font f = new Font(this.Font.Name, 11, FontStyle.Bold);
            // Leaves a thin band centred vertically; at height 165 it inflates by -71, giving y 71
            // and height 23.
            rect.Inflate(-7, -(rect.Height/2 - 11));
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;

            if (m_PreviewImage == null)
            {

                e.Graphics.DrawString("Loading preview...", f, new SolidBrush(Color.Black), rect, strFormat);
            }

            // A 7-pixel gray border, matching the 7-pixel inset used for the drawing rectangle.
            Pen p = new Pen(Color.Gray, 7);
            e.Graphics.DrawRectangle(p, this.ClientRectangle);
        }

        private void timerPreview_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this a one-shot timer.
            timerPreview.Stop();

            Show();

            if (m_Drawing != null && (m_Drawing.ForeGroundObjects + m_Drawing.BackGroundObjects) > 500)
            {
                timerLoadPreview.Start();
                Rectangle r = pictureBoxPreview.ClientRectangle;
                r.Inflate(-7, -7);
                Bitmap b = new Bitmap(r.Width, r.Height);

                // Runs the control's OnPaint against a scratch bitmap clipped to the inset
                // picture-box rectangle; the bitmap is not kept.
                OnPaint(new PaintEventArgs(Graphics.FromImage(b), r));
                return;
            }
            else
            {
                if (!m_bDrawingLoaded)
                {
                    Rectangle r = this.ClientRectangle;
                    r.Inflate(-7, -7);
                    Bitmap b = new Bitmap(r.Width, r.Height);

                    m_bDrawingLoaded = true;
                    DrawBitmap(b);
                }
            }
        }

        private void pictureBoxPreview_MouseLeave(object sender, EventArgs e)
        {
            ClosePreview();
        }

        /// <summary>
        /// Storing the image in m_PreviewImage stops the loading text from painting, and Refresh
        /// repaints immediately.
        /// </summary>
        private void DrawBitmap(Bitmap image)
        {

            Graphics g = Graphics.FromImage(image);
            Rectangle r = this.ClientRectangle;
            r.Inflate(-7, -7);

            if (m_Drawing != null)
            {
                m_Drawing.Draw(g, r);
            }

            m_PreviewImage = image;
            m_bDrawingLoaded = true;
            pictureBoxPreview.Image = image;
            Refresh();
        }

        private void timerLoadPreview_Tick(object sender, EventArgs e)
        {
            timerLoadPreview.Stop();
            if (!m_bDrawingLoaded)
            {
                Rectangle r = this.ClientRectangle;
                r.Inflate(-7, -7);
                Bitmap b = new Bitmap(r.Width, r.Height);

                m_bDrawingLoaded = true;
                DrawBitmap(b);
            }
        }

        /// <summary>
        /// Closes only when the cursor lies outside the window's screen rectangle, then stops
        /// itself either way.
        /// </summary>
        private void timerBackupClose_Tick(object sender, EventArgs e)
        {
            Point ptMouse = Control.MousePosition;
            Rectangle r = RectangleToScreen(ClientRectangle);

            if (ptMouse.X < r.X || ptMouse.X > (r.X + r.Width) || ptMouse.Y < r.Y || ptMouse.Y > (r.Y + r.Height))
            {
                ClosePreview();
            }

            timerBackupClose.Stop();
        }

        /// <summary>
        /// Restarts the 10-second countdown, but only while the timer is still running.
        /// </summary>
        void ResetBackupTimer()
        {
            if (timerBackupClose.Enabled)
            {
                timerBackupClose.Stop();
                timerBackupClose.Start();
            }
        }
    }
}
