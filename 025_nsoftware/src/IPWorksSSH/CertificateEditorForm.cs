/*
 * Edits a Certificate in a designer through a modal dialog: CreateForm seeds a
 * CertificateSelectorForm with the current value, and GetValue reads the selection back after OK.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace nsoftware.IPWorksSSH {
	internal class CertificateUITypeEditor : ModalUITypeEditor {
		protected override Form CreateForm(object value) { return new CertificateSelectorForm((Certificate)value); }
		protected override object GetValue(Form form) { return ((CertificateSelectorForm)form).Cert; }
	}
	internal class CertificateSelectorForm : nsoftware.core.CertificateSelectorBase {
		public CertificateSelectorForm(Certificate certificate) : base() {
			Cert = certificate;
		}
		public Certificate Cert {
			// Builds a new Certificate wrapper on each read and returns null when nothing is
			// selected.
			get { nsoftware.core.CertificateData ba = SelectedCertificate(); return ba != null ? new Certificate(ba) : null; }
			set { SelectedCertificate(value != null ? value.Unwrap() : null); }
		}
	}
}
