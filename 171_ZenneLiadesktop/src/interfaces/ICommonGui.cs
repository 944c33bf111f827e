using System.Windows.Forms;

namespace ZenneLia.desktop.interfaces
{
	/// <summary>
	/// 
	/// crm/ecm  Gui interface
	/// 
	/// </summary>
	public interface ICommonGui
    {
		#region Properties...
	
		/// <summary>
		/// Write-only, so callers can set the cursor, for example to a wait cursor during long
		/// calls, but can never read back the previous one to restore it.
		/// </summary>
		System.Windows.Forms.Cursor Cursor
		{
			set;	
		}
	
		#endregion Properties...
		
        #region Methods...

        /// <summary>
        /// shows a message box
        /// </summary>
		void ShowMessage(IWin32Window owner, string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon);

	    /// <summary>
	    /// Defaults give a three-button Yes/No/Cancel prompt labelled "Yes", "No" and "Cancel";
	    /// callers pass their own texts to relabel the buttons without changing the DialogResult
	    /// values returned.
	    /// </summary>
	    System.Windows.Forms.DialogResult ShowCustomQuestionMessageBoxWithoutCloseButton(Form owner, string message, string caption,
		    QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton.Mode mode=QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton.Mode.Yes_No_Cancel,string yesText= "Yes", string noText= "No", string cancelText= "Cancel");
	    
		/// <summary>
		/// Shows a message box
		/// </summary>
		System.Windows.Forms.DialogResult ShowMessage(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon);

		/// <summary>
		/// Opens url in browser
		/// </summary>
		void OpenUrlInBrowser(string url);

		#endregion Methods...
	}
}
