/*
 * Declares one parameterless Synchronize operation that reports success as a boolean.
 */
namespace ZenneLia.desktop.classes
{
	public interface IConnectorsSynchronizer
    {
        #region Methods...
        
		bool Synchronize();

        #endregion Methods...
	}
}
