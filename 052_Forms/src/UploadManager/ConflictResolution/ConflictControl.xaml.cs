using System.Windows;


namespace Forms.UploadManager.ConflictResolution
{
	/// <summary>
	/// Interaction logic for ConflictControl.xaml
	/// </summary>
	public partial class ConflictControl : Window
	{
		/// <summary>
		/// Window for the conflict dialog. It only loads its markup.
		/// </summary>
		public ConflictControl()
		{
			this.InitializeComponent();
		}
	}
}
