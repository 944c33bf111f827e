using QuaraVo.interfaces;

namespace ZenneLia.desktop.crm.interfaces
{
	/// <summary>
	/// Interface for factory of ICRMDesktopUtils implementations
	/// </summary>
	public interface ICRMDesktopUtilsFactory
	{
		/// <summary>
		/// assemblyPath names the assembly the implementation is loaded from.
		/// </summary>
		ICRMDesktopUtils CreateCRMDesktopUtils(string assemblyPath, RenveRix.common.interfaces.ICRM crm);
	}
}
