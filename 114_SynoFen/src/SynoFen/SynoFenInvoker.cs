/*
 * Static entry points run layout or labeling on a drawing, wrapping each run between BeginAction
 * and EndAction named "SynoFen" on the active application. Every entry point gets its
 * LayoutManagerConfig from GetConfigSettings, changes fields on that object, and hands it to a new
 * LayoutManager. Any exception is caught and reported as false. Some overloads restore the fields
 * they changed in a finally block, while others leave layoutType set for later calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DxAPI;

namespace SynoFen
{
    /// <summary>
    /// The synofen invoker class is used to invoke the layout process, from a tool
    /// </summary>
    public class SynoFenInvoker
    {
        /// <summary>
        /// Holds the one advanced settings form. While it is non-null, GetConfigSettings reads
        /// settings from it instead of the shared instance, and nothing in this class sets it back
        /// to null.
        /// </summary>
        internal static SynoFenSettingsForm advancedForm = null;

        public static bool InvokeSynoFenAdvancedSettings()
        {
            try
            {
                // An existing form is brought forward rather than a second one being opened.
                if (advancedForm != null)
                {
                    advancedForm.Activate();
                }
                else
                {
                    advancedForm = new SynoFenSettingsForm();
                    advancedForm.Initialize();
                    // Show(null) opens the form modeless with no owner, so this returns while the
                    // form stays open.
                    advancedForm.Show(null);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        public static bool InvokeTSLabeling()
        {
            bool lRetVal = true;
            try
            {
                Drawing spDrw = Application.ActiveApplication.ActiveDrawing;
                // No active drawing means no labeling and a false result.
                if ((spDrw == null))
                    return false;
                lRetVal = InvokeTSLabeling(spDrw.LookupKey, false);
            }
            catch (System.Exception)
            {
                return false;
            }
            return lRetVal;
        }
        public static bool InvokeTSLabeling(string sptrDrwKey, bool bSelectionContext)
        {
            try
            {
                LayoutManagerConfig settings = GetConfigSettings();
                // The previous service selection is saved because the settings object outlives
                // this call. The finally block restores it even when processing throws.
                Service saveServices = settings.activeServices;
                settings.activeServices = Service.Labeling;
                try
                {
                    Application spApp = Application.ActiveApplication;
                    spApp.BeginAction("SynoFen");

                    LayoutManager layoutManager = new LayoutManager();
                    layoutManager.ProcessDrawing(sptrDrwKey, settings, bSelectionContext);

                    spApp.EndAction("SynoFen");
                }
                finally
                {
                    settings.activeServices = saveServices;
                }
            }

            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public static bool InvokeSynoFen(int LayoutType)
        {
            try
            {
                LayoutManagerConfig settings = GetConfigSettings();
                // layoutType stays set on the settings object after this call, so a later call
                // that doesn't set it, such as InvokeTSLabeling, sees this value.
                settings.layoutType = LayoutType;

                Application spApp = Application.ActiveApplication;
                spApp.BeginAction("SynoFen");

                LayoutManager layoutManager = new LayoutManager();
                layoutManager.ProcessActiveDrawing(settings);

                spApp.EndAction("SynoFen");
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the settings source: the advanced form's settings while that form exists,
        /// otherwise LayoutManagerConfig.Instance. Callers then modify whatever object this
        /// returns.
        /// </summary>
        private static LayoutManagerConfig GetConfigSettings()
        {
            LayoutManagerConfig settings = null;
            if (advancedForm != null)
            {
                settings = advancedForm.GetConfigSettings();
            }
            else
            {
                settings = LayoutManagerConfig.Instance;
            }
            return settings;
        }

        /// <summary>
        /// Lays out only the given shapes of the drawing identified by the key.
        /// </summary>
        public static bool InvokeSynoFen(int LayoutType, string sptrDrwKey, IEnumerable<Shape>  shapes)
        {
            try
            {
                LayoutManagerConfig settings = GetConfigSettings();
                settings.layoutType = LayoutType;

                Application spApp = Application.ActiveApplication;
                spApp.BeginAction("SynoFen");

                LayoutManager layoutManager = new LayoutManager();

                layoutManager.ProcessDrawing(sptrDrwKey, shapes, settings);
                spApp.EndAction("SynoFen");

            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        public static bool InvokeSynoFen(int LayoutType, string sptrDrwKey, IEnumerable<Shape> shapes, Rectangle rcLayoutBounds)
        {
            try
            {
                LayoutManagerConfig settings = GetConfigSettings();
                settings.layoutType = LayoutType;
                // The bounds constraint is meant for this call only. The finally block clears
                // constrainLayoutToBounds, but rcLayoutBounds keeps the last rectangle.
                settings.constrainLayoutToBounds = true;
                settings.rcLayoutBounds = rcLayoutBounds;
                try
                {
                    Application spApp = Application.ActiveApplication;
                    spApp.BeginAction("SynoFen");

                    LayoutManager layoutManager = new LayoutManager();

                    layoutManager.ProcessDrawing(sptrDrwKey, shapes, settings);
                    spApp.EndAction("SynoFen");
                }
                finally
                {
                    settings.constrainLayoutToBounds = false;
                }

            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Processes the drawing outside a selection context.
        /// </summary>
        public static bool InvokeSynoFen(int LayoutType, string sptrDrwKey)
        {
            return InvokeSynoFen(LayoutType, sptrDrwKey, false);
        }

        /// <summary>
        /// bSelectionContext is passed to ProcessDrawing unchanged.
        /// </summary>
        public static bool InvokeSynoFen(int LayoutType, string sptrDrwKey, bool bSelectionContext)
        {
            try
            {
                LayoutManagerConfig settings = GetConfigSettings();
                settings.layoutType = LayoutType;

                Application spApp = Application.ActiveApplication;
                spApp.BeginAction("SynoFen");

                LayoutManager layoutManager = new LayoutManager();
                layoutManager.ProcessDrawing(sptrDrwKey, settings, bSelectionContext);

                spApp.EndAction("SynoFen");
            }

            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
    }

}
