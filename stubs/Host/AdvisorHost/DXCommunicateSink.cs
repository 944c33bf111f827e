// Stand-in for the native host's advisor interop assembly (GARNOVEXAdvisorHostNet): the communicate
// sink the host hands an advisor window (which device it was opened on, the host's close requests,
// the advisor's own close with or without saving).
using System;

namespace GARNOVEXAdvisorHostNet
{
    /// <summary>What the host asks when its close button is pressed; the advisor answers in the flags.</summary>
    public class ExternalCloseArgs : EventArgs
    {
        public bool SaveData { get; set; }
        public bool CancelClose { get; set; }
    }

    public delegate void ExternalCloseEventHandler(object sender, ExternalCloseArgs args);

    public class DXCommunicateSink
    {
        public DXCommunicateSink(int nreIndex) { NreIndex = nreIndex; }

        /// <summary>Index of the device the advisor was opened on.</summary>
        public int NreIndex { get; private set; }

        public event ExternalCloseEventHandler OnExternalCloseEvent;

        /// <summary>Set once the advisor is closed: null while open, else whether it saved.</summary>
        public bool? ClosedWithSave { get; private set; }

        /// <summary>The host's close button: asks the advisor and closes it unless it cancels.</summary>
        public ExternalCloseArgs RequestClose()
        {
            ExternalCloseArgs args = new ExternalCloseArgs();
            if (OnExternalCloseEvent != null) OnExternalCloseEvent(this, args);
            if (!args.CancelClose) ClosedWithSave = args.SaveData;
            return args;
        }

        /// <summary>The advisor closes itself, saving its configuration or not.</summary>
        public void Close(bool save)
        {
            ClosedWithSave = save;
        }
    }
}
