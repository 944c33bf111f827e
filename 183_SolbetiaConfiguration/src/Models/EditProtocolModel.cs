/*
 * Gathers protocol names for a protocol editor. Load reads every protocol name from the library
 * database into AllProtocol, and reads the user's palette list from the 32-bit view of the
 * current-user registry into PaletteProtocol. When the registry key is missing, the built-in
 * default palette is shown and written back; SetPaletteProtocol saves the current palette as a
 * multi-string value. EditProtocol passes one protocol name to a native editor routine in Ui.dll.
 * Exceptions in these steps are logged rather than thrown.
 */
using Solbetia.DX.DAL.Utils;
using JalreTix;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Solbetia.Configuration.Models
{
    public class EditProtocolModel
    {
        /// <summary>
        /// CharSet.Unicode marshals the protocol name as a UTF-16 string.
        /// </summary>
        [DllImport("Ui.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern int OnEditProtocolsClick(string selectedItem);

        public ObservableCollection<string> PaletteProtocol { get; set; }

        public ObservableCollection<string> AllProtocol { get; set; }

        public ObservableCollection<string> SelectedProtocolsFromSource { get; set; }

        public ObservableCollection<string> SelectedProtocolsFromTarget { get; set; }

        public string PaletteProtocolLabel { get; set; }

        public string AllProtocolLabel { get; set; }


        public EditProtocolModel()
        {
        }

        public void Load()
        {
            try
            {
                string strConnectionString = null;
                strConnectionString = DxAPI.Application.GetConnectionString();
                LibraryDbAccess libDal = LibraryDbAccess.GetLibrary(strConnectionString);

                AllProtocol = new ObservableCollection<string>();
                var dt = libDal.GetAllProtocol();
                if (dt != null)
                {
                    // Each row contributes its PROTOCOL_NAME column; a DBNull in that column is
                    // added as null.
                    dt.AsEnumerable().ToList().ForEach(row =>
                    {
                        var value = row.Field<string>("PROTOCOL_NAME");
                        AllProtocol.Add(value);
                    });
                }
                else
                {
                    // A null table leaves AllProtocol empty, but Load still goes on to read the
                    // palette.
                    ElterixLogger.Instance.DefaultLogger.WriteError("Get All Protocol failed , the data table is null");
                }
                // Must exist before GetPaletteProtocol runs, because that method adds to it and,
                // on the default path, clears and refills it.
                PaletteProtocol = new ObservableCollection<string>();
                GetPaletteProtocol();
                // Set only when every step above succeeds; an exception earlier leaves both labels
                // unset.
                AllProtocolLabel = "All Protocols";
                PaletteProtocolLabel = "Palette Protocols";
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        private static readonly string REG_PROTOCOL_KEY = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Protocols";
        private static readonly string REG_PROTOCOL_PALETTE_LIST = @"ProtocolsPalette";

        // Cannot simply use const as these are array classes
        private static readonly string[] DEFAULT_PALETTTE_LIST = { "Ethernet", "FastEth", "TokRing", "FDDI", "ATM LAN", "LeasedLine",
	"Frame Relay", "ISDN BRI", "ISDN PRI", "T1", "E1", "ATM WAN", "X.25", "IP" };

        public void EditProtocol(string protocolName)
        {
            try
            {
                OnEditProtocolsClick(protocolName);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
            }
        }

        /// <summary>
        /// There are three outcomes. With no protocol key, the defaults are shown and saved to the
        /// registry. If the key exists but the value is missing, is not a string array or is empty,
        /// the defaults are shown without saving. Otherwise the stored names are used in their
        /// stored order.
        /// </summary>
        private void GetPaletteProtocol()
        {
            using (RegistryKey hkmRegHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
            {
                if (hkmRegHive == null)
                {
                    SetDefaultProtocolPalette();
                    return;
                }

                RegistryKey hkrSubKey = hkmRegHive.OpenSubKey(REG_PROTOCOL_KEY, false);
                if (hkrSubKey == null)
                {
                    SetDefaultProtocolPalette();
                    return;
                }

                var ppszList = hkrSubKey.GetValue(REG_PROTOCOL_PALETTE_LIST) as string[];
                ppszList = ppszList != null && ppszList.Count() != 0 ? ppszList : DEFAULT_PALETTTE_LIST;

                foreach (string prot in ppszList)
                {
                    PaletteProtocol.Add(prot);
                }
            }
        }

        /// <summary>
        /// Clears first so the defaults replace, rather than add to, any entries already present.
        /// </summary>
        private void SetDefaultProtocolPalette()
        {
            PaletteProtocol.Clear();
            foreach (string prot in DEFAULT_PALETTTE_LIST)
            {
                PaletteProtocol.Add(prot);
            }
            SetPaletteProtocol();
        }

        /// <summary>
        /// Opens the key for writing, creating it when absent, and stores the whole palette in
        /// order as REG_MULTI_SZ. Returns false only after an exception has been logged.
        /// </summary>
        public bool SetPaletteProtocol()
        {
            try
            {
                using (RegistryKey hkmRegHive = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    if (hkmRegHive != null)
                    {
                        RegistryKey hkrSubKey = hkmRegHive.OpenSubKey(REG_PROTOCOL_KEY, true);
                        if (hkrSubKey == null)
                        {
                            hkrSubKey = hkmRegHive.CreateSubKey(REG_PROTOCOL_KEY);
                        }
                        hkrSubKey.SetValue(REG_PROTOCOL_PALETTE_LIST, PaletteProtocol.ToArray(), RegistryValueKind.MultiString);
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
                return false;
            }
            return true;
        }

    }
}
