using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ObreLia.mail
{
    /// <summary>
    /// Helper methods for Microsoft Simple MAPI
    /// </summary>
    class MailHelper
    {
        // Message flag
        public const int MAPI_LOGON_UI = 0x00000001;
        public const int MAPI_NEW_SESSION = 0x00000002;
        public const int MAPI_FORCE_DOWNLOAD = 0x00001000;

        // Displays a dialog box to let the user edit the message before sending
        public const int MAPI_DIALOG = 0x00000008;

        // Returned by MAPISendmail if the user cancels before sending the message
        public const int MAPI_USER_ABORT = 1;

        // returned by MAPISendMail
        public const int MAPI_E_ATTACHMENT_WRITE_FAILURE = 11;

        // Send to or cc
        public const int MAPI_TO = 1;
        public const int MAPI_CC = 2;

        #region Structures

        /// <summary>
        /// The sequential, ANSI layouts mirror the Simple MAPI structures field for field;
        /// reordering fields breaks the native call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationId;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }
        #endregion Structures

        /// <summary>
        /// Send a message through the default mail client
        /// </summary>
        [DllImport("MAPI32.DLL")]
        public static extern int MAPISendMail(IntPtr session, IntPtr hwnd,
            MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Add recipient to the recipient list
        /// </summary>
        public static void AddRecipient(string email, int sendType, 
            List<MapiRecipDesc> recipientList)
        {
            MapiRecipDesc recipient = new MapiRecipDesc();

            recipient.recipClass = sendType;
            recipient.name = email;
            recipient.address = email;
            recipient.eIDSize = 0;

            recipientList.Add(recipient);
        }

        /// <summary>
        /// Get recipient list as an intptr
        /// </summary>
        public static IntPtr GetRecipients(out int recipCount, List<MapiRecipDesc> 
            m_recipients)
        {
            // The count is set before the early return, so an empty list yields a count of 0 and a
            // null pointer.
            recipCount = m_recipients.Count;

            // No recipient was found, so return null
            if (recipCount == 0)
                return IntPtr.Zero;

            // Get the size needed for one record in unmanaged memory
            int size = Marshal.SizeOf(typeof (MapiRecipDesc));

            // Reserve the required size in unmanage memory
            IntPtr intPtr = Marshal.AllocHGlobal(m_recipients.Count * size);

            // Get the pointer to that area of unmanage memory
            IntPtr pointer = intPtr;

            // Get the strings from each MapiRecipDesc and copy
            foreach (var mapiRecipDesc in m_recipients)
            {
                // Copy the single structure to unmanage memory
                Marshal.StructureToPtr(mapiRecipDesc, pointer, false);

                // advance the pointer by the size of the structure
                pointer = (IntPtr)(pointer.ToInt64() + size);
            }

            return intPtr;
        }

        /// <summary>
        /// Get attached file(s) as an intptr
        /// </summary>
        public static IntPtr GetAttachments(out int fileCount, int maxAttachments, 
            List<string> attachmentsList)
        {
            fileCount = 0;

            // Count is read before the null test, so a null list throws here rather than returning
            // zero.
            int nAttachment = attachmentsList.Count;
            
            if (attachmentsList == null || nAttachment <= 0)
                return IntPtr.Zero;

            //allocate memory for the array of MapiFileDesc structures
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            // The block is sized for every attachment even though at most maxAttachments records
            // are written into it.
            IntPtr intPtr = Marshal.AllocHGlobal(nAttachment * size);

            // Get the pointer to that area of unmanage memory
            IntPtr pointer = intPtr;

            for (var index = 0; index < attachmentsList.Count; index++)
            {
                var file = attachmentsList[index];
                // Allocated fileinfo struct
                MapiFileDesc fileInfo = new MapiFileDesc();
                fileInfo.path = file;
                fileInfo.name = Path.GetFileName(file);

                // Fill fileinfo to each attachment
                Marshal.StructureToPtr(fileInfo, pointer, false);

                // Advance the pointer by the size of the structure
                pointer = (IntPtr)(pointer.ToInt64() + size);

                // Send max up to maxAttachment files, skip rest
                if (++fileCount >= maxAttachments)
                    break;
            }

            return intPtr;
        }

        /// <summary>
        /// Cleanup Handler
        /// </summary>
        public static void Cleanup(ref MapiMessage message)
        {
            if (message == null)
                return;

            // Each record's marshalled strings are freed with DestroyStructure before the block
            // itself, using the same stride that was used to write them.
            int size = Marshal.SizeOf(typeof(MapiRecipDesc));

            if (message.recips!= IntPtr.Zero)
            {
                IntPtr pointer = message.recips;
                for (int index = 0; index < message.recipCount; index++)
                {
                    Marshal.DestroyStructure(pointer, typeof(MapiRecipDesc));
                    pointer = (IntPtr)(pointer.ToInt64() + size);
                }

                Marshal.FreeHGlobal(message.recips);
            }

            size = Marshal.SizeOf(typeof(MapiFileDesc));

            if (message.files != IntPtr.Zero)
            {
                IntPtr pointer = message.files;
                for (int index = 0; index < message.fileCount; index++)
                {
                    Marshal.DestroyStructure(pointer, typeof(MapiFileDesc));
                    pointer = (IntPtr)(pointer.ToInt64() + size);
                }

                Marshal.FreeHGlobal(message.files);
            }
        }
    }
}
