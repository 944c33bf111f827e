/*
 * MailUtils gathers recipient addresses and attachment paths in two lists, then SendMailPopup
 * copies them into unmanaged arrays of Simple MAPI descriptor structs and passes them, within a
 * MapiMessage, to MAPISendMail. Call AddRecipientTo and AddAttachment before SendMailPopup. The
 * lists are never cleared, so a second SendMailPopup call sends the same recipients and
 * attachments again. All unmanaged arrays are freed once the call returns or throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZenraFen
{
    /// <summary>
    /// Opens a new message in the user's mail program (Simple MAPI, with its dialog) addressed to
    /// the recipients and carrying the attachments, for the user to edit and send.
    /// </summary>
    public class MailUtils
    {
        /// <summary>
        /// Combined with MAPI_DIALOG in SendMailPopup so that the mail program can ask the user to
        /// log on and then shows its compose dialog.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        /// <summary>
        /// The recipClass value that marks a primary (To) recipient.
        /// </summary>
        private const int MAPI_TO = 1;

        private readonly List<string> _recipients = new List<string>();
        private readonly List<string> _attachments = new List<string>();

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
            /// In Simple MAPI, -1 means the attachment is not placed at any position in the body
            /// text.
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
        /// The MAPI result: 0 when the mail program opened the message (1 when the user cancelled
        /// it). Throws when there is no mail program (no MAPI32.DLL).
        /// </summary>
        public int SendMailPopup(string subject, string body)
        {
            var message = new MapiMessage { subject = subject, noteText = body };
            var blocks = new List<IntPtr>();
            try
            {
                // Each address is sent with the "SMTP:" address type as a prefix. Its plain form
                // is also sent as the display name.
                message.recips = Block(_recipients, a => new MapiRecipDesc { recipClass = MAPI_TO, name = a, address = "SMTP:" + a }, blocks);
                message.recipCount = _recipients.Count;
                message.files = Block(_attachments, f => new MapiFileDesc { path = f, name = System.IO.Path.GetFileName(f) }, blocks);
                message.fileCount = _attachments.Count;
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
            }
            finally
            {
                // This runs even when MAPISendMail throws, for example because MAPI32.DLL is
                // missing, so the arrays are still released.
                blocks.ForEach(Marshal.FreeHGlobal);
            }
        }

        /// <summary>
        /// Builds one contiguous unmanaged array of TDesc, with item i at block + i * size, so with
        /// size s the third item starts at 2s. An empty list allocates nothing and returns
        /// IntPtr.Zero, which goes with a count of 0.
        /// </summary>
        private static IntPtr Block<TItem, TDesc>(List<TItem> items, Func<TItem, TDesc> describe, List<IntPtr> blocks)
        {
            if (items.Count == 0) return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(TDesc));
            IntPtr block = Marshal.AllocHGlobal(size * items.Count);
            // The block is recorded before it is filled, so the caller's finally still frees it if
            // StructureToPtr throws.
            blocks.Add(block);
            for (int i = 0; i < items.Count; i++)
                Marshal.StructureToPtr(describe(items[i]), block + i * size, false);
            return block;
        }
    }
}
