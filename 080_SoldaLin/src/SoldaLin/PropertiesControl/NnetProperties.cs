using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace SoldaLin.PropertiesControl
{
	/// <summary>
	/// The properties of what is picked, in the object browser (WPF): the properties pane
	/// (ElmetecProperties) hosted in the WPF panel.
	/// </summary>
	public class NnetProperties : UserControl
	{
		public NnetProperties()
		{
			Properties = new ElmetecProperties();
			Content = new WindowsFormsHost { Child = Properties };
		}

		public ElmetecProperties Properties { get; private set; }
	}
}
