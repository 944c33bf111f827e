using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SoldaLin
{
    /// <summary>
    /// Hands the property grid a UI service so that its invalid-value dialog is routed through
    /// GridUIService instead of the default dialog.
    /// </summary>
    class GridServiceProvider : System.IServiceProvider
    {
        GridUIService service;

        internal GridServiceProvider(PropertyGrid grid)
        {
            service = new GridUIService(grid);
        }

        /// <summary>
        /// Only IUIService is served; every other service type gets null, so the grid falls back to
        /// its own behaviour for those.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(System.Windows.Forms.Design.IUIService))
            {
                return service;
            }

            return null;
        }
    }

    /// <summary>
    /// Only ShowDialog is implemented; every other member throws NotImplementedException, so any
    /// caller that needs them from this service fails.
    /// </summary>
    class GridUIService : System.Windows.Forms.Design.IUIService
    {
        PropertyGrid propertyGrid;

        internal GridUIService(PropertyGrid grid)
        {
            this.propertyGrid = grid;
        }

        #region IUIService Members
        //
        // Summary:
        //     Gets or sets a dictionary of styles defined by this service.
        //
        // Returns:
        //     An System.Collections.IDictionary containing styles defined by this service,
        //     where the key of the dictionary is the name of the style.
        public IDictionary Styles { get { throw new NotImplementedException("The method or operation is not implemented."); } }

        //
        // Summary:
        //     Determines whether a component that has a designer defined by this service
        //     should show its editor UI in the container of this service.
        //
        // Parameters:
        //   component:
        //     The component that has a designer that wants to show its editor in the container
        //     of this service.
        //
        // Returns:
        //     true if a component that has a designer defined by this service should show
        //     its editor UI in the container of this service; returns false if the editor
        //     UI should be shown in its own window.
        public bool CanShowComponentEditor(object component) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Gets the window handle of the dialog box owner.
        //
        // Returns:
        //     An System.Windows.Forms.IWin32Window that identifies the window handle of
        //     the dialog box owner.
        public System.Windows.Forms.IWin32Window GetDialogOwnerWindow() { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Informs the user interface (UI) that it needs to refresh the UI in a recurring
        //     operation.
        public void SetUIDirty() { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Shows the editor for the given object.
        //
        // Parameters:
        //   component:
        //     The component to edit.
        //
        //   parent:
        //     An System.Windows.Forms.IWin32Window that represents the parent window for
        //     the component to be edited.
        //
        // Returns:
        //     true if a component editor was shown; returns false if a component editor
        //     was not shown.
        public bool ShowComponentEditor(object component, System.Windows.Forms.IWin32Window parent) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays the given form as a dialog box.
        //
        // Parameters:
        //   form:
        //     An System.Windows.Forms.Form to show as a dialog box.
        //
        // Returns:
        //     One of the System.Windows.Forms.DialogResult values, indicating the return
        //     value of ShowDialog(System.Windows.Forms.Form).
        public DialogResult ShowDialog(System.Windows.Forms.Form form)
        {
            // Read but not used below; it throws if the grid has no selected item when the dialog
            // is raised.
            PropertyDescriptor propertyDescriptor = propertyGrid.SelectedGridItem.PropertyDescriptor;
            // Reads the private "details" field of the dialog form by reflection, so this depends
            // on the form's internal layout. If the field is absent, GetField returns null and
            // GetValue throws; if it is not a TextBox, reporter is null and reading Text throws.
            System.Reflection.FieldInfo field = form.GetType().GetField("details",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            System.Windows.Forms.TextBox reporter =
            field.GetValue(form) as System.Windows.Forms.TextBox;
            string detailsText = reporter.Text;
            string newDetailsText;
            // Rewords type names in the error text, for example "Invalid value for Double" becomes
            // "Invalid number". Only one rewrite ever applies: text containing the Double phrase
            // keeps any "Int32" unchanged.
            if (detailsText.Contains("value for Double"))
            {
                newDetailsText = detailsText.Replace("value for Double", "number");
            }
            else
            {
                newDetailsText = detailsText.Replace("Int32", "Integer");
            }

            // The grid's own form is never shown; its details text appears in a plain warning box
            // that keeps the form's caption.
            System.Windows.Forms.MessageBox.Show(propertyGrid, newDetailsText, form.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Cancel is returned whatever button the user pressed on the warning.
            return DialogResult.Cancel;
        }

        //
        // Summary:
        //     Displays the given error dialog box, using the specified exception and message.
        //
        // Parameters:
        //   ex:
        //     An System.Exception that is the root cause of the error.
        //
        //   message:
        //     The text to display inside the dialog box.
        public void ShowError(Exception ex, string message) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays the given error dialog box, using the specified exception.
        //
        // Parameters:
        //   ex:
        //     An System.Exception that is the root cause of the error.
        public void ShowError(Exception ex) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays the given error dialog box, using the specified error message.
        //
        // Parameters:
        //   message:
        //     The text to display inside the dialog box.
        public void ShowError(string message) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays a Windows Forms message box, using the specified text, caption, and
        //     buttons.
        //
        // Parameters:
        //   message:
        //     The text to display inside the message box.
        //
        //   caption:
        //     The text to display inside the caption of the message box.
        //
        //   buttons:
        //     A System.Windows.Forms.MessageBoxButtons object that specifies the buttons
        //     to place inside the message box.
        //
        // Returns:
        //     One of the System.Windows.Forms.DialogResult values.
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays a Windows Forms message box, using the specified text and caption.
        //
        // Parameters:
        //   message:
        //     The text to display inside the message box.
        //
        //   caption:
        //     The text to display inside the caption of the message box.
        public void ShowMessage(string message, string caption) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays a Windows Forms message box, using the specified text.
        //
        // Parameters:
        //   message:
        //     The text to display inside the message box.
        public void ShowMessage(string message) { throw new NotImplementedException("The method or operation is not implemented."); }

        //
        // Summary:
        //     Displays the specified tool window.
        //
        // Parameters:
        //   toolWindow:
        //     A System.Guid identifying the tool window to show.
        //
        // Returns:
        //     true if the tool window was successfully shown; otherwise, false if the tool
        //     window could not be displayed or does not exist.
        public bool ShowToolWindow(Guid toolWindow) { throw new NotImplementedException("The method or operation is not implemented."); }
        #endregion
    }
}
