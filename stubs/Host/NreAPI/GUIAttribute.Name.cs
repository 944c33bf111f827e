// Stands in for the host's side of a GUI attribute's name (NreGUIApiAttribute): the name of the host attribute it names. Compiled into NreAPI.
namespace NreAPI
{
	public partial class GUIAttribute
	{
		/// <summary>The attribute's name as the host shows it; null without a native attribute.</summary>
		public unsafe string Name
		{
			get
			{
				Host.HostAttribute raw = Host.NativeHeap.Get<Host.HostAttribute>(m_pBaseObj);
				return raw == null ? null : raw.Name;
			}
		}
	}
}
