// Stand-in for Infragistics.Win.UltraWinEditors.UltraDateTimeEditor (Infragistics Windows Forms): a
// date editor, here a Windows Forms date picker whose Value may also be null (no date). It raises
// AfterCloseUp when its calendar closes.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        private bool hasValue = true;

        public event EventHandler AfterCloseUp;

        /// <summary>The date shown (a DateTime), or null when the editor holds none.</summary>
        public new object Value
        {
            get { return hasValue ? (object)base.Value : null; }
            set
            {
                hasValue = value != null && value != DBNull.Value;
                if (hasValue) base.Value = Convert.ToDateTime(value);
                ShowCheckBox = !hasValue || ShowCheckBox;
                Checked = hasValue;
            }
        }

        public bool BlockAreaSelection { get; set; }
        public bool BlockMouseDown { get; set; }

        protected override void OnValueChanged(EventArgs e)
        {
            hasValue = !ShowCheckBox || Checked;
            base.OnValueChanged(e);
        }

        protected override void OnCloseUp(EventArgs e)
        {
            base.OnCloseUp(e);
            if (AfterCloseUp != null) AfterCloseUp(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
