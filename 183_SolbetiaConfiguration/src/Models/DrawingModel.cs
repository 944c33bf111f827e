/*
 * Exposes drawing-screen settings (rulers, grid, snap distances, apply scope, antialiasing, paste
 * and print options) as typed properties over one native struct that Ui.dll fills and reads back.
 * LoadData must run first: it creates a fresh struct and asks the native side to fill it. Every
 * property then reads or writes that struct's fields directly, and SaveData hands the whole struct
 * back in one call. Native flags are ints where 1 means true, and spacing choices are ints that
 * index the option lists, so properties convert between those ints and bools or display strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Solbetia.Configuration.Models
{
    public class DrawingModel
    {
        /// <summary>
        /// Passed by ref, so the native side writes into the managed struct and those changes are
        /// copied back after the call.
        /// </summary>
        [DllImport("Ui.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int GetDrawingScreenData(ref GridAndRulerData data);

        [DllImport("Ui.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void SetDrawingScreenData(ref GridAndRulerData data);
        /// <summary>
        /// Holds all settings between LoadData and SaveData. Until LoadData runs it is the struct's
        /// default value, so flags read false, indexes read 0 and strings are null.
        /// </summary>
        GridAndRulerData dataModel;
        #region properties
        public bool ShowRulers
        {
            get
            {
                return GetBoolValue(dataModel.m_bViewRulers);
            }
            set
            {
                dataModel.m_bViewRulers = GetIntValue(value);
            }
        }

        public string RulersHorizontalSpacing
        {
            get
            {
                return GetValueFromList(rulersOptions, dataModel.m_RulersHorzSpacing);
            }
            set
            {
                // Stores the position of the text in rulersOptions; for example, "Coarse" stores
                // 2. The value must match a listed string exactly, case included.
                dataModel.m_RulersHorzSpacing = rulersOptions.IndexOf(value);
            }
        }

        public string RulersVerticalSpacing
        {
            get
            {
                return GetValueFromList(rulersOptions, dataModel.m_RulersVerSpacing);
            }
            set
            {
                dataModel.m_RulersVerSpacing = rulersOptions.IndexOf(value);
            }
        }

        public int SubdivisionsSnapDistancePixel
        {
            get
            {
                return dataModel.m_nRulersSnapDist;
            }
            set
            {
                dataModel.m_nRulersSnapDist = value;
            }
        }

        public bool ShowGrid
        {
            get
            {
                return GetBoolValue(dataModel.m_bShowGrid);
            }
            set
            {
                dataModel.m_bShowGrid = GetIntValue(value);
            }
        }

        public string GridHorizontalSpacing
        {
            get
            {
                return GetValueFromList(gridOptions, dataModel.m_gridHorSpacing);
            }
            set
            {
                // Grid spacing uses the four-entry gridOptions, so index 3 maps to "Real Size",
                // which the ruler list does not have.
                dataModel.m_gridHorSpacing = gridOptions.IndexOf(value);
            }
        }

        public string GridVerticalSpacing
        {
            get
            {
                return GetValueFromList(gridOptions, dataModel.m_gridVerSpacing);
            }
            set
            {
                dataModel.m_gridVerSpacing = gridOptions.IndexOf(value);
            }
        }

        /// <summary>
        /// Free text copied into a fixed native character buffer, not an option index.
        /// </summary>
        public string HorizontalSpacingSize
        {
            get
            {
                return dataModel.m_HorzRsVal;
            }
            set
            {
                dataModel.m_HorzRsVal = value;
            }
        }

        public string VerticalSpacingSize
        {
            get
            {
                return dataModel.m_VerRsVal;
            }
            set
            {
                dataModel.m_VerRsVal = value;
            }
        }
        public int SpacingSnapDistancePixel
        {
            get
            {
                return dataModel.m_nGridSnapDist;
            }
            set
            {
                dataModel.m_nGridSnapDist = value;
            }
        }

        public bool ApplyForCurrentDrawing
        {
            get
            {
                return GetBoolValue(dataModel.m_bCurrDrawing);
            }
            set
            {
                dataModel.m_bCurrDrawing = GetIntValue(value);
            }
        }

        public bool PasteAtCanvasCenter
        {
            get
            {
                return GetBoolValue(dataModel.m_bPasteAtCanvasCenter);
            }
            set
            {
                dataModel.m_bPasteAtCanvasCenter = GetIntValue(value);
            }
        }
        public bool ApplyForNewDrawings
        {
            get
            {
                return GetBoolValue(dataModel.m_bNewDrawings);
            }
            set
            {
                dataModel.m_bNewDrawings = GetIntValue(value);
            }
        }

        public bool Antialiasing
        {
            get
            {
                return GetBoolValue(dataModel.m_bAntialiasing);
            }
            set
            {
                dataModel.m_bAntialiasing = GetIntValue(value);
            }
        }

        public bool PrintHeaderDrawingAndFooter
        {
            get
            {
                return GetBoolValue(dataModel.m_bPrintHeaderAndFooter);
            }
            set
            {
                dataModel.m_bPrintHeaderAndFooter = GetIntValue(value);
            }
        }

        /// <summary>
        /// The native struct stores positions in these lists, so reordering or inserting entries
        /// changes what every stored index means.
        /// </summary>
        List<string> rulersOptions = new List<string>() { "Fine", "Normal", "Coarse" };
        List<string> gridOptions = new List<string>() { "Fine", "Normal", "Coarse", "Real Size" };
        #endregion
        public DrawingModel()
        {
        }

        public void LoadData()
        {
            // Starting from a fresh default struct keeps fields from an earlier load out of the
            // result if the native call fails.
            dataModel = new GridAndRulerData();
            // Exceptions from loading the DLL or making the call are logged and swallowed, which
            // leaves the default struct in place.
            try
            {
                int r = GetDrawingScreenData(ref dataModel);
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
            }
        }
        public bool SaveData()
        {
            try
            {
                // Sends every field back at once, including fields that no property changes, such
                // as m_bDrawing and m_RsDefVal.
                SetDrawingScreenData(ref dataModel);
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Only exactly 1 reads as true; 0, 2 or -1 all read as false.
        /// </summary>
        public bool GetBoolValue(int v)
        {
            return v ==  1 ? true : false;
        }

        public int GetIntValue(bool v)
        {
            return v ? 1 : 0;
        }

        /// <summary>
        /// Returns the entry at valueIndex when that index is below the list's count, and an empty
        /// string otherwise. For example, grid index 3 gives "Real Size", while ruler index 3 gives
        /// "".
        /// </summary>
        public string GetValueFromList(List<string> list, int valueIndex)
        {
            if (list.Count > valueIndex)
            {
                return list[valueIndex];
            }
            return string.Empty;
        }

        /// <summary>
        /// Reflects the native flag as of the last LoadData, not the current native state.
        /// </summary>
        public bool IsThereDrawing()
        {
            return GetBoolValue(dataModel.m_bDrawing);
        }

        /// <summary>
        /// Returns the list itself, so a caller that changes it also changes the strings the
        /// spacing properties map to and from.
        /// </summary>
        public List<string> GetRulersOptionsList()
        {
            return rulersOptions;
        }

        public List<string> GetGridOptionsList()
        {
            return gridOptions;
        }

        public string GetDefautlSpacingSize()
        {
            return dataModel.m_RsDefVal;
        }
        /// <summary>
        /// Sequential layout with Unicode strings mirrors the native struct. Field order, types and
        /// the 100-character string sizes must match what Ui.dll expects, or every later field is
        /// read at the wrong offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct GridAndRulerData
        {
            internal int m_bDrawing;
            internal int m_bViewRulers;
            internal int m_RulersHorzSpacing; // index option fine, normal, coarse 
            internal int m_RulersVerSpacing; // index option fine, normal, coarse
            internal int m_nRulersSnapDist;

            internal int m_bShowGrid;
            internal int m_gridHorSpacing; // index option fine, normal, coarse, real size
            internal int m_gridVerSpacing; // index option fine, normal, coarse, real size
            /// <summary>
            /// ByValTStr embeds the string inline as a fixed 100-character array instead of passing
            /// a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            internal string m_HorzRsVal;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            internal string m_VerRsVal;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            internal string m_RsDefVal;
            internal int m_nGridSnapDist;

            internal int m_bCurrDrawing; // Apply to existing drawings
            internal int m_bNewDrawings; // Apply to new drawings
            internal int m_bAntialiasing;
            internal int m_bPrintHeaderAndFooter;
            internal int m_bPasteAtCanvasCenter;
        }

    }
}
