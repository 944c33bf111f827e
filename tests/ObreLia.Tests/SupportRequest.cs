using System;
using System.IO;
using System.Linq;
using ObreLia;

namespace ObreLia.Tests
{
    /// <summary>
    /// What the host's technical-support dialog (080's TechSupportForm, not in the build yet) does on
    /// Submit: settings from the dialog, the manager's events shown, then Run. Made by the host
    /// program's `object` command, so the settings file is read beside the host.
    /// </summary>
    public class SupportRequest
    {
        private readonly TSupportMng manager = new TSupportMng();

        public SupportRequest()
        {
            manager.StatusChangedEvent += (s, text, status) => Console.WriteLine("status: " + text);
            manager.ErrorEvent += (s, text, options) => { Console.WriteLine("error: " + text); return true; };
        }

        public bool SendBothByFtp() => Send(GuiSettings.fileSelectedOptions.SEND_BOTH);

        public bool SendNothingByFtp() => Send(GuiSettings.fileSelectedOptions.NONE);

        private bool Send(GuiSettings.fileSelectedOptions files)
        {
            bool sent = manager.Run(new GuiSettings("Link down", "Core 1 loses its uplink.", files, GuiSettings.SendfileOptions.OPTION_2));
            string temp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TechSupport");
            if (Directory.Exists(temp))
                Console.WriteLine("staged: " + string.Join(", ", Directory.GetFiles(temp).Select(Path.GetFileName).OrderBy(n => n)));
            return sent;
        }
    }
}
