/*
 * Hooks for publish prompts, folder naming and folder-creation errors; every member takes a ref
 * argument the implementation may overwrite.
 */
using System.Windows.Forms;

namespace RenveRix.common.interfaces
{
    public interface IECMGarnovexApi
    {
        string CreatePublishQuestionMessage(string projectName, string defaultPublishDestination, ref bool useDefaultAdaptorBehavior);
        void ChangePublishFolderName(ref string folder);
        void ShowFolderCreationErrorMessage(string folderPath, IWin32Window parent, ref bool useDefaultAdaptorBehavior);
    }
}
