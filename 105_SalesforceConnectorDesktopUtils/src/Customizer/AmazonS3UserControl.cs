/*
 * Collects an Amazon S3 access key, secret key and bucket name, and checks them when the host
 * calls Validate. Validation runs in stages: empty checks on all three boxes, then a credential
 * check through AmazonS3Helper, and a bucket check only if the credentials pass. Each failure
 * marks the offending box with the invalid background colour and shows an error box owned by the
 * customizer form found through _sysXmlPath. Save, Refresh and Show return true without doing
 * anything, and the properties read and write the text boxes directly.
 */
using System;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using static RenveRix.common.Consts.CustomizerBase;
using RenveRix.common;
using RenveRix;
using JalreTix;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public partial class AmazonS3UserControl : UserControl, IUserControl
    {
        /// <summary>
        /// Passed to FormCustomizer.GetCustomizer to find the form that shows validation messages
        /// and owns the error dialogs.
        /// </summary>
        private string _sysXmlPath = "";

        public AmazonS3UserControl(string sysXmlPath)
        {
            _sysXmlPath = sysXmlPath;
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the text box directly, so this control keeps no separate copy of the
        /// value.
        /// </summary>
        public string AccessKey
        {
            get
            {
                return this.textBoxAccessKey.Text;
            }
            set
            {
                this.textBoxAccessKey.Text = value;
            }
        }

        /// <summary>
        /// After Validate runs, this returns the text with all spaces removed.
        /// </summary>
        public string SecretKey
        {
            get
            {
                return this.textBoxSecretKey.Text;
            }
            set
            {
                this.textBoxSecretKey.Text = value;
            }
        }

        public string BucketName
        {
            get
            {
                return textBoxBucketName.Text;
            }
            set
            {
                textBoxBucketName.Text = value;
            }
        }

        #region IUserControl Members

        /// <summary>
        /// Returns true without storing anything, since the entered values live only in the text
        /// boxes.
        /// </summary>
        public bool Save()
        {
            return true;
        }

        public bool Validate()
        {
            bool valid = true;

            // All three empty checks run even after one fails, so every empty box is checked in a
            // single pass.
            if (!FormCustomizerBase.ValidteControlTextNotEmpty(textBoxAccessKey))
            {
                valid = false;
            }

            //Correct Amazon Secret Key if spaces are detected, redmine #3640
            textBoxSecretKey.Text = textBoxSecretKey.Text.Replace(" ", "");
            // Spaces were stripped just above, so a secret key made only of spaces counts as empty
            // here.
            if (!FormCustomizerBase.ValidteControlTextNotEmpty(textBoxSecretKey))
            {
                valid = false;
            }

            if (!FormCustomizerBase.ValidteControlTextNotEmpty(textBoxBucketName))
            {
                valid = false;
            }

            if (!valid)
            {
                FormCustomizer.GetCustomizer(_sysXmlPath).ShowValidateMessage();
            }
            
            // The remote checks run only when the local checks passed, so an empty field never
            // reaches AmazonS3Helper.
            if (valid)
            {
                bool isAccessKeyVerified = true;
                bool isSecretKeyVerified = true;
                //SUC-000-34511: must account with the case when isAccessKeyVerified and isSecretKeyVerified are true but just descritpion != ""
                string description = "";

                // The out flags start true and the description starts empty. The branches below
                // report the first cause found, in this order: access key, secret key, description
                // text, and otherwise a generic failure.
                valid = AmazonS3Helper.Instance.CheckValidCredentials(textBoxAccessKey.Text, textBoxSecretKey.Text, out isAccessKeyVerified, out isSecretKeyVerified, out description);
                if (!valid)
                {
                    string message = "";

                    if (!isAccessKeyVerified)
                    {
                        textBoxAccessKey.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        message = "The Amazon credentials entered are invalid. Check your Amazon Access Key.";
                    }
                    else if (!isSecretKeyVerified)
                    {
                        textBoxSecretKey.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        message = "The Amazon credentials entered are invalid. Check your Amazon Secret Key.";
                    }

                    else if (!string.IsNullOrEmpty(description))
                    {
                        // This is an exact string match; any other description is shown to the
                        // user unchanged.
                        if (description == "Authorization header is invalid -- one and only one ' ' (space) required")
                        {
                            message = "Access Key does not allow ' ' (space/s).\nPlease remove all spaces.";
                            textBoxAccessKey.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        }
                        else
                        {
                            message = description;
                        }
                    }
                    else
                    {
                        // With no flag or description naming a cause, all three boxes are marked.
                        textBoxAccessKey.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        textBoxSecretKey.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        textBoxBucketName.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;

                        message = "The Amazon credentials entered are invalid.";
                    } 

                    MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), message, "Amazon S3 Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The bucket is checked only after the credentials pass, and it uses the same
                    // two keys.
                    valid = AmazonS3Helper.Instance.CheckValidBucketName(textBoxAccessKey.Text, textBoxSecretKey.Text, textBoxBucketName.Text);
                    if (!valid)
                    {
                        textBoxBucketName.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;

                        string message = "The specified bucket is not valid.";
                        MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), message, "Amazon S3 Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Logs the result whether validation passed or failed; valid holds the outcome of the
            // last stage reached.
            ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - AmazonS3 data is " + (valid ? "" : "not ") + "valid");
            return valid;
        }

        /// <summary>
        /// Refresh and Show return true and do no work for this control.
        /// </summary>
        public bool Refresh()
        {
            return true;
        }

        public bool Show()
        {
            return true;
        }

        /// <summary>
        /// Re-runs the empty check on every text change; the returned value is ignored.
        /// </summary>
        private void textBoxAccessKey_TextChanged(object sender, EventArgs e)
        {
            FormCustomizerBase.ValidteControlTextNotEmpty((sender as TextBox));
        }

        private void textBoxSecretKey_TextChanged(object sender, EventArgs e)
        {
            FormCustomizerBase.ValidteControlTextNotEmpty((sender as TextBox));
        }

        private void textBoxBucketName_TextChanged(object sender, EventArgs e)
        {
            FormCustomizerBase.ValidteControlTextNotEmpty((sender as TextBox));
        }

        /// <summary>
        /// Fixed at false for this control, as is ShowRefreshButton below.
        /// </summary>
        public bool RefreshOnLoad
        {
            get { return false; }
        }

        public bool ShowRefreshButton
        {
            get { return false; }
        }


        #endregion
    }
}
