using System.Windows;


namespace Forms.UploadManager.ShareConfigSet
{
	/// <summary>
	/// Interaction logic for ShareConfigSet.xaml
	/// </summary>
	public partial class ShareConfigSet : Window
	{
		/// <summary>
		/// Window for the share dialog. It only loads its markup and has no logic of its own.
		/// </summary>
		public ShareConfigSet()
		{
			this.InitializeComponent();
		}
	}
}
