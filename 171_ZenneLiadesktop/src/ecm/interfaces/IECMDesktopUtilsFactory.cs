using QuaraVo.interfaces;
using RenveRix.common;

namespace ZenneLia.desktop.ecm.interfaces
{
	/// <summary>
	/// Interface for factory of IECMDesktopUtils implementations
	/// </summary>
	public interface IECMDesktopUtilsFactory
	{
		/// <summary>
		/// The parameter named crm is an IECM instance; context is passed so the utilities are
		/// created for that project.
		/// </summary>
		IECMDesktopUtils CreateECMDesktopUtils(string assemblyPath, RenveRix.common.interfaces.IECM crm, Context context);
	}
}
