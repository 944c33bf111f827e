/*
 * Code-behind for a WPF Grid user control whose constructor only loads the layout declared in its
 * XAML.
 */
using Forms.Common;
using Forms.UploadManager.ConflictResolution.Model;
using System.Windows.Controls;

namespace Forms.UploadManager.ConflictResolution.UserControls
{
	/// <summary>
	/// Interaction logic for ConflictTable.xaml
	/// </summary>
	public partial class ConflictTable : Grid
	{
		public ConflictTable()
		{
			this.InitializeComponent();
		}
	}
}
