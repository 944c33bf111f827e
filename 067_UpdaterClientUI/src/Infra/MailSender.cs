/*
 * Opens a Simple MAPI compose dialog for a message with the collected recipients and attachment
 * paths. Callers add addresses and files first, then call SendMailPopup, which marshals both lists
 * into unmanaged arrays, points the message at them and calls MAPISendMail. The lists are never
 * cleared, so a second call sends the same entries again. Each unmanaged block is recorded as it
 * is allocated and released after the call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UpdaterClientUI.Infra
{
    /// <summary>
    /// Opens a new message in the user's mail program (Simple MAPI, with its dialog) addressed to
    /// the recipients and carrying the attachments, for the user to edit and send.
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// MAPI_LOGON_UI lets MAPI prompt for a profile or logon if needed; MAPI_DIALOG shows the
        /// message to the user instead of sending it directly.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int MAPI_TO = 1;
        private const int SUCCESS_SUCCESS = 0;
        /// <summary>
        /// Returned when the user cancels the dialog; SendMailPopup counts it as success.
        /// </summary>
        private const int MAPI_USER_ABORT = 1;

        private readonly List<string> _recipients = new List<string>();
        private readonly List<string> _attachments = new List<string>();

        /// <summary>
        /// Field order and types follow the native Simple MAPI MapiMessage; sequential layout and
        /// ANSI strings are needed because MAPISendMail is the ANSI entry point. Being a class, it
        /// is passed to the call as a pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            /// <summary>
            /// In Simple MAPI, -1 means the attachment is not placed at a character position in the
            /// body text.
            /// </summary>
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        [DllImport("MAPI32.DLL")]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        public void AddRecipientTo(string address)
        {
            _recipients.Add(address);
        }

        public void AddAttachment(string file)
        {
            _attachments.Add(file);
        }

        /// <summary>
        /// False when the mail program could not be opened; a message the user cancels counts as
        /// opened.
        /// </summary>
        public bool SendMailPopup(string subject, string body)
        {
            var message = new MapiMessage { subject = subject, noteText = body };
            var allocated = new List<IntPtr>();
            try
            {
                // The "SMTP:" prefix gives MAPI an explicit address type, so the string is taken
                // as an address rather than a name to look up. Items are cast to object to fit
                // MarshalArray.
                message.recips = MarshalArray(_recipients.ConvertAll(r => (object)new MapiRecipDesc { recipClass = MAPI_TO, name = r, address = "SMTP:" + r }), allocated);
                // The count must equal the number of elements in the block; with no recipients the
                // pointer is IntPtr.Zero and the count is 0.
                message.recipCount = _recipients.Count;
                message.files = MarshalArray(_attachments.ConvertAll(f => (object)new MapiFileDesc { path = f, name = System.IO.Path.GetFileName(f) }), allocated);
                message.fileCount = _attachments.Count;
                // No session and no owner window: MAPI opens its own session, and the dialog has
                // no parent.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
                // Any other result, such as a failed logon or a missing mail client, gives false.
                return result == SUCCESS_SUCCESS || result == MAPI_USER_ABORT;
            }
            finally
            {
                // Runs even when the call throws, so every block from MarshalArray is released.
                allocated.ForEach(Marshal.FreeHGlobal);
            }
        }

        /// <summary>
        /// Lays out same-typed items back to back in one allocation. The element size comes from
        /// the first item, so every item must be of that type. For example, three recipients of
        /// size S take 3*S bytes, with item 1 at block+S. An empty list allocates nothing and gives
        /// IntPtr.Zero.
        /// </summary>
        private static IntPtr MarshalArray(List<object> items, List<IntPtr> allocated)
        {
            if (items.Count == 0)
            {
                return IntPtr.Zero;
            }
            int size = Marshal.SizeOf(items[0].GetType());
            IntPtr block = Marshal.AllocHGlobal(size * items.Count);
            allocated.Add(block);
            for (int i = 0; i < items.Count; i++)
            {
                // fDeleteOld is false because the block is newly allocated and holds no earlier
                // structures.
                Marshal.StructureToPtr(items[i], new IntPtr(block.ToInt64() + i * size), false);
            }
            return block;
        }
    }
}
