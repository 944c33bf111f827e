/*
 * Saves the current user's registry settings and mapped files into the AppStream home folder, and
 * loads them back. Both directions handle the registry first and the files second.
 */
using ZenraFen;
using System.Windows.Forms;

namespace Solbetia.AppStream
{
    public class AppStreamBridge
    {
        public static void SaveDxData()
        {
            if (!System.IO.Directory.Exists(DXUtils.AppStreamHomePath))
                System.IO.Directory.CreateDirectory(DXUtils.AppStreamHomePath);

            AppStreamUtils instance = AppStreamUtils.Instance;
            if (instance == null)
                return;

            instance.ExportRegistry();
            instance.ExportFilesData();
        }

        public static void LoadDxData(out bool bRet)
        {
            LoggerWrapper.WriteDebug(Resource.IDS_IMPORT_REGISTRY_DATA);
            // bRet is set to true before any import runs, and the imports never change it.
            bRet = true;

            var instance = AppStreamUtils.Instance;

            if (instance == null)
                return;

            instance.ImportRegistry();
            instance.ImportFilesData();
        }
    }
}
