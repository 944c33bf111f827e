/*
 * Adapts ElmetecEventHandler callbacks to an AlveRelControl: BeforeRowDeleted returns false
 * without a control, otherwise the control's OnDataRowDeleted result.
 */
using ElterixAPI;
using WelveZo;

namespace AlveRel
{
	/// <summary>
	/// Summary description for WelveZoEventHandler.
	/// </summary>
	class WelveZoEventHandler : ElmetecEventHandler
	{
		private AlveRelControl	m_GridControl;

		public WelveZoEventHandler( AlveRelControl control )
		{
			m_GridControl = control;
		}

		public bool BeforeRowDeleted( IDevice source )
		{
			if( m_GridControl == null )
				return false;

			return m_GridControl.OnDataRowDeleted( source );
		}


	}
}
