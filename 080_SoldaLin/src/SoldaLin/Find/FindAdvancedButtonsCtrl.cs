/*
 * Colours and repaints the Find and Advanced buttons of a small button strip and exposes both
 * buttons to the host. The constructor wires the hover, enabled-changed and paint handlers, then
 * flips the Find button's Enabled twice so the enabled handler runs and applies the faded colour
 * to the Find button, which the designer creates disabled. Background colours come from three
 * fixed colour fields. The paint handler draws the caption again in the button's ForeColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    public partial class FindAdvancedButtonsCtrl : UserControl
    {
        #region member fields

        /// <summary>
        /// Opaque colour used for an enabled button and for a button the mouse has just left.
        /// </summary>
        private readonly Color _enableBtnColor = Color.FromArgb(255, 12, 78, 117);
        private readonly Color _mouseHoverBtnColor = Color.FromArgb(255, 12, 78, 117);
        /// <summary>
        /// Same hue at alpha 150 of 255, so a disabled Find button looks faded.
        /// </summary>
        private readonly Color _disableBtnColor = Color.FromArgb(150, 12, 78, 117);

        #endregion member fields

        #region C'tors
        public FindAdvancedButtonsCtrl()
        {
            InitializeComponent();

            buttonAdvanced.MouseEnter += new EventHandler(ButtonAdvanced_MouseEnter);
            buttonAdvanced.MouseLeave += new EventHandler(ButtonAdvanced_MouseLeave);
            buttonFind.MouseEnter += new EventHandler(ButtonAdvanced_MouseEnter);
            buttonFind.MouseLeave += new EventHandler(ButtonAdvanced_MouseLeave);
           
            
            // Only the Find button gets the enabled-state colouring and caption repaint; apart
            // from hover, Advanced keeps its designer colours.
            this.buttonFind.EnabledChanged += new EventHandler(Button_EnabledChanged);
            buttonFind.Paint += new PaintEventHandler(Button_Paint);

            // we would like to invoke the event handler once to update
            // buttonFind color
            FindButton.Enabled = !FindButton.Enabled; 
            // Two flips leave Enabled at its original value but raise EnabledChanged twice; the
            // last run sets the colour for the final state.
            FindButton.Enabled = !FindButton.Enabled;
        }
        #endregion C'tors

        /// <summary>
        /// Centres the caption in the clip rectangle using the button's own font and ForeColor; the
        /// brush and StringFormat are disposed after each paint.
        /// </summary>
        private void Button_Paint(object sender, PaintEventArgs e)
        {
            Button senderButton = sender as Button;
            if (senderButton == null)
                return;
            // This workaround is because there is a problem with drawing the
            // transparent forecolor when the button is disabled
            Brush textBrush = new SolidBrush(senderButton.ForeColor); 
            StringFormat format = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            e.Graphics.DrawString(senderButton.Text, senderButton.Font, textBrush, e.ClipRectangle, format);
            textBrush.Dispose();
            format.Dispose();
        }

        

        private void Button_EnabledChanged(object sender, EventArgs e)
        {
            Button senderButton = sender as Button;
            if (senderButton == null)
                return;
            // Whichever button raised the event, the Find button's text is set to white; the
            // sender's background becomes the full or faded colour for its new Enabled value.
            this.FindButton.ForeColor = Color.White;
            senderButton.BackColor = senderButton.Enabled ? _enableBtnColor : _disableBtnColor;
        } 

        private void ButtonAdvanced_MouseLeave(object sender, EventArgs e)
        {
            Button senderButton = sender as Button;
            if (senderButton != null)
                senderButton.BackColor = _enableBtnColor;
        }

        /// <summary>
        /// Shared by both buttons; only BackColor changes, and MouseLeave sets the enabled colour
        /// back.
        /// </summary>
        private void ButtonAdvanced_MouseEnter(object sender, EventArgs e)
        {
            Button senderButton = sender as Button;
            if (senderButton != null)
                senderButton.BackColor = _mouseHoverBtnColor;
        }


        #region properties

        /// <summary>
        /// Shows or hides only the Advanced button; the Find button stays where its anchor puts it.
        /// </summary>
        public bool ShowAdvancedButton
        {
            set {this.buttonAdvanced.Visible = value; }
            get { return this.buttonAdvanced.Visible; }
        }

        public Button AdvancedButton
        { 
            get { return this.buttonAdvanced; }
            
        }

        /// <summary>
        /// Setting Enabled through this property runs Button_EnabledChanged, so the background
        /// colour follows the state.
        /// </summary>
        public Button FindButton
        {
            get { return this.buttonFind; }
        }
        #endregion

    }
}
