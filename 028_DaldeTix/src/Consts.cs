/*
 * Holds the help mode choice and the fixed file names and paths that the help lookup combines with
 * the folder of the running assembly.
 */
namespace DaldeTix
{
    public class Consts
    {
        public enum HelpMode
        {
            Local, // run local help file
            WebOnline // run Online help file
        }
        /// <summary>
        /// Starts with a separator because it is appended directly to the assembly folder, so a
        /// folder of "C:\App" gives "C:\App\Help\ConfigFile.xml".
        /// </summary>
        public const string CONFIGFILELOCATION = "\\Help";
        public const string FILENAME = "ConfigFile.xml";
        public const string MAIN_HELPFILE_LOCATION = @"Help\User Help\Solbetia DesignXpert user help.htm";
        public const string SERVER_HELPFILE_LOCATION = @"D:/Develop/DEV/SKYWAY/LAUNCH DOCS/Global July 2014/Solbetia DesignXpert/Output/User Help/Solbetia DesignXpert user help.htm";
        public const string OLD_HELP_FILE_NAME = "Solbetia Updater user help.chm";
        public const string WELCOME_HTM = "DX_Welcome.htm";
    }
}
