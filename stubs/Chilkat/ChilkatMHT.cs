// Stands in for the Chilkat MHT ActiveX component (type library CHILKATMHTLib): the ChilkatMHT class privaZa
// (090) makes to turn an HTML report into an .mht file, and the other interfaces of the type library that
// Interop.CHILKATMHTLib (189) names in its signatures. UnlockComponent always refuses, and the component does
// no work while it is locked, as the vendor's does: the licence check stays in force. This stand-in is not
// the vendor's component and holds no licence logic of its own. Results are COM-style: 1 success, 0 failure.
namespace CHILKATMHTLib
{
    public class ChilkatMHT
    {
        public int EmbedImages { get; set; }
        public int UseCids { get; set; }
        public string LastErrorText { get; private set; } = "";

        public int UnlockComponent(string unlockCode)
        {
            LastErrorText = "UnlockComponent: the component licence is not available here; the unlock code is refused.";
            return 0;
        }

        /// <summary>Would save the page at url with its images as MHT to filename; the component is never unlocked here.</summary>
        public int GetAndSaveMHT(string url, string filename)
        {
            LastErrorText = "GetAndSaveMHT: the component is not unlocked.";
            return 0;
        }
    }

    // Interfaces of the type library used only as argument and result types in IWebEmail2.
    public interface IChilkatCert { }
    public interface IChilkatCSP { }
    public interface IChilkatMime { }
    public interface ICkStringArray { }
}
