/*
 * Obtains the application, database, GUI and project objects that the import works on, and hands
 * them back through ref parameters. GetSolbetiaProject creates a new NApplication unless only the
 * project is requested. When its own application or database is null, it falls back to the
 * caller's. It then reads the GUI and either reuses the active project or creates one by name.
 * Each failure is logged through mUtils.ErrorMsgLog and yields false, and the four outputs are
 * written only together, on success.
 */
using System;
using Netedit = NeteditLib;
using NXDBIntf = NXDBIntfLib;

namespace ImportNIF
{
    /// <summary>
    /// Holds a single helper and no fields, so nothing is shared between calls.
    /// </summary>
    internal static class mELTERIXUtils
    {
        #region « Function GetSolbetiaProject »
        #region « enum eELTERIXObjectGetMode »
        /// <summary>
        /// Selects which objects GetSolbetiaProject obtains. The values are bit flags, so
        /// NFXobjectGetProjectDB equals 3. The function compares pGetMode with == and != only and
        /// never tests single bits.
        /// </summary>
        public enum eELTERIXObjectGetMode
        {
            NFXobjectGetProject = 1,
            NFXobjectGetDB = 2,
            NFXobjectGetProjectDB = NFXobjectGetProject | NFXobjectGetDB
        }
        #endregion

        #region « Function GetSolbetiaProject »
        /// <summary>
        /// Returns true only when every requested object was obtained. pGetMode decides whether an
        /// application is created and whether a project is looked up. pProjectName is used only
        /// when no project is active, and ApplicationStatus only picks the console wording. The
        /// method never writes pGetMode, pProjectName or ApplicationStatus even though they are
        /// ref.
        /// </summary>
        public static bool GetSolbetiaProject(ref Netedit.NApplication pReturnedApp, ref NXDBIntf.NDatabase pReturnedDB, ref NXDBIntf.NProject pReturnedProject, ref Netedit.NGUI pReturnedGUI, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(eELTERIXObjectGetMode.NFXobjectGetProjectDB)] ref eELTERIXObjectGetMode pGetMode, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("Drawing1")] ref string pProjectName, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(true)] ref bool ApplicationStatus)
        {
            // Starts as false so that every early return and the catch report failure.
            bool functionReturnValue = default;
            // Resets the Visual Basic Err state so the call starts with no recorded error.
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();

            try
            {
                #region « Function Instances »
                // These stay null until filled. The TypeName(...) == "Nothing" tests below are the
                // null checks, since Versioned.TypeName returns "Nothing" for a null reference.
                NXDBIntf.NDatabase NFXdatabase = null;
                NXDBIntf.NProject NFXproject = null;
                Netedit.NGUI NFXgui = null;
                Netedit.NApplication NFXapp = null;
                #endregion

                functionReturnValue = false;

                // Open Solbetia application, Database And Active Project


                // === Open Application ===
                if (pGetMode != eELTERIXObjectGetMode.NFXobjectGetProject)
                {
                    // In NFXobjectGetDB and NFXobjectGetProjectDB modes a fresh application is
                    // created. In NFXobjectGetProject mode none is, so the caller must pass in
                    // both the application and the database.
                    NFXapp = new Netedit.NApplication();
                    NFXdatabase = NFXapp.Database;
                }

                // A constructed object is never null, so this branch is reached only in
                // NFXobjectGetProject mode. There the caller's pReturnedApp is used if it is set;
                // otherwise the error is logged and false is returned with the refs untouched.
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXapp), "Nothing", false) == 0)
                {
                    if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(pReturnedApp), "Nothing", false) != 0)
                        NFXapp = pReturnedApp;
                    else
                    {
                        {
                            object errorMessage = "Can't open Application in SolbeTia";
                            string moduleName = "mELTERIXUtils.bas";
                            string fctName = "GetSolbetiaProject";
                            Microsoft.VisualBasic.MsgBoxStyle msgStyle = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                            string msgTitle = "Import Visio® file";
                            bool showMessage = true;
                            short errorOption = -1;
                            string descriptionPrefix = "Error Description  : ";
                            string logFileName = "Errors.Txt";

                            // The message settings are held in locals because ErrorMsgLog takes
                            // every argument by ref. Each failure below repeats the same set with
                            // its own text.
                            ImportNIF.mUtils.ErrorMsgLog(ref errorMessage, ref moduleName, ref fctName, ref msgStyle, ref msgTitle, ref showMessage, ref errorOption, ref descriptionPrefix, ref logFileName);
                        }

                        return functionReturnValue;
                    }
                }

                // The database is null either in NFXobjectGetProject mode or when NFXapp.Database
                // gives null. In both cases pReturnedDB is the fallback, and without it the call
                // fails before the GUI is read.
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXdatabase), "Nothing", false) == 0)
                {
                    if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(pReturnedDB), "Nothing", false) != 0)
                        NFXdatabase = pReturnedDB;
                    else
                    {
                        {
                            object errorMessage = "Can't open Database in SolbeTia";
                            string moduleName = "mELTERIXUtils.bas";
                            string fctName = "GetSolbetiaProject";
                            Microsoft.VisualBasic.MsgBoxStyle msgStyle = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                            string msgTitle = "Import Visio® file";
                            bool showMessage = true;
                            short errorOption = -1;
                            string descriptionPrefix = "Error Description  : ";
                            string logFileName = "Errors.Txt";

                            ImportNIF.mUtils.ErrorMsgLog(ref errorMessage, ref moduleName, ref fctName, ref msgStyle, ref msgTitle, ref showMessage, ref errorOption, ref descriptionPrefix, ref logFileName);
                        }

                        return functionReturnValue;
                    }
                }

                // Get GUI
                NFXgui = NFXapp.GUI;
                // A missing GUI is logged but causes no early return. Control skips the else
                // block, so the refs stay unchanged and the result stays false.
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXgui), "Nothing", false) == 0)
                {
                    {
                        object errorMessage = "Can't open Gui in SolbeTia";
                        string moduleName = "mELTERIXUtils.bas";
                        string fctName = "GetSolbetiaProject";
                        Microsoft.VisualBasic.MsgBoxStyle msgStyle = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                        string msgTitle = "Import Visio® file";
                        bool showMessage = true;
                        short errorOption = -1;
                        string descriptionPrefix = "Error Description  : ";
                        string logFileName = "Errors.Txt";

                        ImportNIF.mUtils.ErrorMsgLog(ref errorMessage, ref moduleName, ref fctName, ref msgStyle, ref msgTitle, ref showMessage, ref errorOption, ref descriptionPrefix, ref logFileName);
                    }
                }
                else
                {
                    // Get Project
                    if (pGetMode != eELTERIXObjectGetMode.NFXobjectGetDB)
                    {
                        // With no active project, one is created under pProjectName ("Drawing1" by
                        // default) after a progress message. Otherwise the active project is
                        // reused, and a dated console line reads export when ApplicationStatus is
                        // true and import when it is false.
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXapp.ActiveProject), "Nothing", false) == 0)
                        {
                            if (pGetMode != eELTERIXObjectGetMode.NFXobjectGetDB)
                            {
                                NFXgui.PrintProgressMessage("Creating project '" + pProjectName + "' ...");
                                NFXproject = NFXapp.CreateProject(pProjectName);
                            }
                        }
                        else
                        {
                            // === Add message for projectimport() or projectexport() to netedit console ===
                            if (ApplicationStatus == true)
                                NFXgui.PrintMessage(Microsoft.VisualBasic.DateAndTime.DateString + " " + Microsoft.VisualBasic.DateAndTime.TimeString + " - Initializing export.", 0);
                            else
                                NFXgui.PrintMessage(Microsoft.VisualBasic.DateAndTime.DateString + " " + Microsoft.VisualBasic.DateAndTime.TimeString + " - Initializing import.", 0);

                            NFXproject = NFXapp.ActiveProject;

                        }

                        // === Check project instance ===
                        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXproject), "Nothing", false) == 0)
                        {
                            // Reached when CreateProject or ActiveProject yields null. Before
                            // returning false, the GUI gets Enable(-1) and ActionEnd is called;
                            // the GUI is known to be non-null on this path.
                            if (pGetMode != eELTERIXObjectGetMode.NFXobjectGetDB)
                            {
                                {
                                    object errorMessage = "No Active project in SolbeTia";
                                    string moduleName = "mELTERIXUtils.bas";
                                    string fctName = "GetSolbetiaProject";
                                    Microsoft.VisualBasic.MsgBoxStyle msgStyle = Microsoft.VisualBasic.MsgBoxStyle.Critical;
                                    string msgTitle = "Import Visio® file";
                                    bool showMessage = true;
                                    short errorOption = -1;
                                    string descriptionPrefix = "Error Description  : ";
                                    string logFileName = "Errors.Txt";

                                    ImportNIF.mUtils.ErrorMsgLog(ref errorMessage, ref moduleName, ref fctName, ref msgStyle, ref msgTitle, ref showMessage, ref errorOption, ref descriptionPrefix, ref logFileName);
                                }
                                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXgui), "Nothing", false) != 0)
                                {
                                    NFXgui.Enable(-1);
                                    NFXapp.ActionEnd();
                                }
                                return functionReturnValue;
                            }
                        }
                    }

                    // Enable GUI
                    if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.CompilerServices.Versioned.TypeName(NFXgui), "Nothing", false) != 0)
                        NFXgui.Enable(0);

                    // On success the GUI gets Enable(0) just above, and all four objects are
                    // handed back at once. In NFXobjectGetDB mode no project is looked up, so
                    // pReturnedProject is overwritten with null.
                    pReturnedApp = NFXapp;
                    pReturnedDB = NFXdatabase;
                    pReturnedProject = NFXproject;
                    pReturnedGUI = NFXgui;
                    // True is set only after the outputs are written, and nothing after this point
                    // can throw.
                    functionReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is recorded in and then cleared from the Visual Basic Err state,
                // so it never reaches the caller. Because the result turns true only as the try
                // block's last step, a caught exception always yields false and leaves the refs as
                // they were.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }

            return functionReturnValue;
        }
        #endregion
        #endregion
    }

}
