/*
 * Lets a property grid show read-only text values that, when edited, open a message box or launch
 * a link instead of changing anything. CustomPropVal pairs the text with a kind string.
 * CustomPropValEditor reads that kind in EditValue to choose how to present the text, and hands
 * the same object back to the grid afterwards.
 */
using System;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

namespace Utils
{
    /// <summary>
    /// The text itself and a kind string that picks the editor's behaviour; both are set only by
    /// the constructor.
    /// </summary>
    public class CustomPropVal
    {
        String _value;
        String _propValType;

        public String Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Hidden from the property grid, so only the text is listed while the editor can still
        /// read the kind.
        /// </summary>
        [Browsable(false)]
        public String PropValType
        {
            get { return _propValType; }
        }

        public CustomPropVal(String val, String propvaltype)
        {
            _value = val;
            _propValType = propvaltype;
        }

        /// <summary>
        /// Returning the raw text makes the grid display the value itself rather than the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return _value;
        }
    }

    public class CustomPropValEditor : UITypeEditor
    {
        private const String CAPTION_ERROR = "Error";
        private const String CAPTION_ACCUMULATED_COMMENT = "Accumulated Comment";
        private const String CAPTION_EMAIL = "Email Address";
        private const String MESSAGE_INFO_NO_COMMENT = "There no comment to display";
        private const String MESSAGE_INFO_NO_CC_MAILS = "There are no mail address to display.";
        private const String MESSAGE_WARNING_INVALID_URL = "Invalid URL address.";


        /// <summary>
        /// Modal makes the grid show an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Anything that is not a CustomPropVal, or whose kind is not one of the three handled
        /// strings, shows nothing and passes straight through.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object obj)
        {
            CustomPropVal customPropVal = obj as CustomPropVal;
            if (customPropVal != null)
            {
                switch (customPropVal.PropValType)
                {
                    case "MultiLine":
                        if (!String.IsNullOrEmpty(customPropVal.Value))
                        {
                            MessageBox.Show(customPropVal.Value, CAPTION_ACCUMULATED_COMMENT, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(MESSAGE_INFO_NO_COMMENT, CAPTION_ACCUMULATED_COMMENT, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    break;
                    case "HyperLink":
                        // Process.Start hands the text to the shell, and any failure to start it
                        // is reported as an invalid URL.
                        try
                        {
                            Process.Start(customPropVal.Value.ToString());
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(MESSAGE_WARNING_INVALID_URL, CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    break;

                    case "StringArray":
                        String message = String.Empty;
                        String[] mails = customPropVal.Value.Split(';');
                        // Splitting an empty string yields one empty element, so this test tells
                        // "no addresses" apart from real entries; for example "a@x;b@y" becomes
                        // "a@x\nb@y\n".
                        if (mails.Count() > 1 || mails[0] != String.Empty)
                        {
                            foreach(String s in mails)
                            {
                                message = message + s + "\n";
                            }
                            MessageBox.Show(message, CAPTION_EMAIL, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(MESSAGE_INFO_NO_CC_MAILS, CAPTION_EMAIL, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    break;
                }
            }
            // The base UITypeEditor returns the value it was given, so the property keeps its
            // object.
            return base.EditValue(context, provider, obj);
        }
    }
}
