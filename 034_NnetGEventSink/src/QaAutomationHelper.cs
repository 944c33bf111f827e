using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    public partial class QaAutomationHelper
    {
        /// <summary>
        /// Custom message the main window handles by running the command found at the posted path.
        /// </summary>
        private const uint WM_MENU_COMMAND_BY_PATH = 11053u;

        public QaAutomationHelper()
        {
        }

        //execute a main menu command by path (examples: "File\Exit", "Reports\&Print Report", "Home\Requests\&Edit Request")
        // @return tells if the command could be posted to the main window
        // @attention the function is async
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ExecuteMenuCommand(string strPath)
        {
            // Allocates 4 bytes for the path object, and the finally block frees them only if
            // construction throws.
            MenuCommandPath* pBuffer = (MenuCommandPath*)@new(4u);
            bool constructed = false;
            MenuCommandPath* pNewPath;
            try
            {
                // If the allocation failed, the pointer stays null and that null is what gets
                // posted.
                pNewPath = pBuffer != null ? MenuCommandPath_Construct(pBuffer, strPath) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(pBuffer, 4u);
                }
            }
            CWnd* pMainWnd = AfxGetMainWnd();
            if (pMainWnd == null)
            {
                // Without a main window nothing is posted, and the path object built above is not
                // freed here.
                return false;
            }
            // Handle read at offset 32 of the CWnd. A return of 1 only means the message was
            // queued; the command runs later.
            return PostMessageW(*(int*)((byte*)pMainWnd + 32), WM_MENU_COMMAND_BY_PATH, pNewPath, 0) == 1;
        }
    }
}
