/*
 * Internal record of one device's ids, path string, quantity and validation-support flag.
 */
namespace Solbetia.WpfControls.Utils
{
    internal struct ValidteDevInfo
    {
        internal long InstanceId;
        internal long ProfuctId;
        internal string Path;       // IPath string
        internal int Qty;
        internal bool SupportValidation;
    }
}
