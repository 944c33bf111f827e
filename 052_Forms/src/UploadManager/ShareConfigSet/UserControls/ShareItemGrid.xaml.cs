using Forms.Common;
using Forms.UploadManager.ShareConfigSet.Model;
using System.Windows.Controls;

namespace Forms.UploadManager.ShareConfigSet.UserControls
{
	/// <summary>
	/// Interaction logic for ShareItemGrid.xaml
	/// </summary>
	public partial class ShareItemGrid : Grid
	{
		/// <summary>
		/// Grid that holds the contact list of share rows. Its content comes from the markup.
		/// </summary>
		public ShareItemGrid()
		{
			this.InitializeComponent();
		}
	}
}
