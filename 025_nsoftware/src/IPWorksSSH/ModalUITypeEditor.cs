/*
 * Base for property editors that open a modal form. GetEditStyle asks for a modal editor only when
 * a context with an instance exists. EditValue builds the form through CreateForm, shows it
 * through the editor service, and calls GetValue only when the dialog returns OK.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
	internal abstract class ModalUITypeEditor : UITypeEditor {
		protected abstract Form CreateForm(object value);
		protected abstract object GetValue(Form form);
		[SecurityPermission(SecurityAction.LinkDemand)]
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			if (context != null && context.Instance != null) {
				return UITypeEditorEditStyle.Modal;
			} 
			
			return base.GetEditStyle(context);
		}
		[SecurityPermission(SecurityAction.LinkDemand)]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {

			// The incoming value is returned unchanged in three cases: a context, instance or
			// provider is missing, no editor service is found, or CreateForm returns null.
			if (context != null && context.Instance != null && provider != null) {
				//gets the editor service
				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				//creates the form
				Form form = CreateForm(value);

				if (editorService != null && form != null) {
					//shows the form
					if (editorService.ShowDialog(form) == DialogResult.OK) {
						//sets the new value
						value = GetValue(form);
					}
				}
			} 
			
			//returns the new value
			return value;
		}
	}
}
