/*
 * Couples a horizontal scroll bar with a text box that shows the same integer value, either as a
 * percentage of the usable span or as the integer scaled down by a power of ten. Setting Value
 * moves the bar and rewrites the text. Scrolling, pressing Return or leaving the text box reads or
 * parses the new position, stores it through Value, then raises valueChangedCallBacks with the
 * control's CallbackToken. Range, recomputed by UpdateRange from the bar's limits, underlies both
 * the percentage conversion and the decimal validation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenviNo
{
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs args);
    /// <summary>
    /// Event data pairing the committed value with the CallbackToken of the raising control, so one
    /// handler can serve several instances.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(int value, int callbackToken)
        {
            this.Value = value;
            this.CallbackToken = callbackToken;
        }
        public int Value { get; set; }
        public int CallbackToken { get; set; }
    }

    public class scrollBarText : UserControl
    {
        /// <summary>
        /// Raised only after a user scroll or a committed text edit; assigning Value from code does
        /// not raise it.
        /// </summary>
        public event ValueChangedEventHandler valueChangedCallBacks;

        /// <summary>
        /// Backing field for Value; the setter keeps it equal to the scroll bar position.
        /// </summary>
        protected int m_value = 0;
        public enum TextMode
        {
            Percentage,
            DecimalValue
        };

        public scrollBarText()
        {
            InitializeComponent();
            // Must follow InitializeComponent so Range comes from the designer limits: Maximum 104
            // with LargeChange 5 and Minimum 0 gives 100.
            UpdateRange();
            this.textMode = TextMode.Percentage;
            this.decimalDigitNum = 0;
        }

        public void Init(int min, int max, int smallChange, int largeChange)
        {
            this.scrollBar.Minimum = min;
            // A WinForms scroll bar can only be dragged to Maximum - LargeChange + 1, so padding
            // Maximum lets the user reach max. For example, Init(0, 100, 1, 10) sets Maximum to
            // 109 and UpdateRange yields Range 100.
            this.scrollBar.Maximum = max + largeChange - 1;
            this.scrollBar.SmallChange = smallChange;
            this.scrollBar.LargeChange = largeChange;
            UpdateRange();
        }

        public int Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // The value must lie within the scroll bar's Minimum..Maximum, which the scroll
                // bar enforces by throwing.
                this.scrollBar.Value = value;
                switch (this.textMode)
                {
                    case TextMode.Percentage:
                    {
                        int percentage = IntToPerentage(value);
                        this.textBox.Text = percentage.ToString();

                        this.textBox.Text += " %";
                        break;
                    }
                    case TextMode.DecimalValue:
                    {
                        double decimalVal = (double)value;
                        // With decimalDigitNum 2, a Value of 1234 is shown as 12.34; with 0 the
                        // integer is shown unchanged.
                        if (decimalDigitNum > 0)
                            decimalVal = decimalVal / Math.Pow(10.0, this.decimalDigitNum);

                        string text = decimalVal.ToString();
                        this.textBox.Text = text;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Span max - min of the positions the user can reach, as set by UpdateRange.
        /// </summary>
        protected int Range { get; set; }
        public int CallbackToken { get; set; }
        /// <summary>
        /// Changing the mode or the digit count does not refresh the text until Value is next
        /// assigned.
        /// </summary>
        public TextMode textMode { get; set; }
        public int decimalDigitNum { get; set; }

        private void UpdateRange()
        {
            // Removes the padding Init added to Maximum: Maximum 109, LargeChange 10 and Minimum 0
            // give 100.
            Range = this.scrollBar.Maximum - (this.scrollBar.LargeChange - 1) - this.scrollBar.Minimum;
        }
        private void textBox_Leave(object sender, EventArgs e)
        {
            HandleTextboxChange();
        }

        private void HandleTextboxChange()
        {
            switch (this.textMode)
            {
                case TextMode.Percentage:
                    HandleTextboxPercentageChange();
                    break;
                case TextMode.DecimalValue:
                    HandleTextboxDecimalChange();
                    break;
            }
        }
        private void HandleTextboxPercentageChange()
        {
            int percentage;
            string text = this.textBox.Text;
            // Everything from the first percent sign onward is dropped, so "40 %" and "40" both
            // parse to 40; only 0..100 is accepted.
            int i = text.IndexOf("%");
            if (i > -1)
                text = text.Remove(i);
            text = text.Trim();
            bool bRet = int.TryParse(text, out percentage) && percentage <= 100 && percentage >= 0;
            if (bRet == false)
            {
                percentage = IntToPerentage(this.scrollBar.Value);
                this.toolTip.Show(
                    "Please enter a valid measurement",
                    this.textBox,
                    3000);
            }
            this.Value = PercentageToInt(percentage);
            InvalidateValue();
        }
        private void HandleTextboxDecimalChange()
        {
            bool bRet;
            double val = 0.0;
            string text = this.textBox.Text;
            bRet = double.TryParse(text, out val);

            // Scales the typed number back to the integer domain: 12.34 with two digits becomes
            // 1234, which is then checked against min..min+Range.
            for (int i = this.decimalDigitNum; i > 0; i--)
                val *= 10;
            double minVal = (double)this.scrollBar.Minimum;
            double maxVal = minVal + this.Range;
            bRet = bRet && val <= maxVal && val >= minVal;
            if (bRet == false)
            {
                val = (double)this.scrollBar.Value;
                this.toolTip.Show(
                    "Please enter a valid measurement",
                    this.textBox,
                    3000);
            }
            // Rounding to the nearest integer drops any digits beyond decimalDigitNum.
            this.Value = (int)Math.Round(val);
            InvalidateValue();
        }
        private void InvalidateValue()
        {
            if (this.valueChangedCallBacks != null)
            {
                valueChangedCallBacks(
                        this,
                        new ValueChangedEventArgs(
                            this.Value,
                            this.CallbackToken));
            }
        }


        private void scrollBarText_Scroll(object sender, ScrollEventArgs e)
        {
            // e.NewValue comes from the bar itself, so it already lies within the bar's limits.
            this.Value = e.NewValue;
            InvalidateValue();
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the edit without leaving the box; leaving the box also commits it.
            if (e.KeyCode == Keys.Return)
                HandleTextboxChange();
        }

        private int IntToPerentage(int value)
        {
            // Truncates toward zero: with Minimum 10 and Range 50, a value of 35 gives (25 * 100)
            // / 50 = 50 percent, and 36 gives 52.
            return (int)(((value - this.scrollBar.Minimum) * 100) / (double)this.Range);
        }

        private int PercentageToInt(int percentage)
        {
            // Inverse of IntToPerentage, also truncated: with Minimum 10 and Range 50, 50 percent
            // gives 25 + 10 = 35.
            double val = (this.Range * percentage / 100.0) + this.scrollBar.Minimum;
            return (int)val;
        }



        #region Components

        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.HScrollBar scrollBar;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the text box to the right of the scroll bar; the tooltip is created in
        /// components, so Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox = new System.Windows.Forms.TextBox();
            this.scrollBar = new System.Windows.Forms.HScrollBar();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(137, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(40, 20);
            this.textBox.TabIndex = 8;
            this.textBox.Text = "0 %";
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // scrollBar
            // 
            this.scrollBar.LargeChange = 5;
            this.scrollBar.Location = new System.Drawing.Point(0, 0);
            this.scrollBar.Maximum = 104;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(134, 17);
            this.scrollBar.TabIndex = 6;
            this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBarText_Scroll);
            // 
            // scrollBarText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.scrollBar);
            this.Name = "scrollBarText";
            this.Size = new System.Drawing.Size(180, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
