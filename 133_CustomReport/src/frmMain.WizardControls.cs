/*
 * Exposes the wizard's controls through properties over backing fields. Setters for the
 * new-template name box, the two report-mode radio buttons and the navigation button array move
 * their event handler: it is removed from the control being replaced and then added to the new
 * one, so reassigning a property leaves no handler on a control the form no longer holds and does
 * not attach it twice. The other setters only store the value. Every setter is marked
 * Synchronized, so on one form instance they run one at a time.
 */
using Microsoft.Win32;
using DaldeTix;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CustomReport {
    public partial class frmMain : System.Windows.Forms.Form {

        #region Windows Form Designer generated code 

        public virtual System.Windows.Forms.TextBox txtNewTemplateName {
            get {
                return _txtNewTemplateName;
            }
            // Synchronized on an instance accessor locks the form instance itself for the whole
            // setter, so the detach, store and attach steps of one assignment are not interleaved
            // with another setter on this form.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // A new delegate is built on each call, but removal still finds the one added
                // earlier because delegates with the same target and method compare equal.
                EventHandler eventHandler = txtNewTemplateName_TextChanged;
                // On the first assignment the field is still null, so there is nothing to detach;
                // assigning null detaches the old box and attaches nothing.
                if (_txtNewTemplateName != null) {
                    _txtNewTemplateName.TextChanged -= eventHandler;
                }

                _txtNewTemplateName = value;
                if (_txtNewTemplateName != null) {
                    _txtNewTemplateName.TextChanged += eventHandler;
                }
            }
        }

        /// <summary>
        /// Plain labels and frames raise no handled events here, so their setters only replace the
        /// field.
        /// </summary>
        public virtual System.Windows.Forms.Label lblCopyTemplate {
            get {
                return _lblCopyTemplate;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblCopyTemplate = value;
            }
        }

        public virtual System.Windows.Forms.Label lblNewTemplateName {
            get {
                return _lblNewTemplateName;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblNewTemplateName = value;
            }
        }

        public virtual System.Windows.Forms.GroupBox Frame1 {
            get {
                return _Frame1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _Frame1 = value;
            }
        }

        public virtual System.Windows.Forms.RadioButton optEditReport {
            get {
                return _optEditReport;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same remove-then-add order as the name box, applied to CheckedChanged; each
                // radio button has its own property, so replacing one leaves the other's handler
                // alone.
                EventHandler eventHandler = optEditReport_CheckedChanged;
                if (_optEditReport != null) {
                    _optEditReport.CheckedChanged -= eventHandler;
                }

                _optEditReport = value;
                if (_optEditReport != null) {
                    _optEditReport.CheckedChanged += eventHandler;
                }
            }
        }

        public virtual System.Windows.Forms.RadioButton optNewReport {
            get {
                return _optNewReport;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                EventHandler eventHandler = optNewReport_CheckedChanged;
                if (_optNewReport != null) {
                    _optNewReport.CheckedChanged -= eventHandler;
                }

                _optNewReport = value;
                if (_optNewReport != null) {
                    _optNewReport.CheckedChanged += eventHandler;
                }
            }
        }

        public virtual System.Windows.Forms.Label lblNewOrEdit {
            get {
                return _lblNewOrEdit;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lblNewOrEdit = value;
            }
        }

        /// <summary>
        /// Only store the field; these two properties wire no events.
        /// </summary>
        public virtual System.Windows.Forms.Panel _PicWiz_0 {
            get {
                return __PicWiz_0;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                __PicWiz_0 = value;
            }
        }

        public virtual Microsoft.VisualBasic.Compatibility.VB6.PanelArray PicWiz {
            get {
                return _PicWiz;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _PicWiz = value;
            }
        }

        public virtual Microsoft.VisualBasic.Compatibility.VB6.ButtonArray cmdNav {
            get {
                return _cmdNav;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // The Click handler is attached to the button array object itself, following the
                // same remove-then-add order as the single controls.
                EventHandler eventHandler = cmdNav_Click;
                if (_cmdNav != null) {
                    _cmdNav.Click -= eventHandler;
                }

                _cmdNav = value;
                if (_cmdNav != null) {
                    _cmdNav.Click += eventHandler;
                }
            }
        }

        /// <summary>
        /// Only stored; this label array wires no events.
        /// </summary>
        public virtual Microsoft.VisualBasic.Compatibility.VB6.LabelArray lnNav {
            get {
                return _lnNav;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                _lnNav = value;
            }
        }
        #endregion
    }
}
