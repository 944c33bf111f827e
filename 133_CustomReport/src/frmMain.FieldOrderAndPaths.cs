/*
 * Moves the one selected entry of a late-bound field-order list up or down a place, runs the
 * wizard's navigation buttons, and checks paths and file names. The up and down handlers follow
 * the same steps: they stop at an edge position or when the selection is not exactly one entry,
 * scan for the selected index, swap its text and item data with the neighbour, then move the
 * selection along so repeated clicks keep moving the same entry. Back and Next validate the
 * current step before calling SetStep with the neighbouring step number. Finish saves settings
 * only when mdlGeneral.OnFinish succeeds and records the result in mdlGeneral.m_Succeed. The path
 * and attribute checks turn any exception into false.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CustomReport
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Swaps the selected entry with the one below it. For the list A, B, C with A selected at
        /// index 0, B is saved, A is copied to index 1, B is written to index 0 and the selection
        /// moves to index 1, giving B, A, C.
        /// </summary>
        private void udFieldsOrder_DownClick()
        {
            // There is no entry below when nothing is current (-1) or the current entry is the
            // last one (ListCount - 1).
            if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "ListIndex", new object[0], null, null, null), -1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "ListIndex", new object[0], null, null, null), Operators.SubtractObject(NewLateBinding.LateGet(null, null, "ListCount", new object[0], null, null, null), 1), false))))
                return;
            // The swap handles a single entry, so a multi-selection or an empty selection leaves
            // the list unchanged.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectGreater(NewLateBinding.LateGet(null, null, "SelCount", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "SelCount", new object[0], null, null, null), 0, false))))
                return;
            string sValue;
            short itemData;
            short nSelected = default;
            short nCtrl;
            object[] args;
            bool[] copyBack;
            object value;
            // Finds the first index whose Selected flag is true. If no index is flagged, nSelected
            // keeps its default of 0.
            var loopTo = Conversions.ToShort(Operators.SubtractObject(NewLateBinding.LateGet(null, null, "ListCount", new object[0], null, null, null), 1));
            for (nCtrl = 0; nCtrl <= loopTo; nCtrl = checked((short)unchecked(nCtrl + 1)))
            {
                args = new object[] { nCtrl };
                copyBack = new[] { true };
                // The index is passed as a by-reference late-bound argument. When copyBack reports
                // a write-back, the loop counter is reloaded from args[0].
                value = NewLateBinding.LateGet(null, null, "Selected", args, null, null, copyBack);
                if (copyBack[0])
                    nCtrl = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
                if (Operators.ConditionalCompareObjectEqual(value, true, false))
                {
                    nSelected = nCtrl;
                    break;
                }
            }

            // Saves the neighbour's text and item data before they are overwritten, so they can be
            // placed at the selected index afterwards.
            sValue = Conversions.ToString(NewLateBinding.LateGet(null, null, "List", new object[] { checked(nSelected + 1) }, null, null, null));
            itemData = Conversions.ToShort(NewLateBinding.LateGet(null, null, "ItemData", new object[] { checked(nSelected + 1) }, null, null, null));

            // Copies List(nSelected) into slot nSelected + 1. The index argument can be written
            // back into nSelected, and the later writes depend on that value.
            object[] listArgs = new object[2];
            listArgs[0] = checked(nSelected + 1);
            args = new object[] { nSelected };
            copyBack = new[] { true };
            value = NewLateBinding.LateGet(null, null, "List", args, null, null, copyBack);
            if (copyBack[0])
                nSelected = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
            listArgs[1] = value;
            NewLateBinding.LateSet(null, null, "List", listArgs, null, null);

            // The same copy as for List, applied to ItemData. This keeps each entry's data paired
            // with its text after the swap.
            object[] itemDataArgs = new object[2];
            itemDataArgs[0] = checked(nSelected + 1);
            args = new object[] { nSelected };
            copyBack = new[] { true };
            value = NewLateBinding.LateGet(null, null, "ItemData", args, null, null, copyBack);
            if (copyBack[0])
                nSelected = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
            itemDataArgs[1] = value;
            NewLateBinding.LateSet(null, null, "ItemData", itemDataArgs, null, null);

            // Completes the swap by writing the saved neighbour into the selected slot.
            NewLateBinding.LateSet(null, null, "List", new object[] { nSelected, sValue }, null, null);
            NewLateBinding.LateSet(null, null, "ItemData", new object[] { nSelected, itemData }, null, null);
            // Moves the selection onto the moved entry. Selected is cleared first and then set on
            // the new index, so SelCount stays at 1 for the next click.
            NewLateBinding.LateSet(null, null, "Selected", new object[] { nSelected, false }, null, null);
            NewLateBinding.LateSet(null, null, "Selected", new object[] { checked(nSelected + 1), true }, null, null);
        }

        /// <summary>
        /// Mirror of udFieldsOrder_DownClick, using the neighbour at nSelected - 1. For A, B, C
        /// with C selected at index 2, the list becomes A, C, B and the selection moves to index 1.
        /// </summary>
        private void udFieldsOrder_UpClick()
        {
            // Index 0 has no entry above it, and -1 means nothing is current.
            if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "ListIndex", new object[0], null, null, null), -1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "ListIndex", new object[0], null, null, null), 0, false))))
                return;
            if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectGreater(NewLateBinding.LateGet(null, null, "SelCount", new object[0], null, null, null), 1, false), Operators.CompareObjectEqual(NewLateBinding.LateGet(null, null, "SelCount", new object[0], null, null, null), 0, false))))
                return;
            string sValue;
            short itemData;
            short nSelected = default;
            short nCtrl;
            object[] args;
            bool[] copyBack;
            object value;
            var loopTo = Conversions.ToShort(Operators.SubtractObject(NewLateBinding.LateGet(null, null, "ListCount", new object[0], null, null, null), 1));
            for (nCtrl = 0; nCtrl <= loopTo; nCtrl = checked((short)unchecked(nCtrl + 1)))
            {
                args = new object[] { nCtrl };
                copyBack = new[] { true };
                value = NewLateBinding.LateGet(null, null, "Selected", args, null, null, copyBack);
                if (copyBack[0])
                    nCtrl = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
                if (Operators.ConditionalCompareObjectEqual(value, true, false))
                {
                    nSelected = nCtrl;
                    break;
                }
            }

            // Saves the entry above so it can be written into the selected slot after that slot's
            // own values are copied upward.
            sValue = Conversions.ToString(NewLateBinding.LateGet(null, null, "List", new object[] { checked(nSelected - 1) }, null, null, null));
            itemData = Conversions.ToShort(NewLateBinding.LateGet(null, null, "ItemData", new object[] { checked(nSelected - 1) }, null, null, null));

            object[] listArgs = new object[2];
            listArgs[0] = checked(nSelected - 1);
            args = new object[] { nSelected };
            copyBack = new[] { true };
            value = NewLateBinding.LateGet(null, null, "List", args, null, null, copyBack);
            if (copyBack[0])
                nSelected = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
            listArgs[1] = value;
            NewLateBinding.LateSet(null, null, "List", listArgs, null, null);

            object[] itemDataArgs = new object[2];
            itemDataArgs[0] = checked(nSelected - 1);
            args = new object[] { nSelected };
            copyBack = new[] { true };
            value = NewLateBinding.LateGet(null, null, "ItemData", args, null, null, copyBack);
            if (copyBack[0])
                nSelected = (short)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(short));
            itemDataArgs[1] = value;
            NewLateBinding.LateSet(null, null, "ItemData", itemDataArgs, null, null);

            // The saved upper neighbour goes into the original slot. Then the selection follows
            // the entry to nSelected - 1.
            NewLateBinding.LateSet(null, null, "List", new object[] { nSelected, sValue }, null, null);
            NewLateBinding.LateSet(null, null, "ItemData", new object[] { nSelected, itemData }, null, null);
            NewLateBinding.LateSet(null, null, "Selected", new object[] { nSelected, false }, null, null);
            NewLateBinding.LateSet(null, null, "Selected", new object[] { checked(nSelected - 1), true }, null, null);
        }

        private void cmdNav_Click(object eventSender, EventArgs eventArgs)
        {
            // cmdNav is a button array. The clicked button's index picks the action.
            int Index = cmdNav.GetIndex((Button)eventSender);
            // Both locals are passed by reference to ValidateStep and SetStep, so they are
            // reassigned before each call rather than reused.
            short output;
            short direction;
            switch (Index)
            {
                // Help
                case BTN_HELP:
                    {
                        btnHelpClick();
                        break;
                    }
                case BTN_CANCEL:
                    {
                        Close();
                        break;
                    }
                // << Back
                case BTN_BACK:
                    {
                        {
                            direction = DIR_BACK;
                            // The current step must pass validation before leaving it. The second
                            // argument tells ValidateStep and SetStep the direction.
                            if (ValidateStep(ref mnCurStep, ref direction))
                            {
                                output = checked((short)(mnCurStep - 1));
                                // ValidateStep takes direction by reference, so it is set again
                                // here so that SetStep receives DIR_BACK.
                                direction = DIR_BACK;
                                SetStep(ref output, ref direction);
                            }
                        }

                        break;
                    }
                // Next >>
                case BTN_NEXT:
                    {
                        {
                            direction = DIR_NEXT;
                            if (ValidateStep(ref mnCurStep, ref direction))
                            {
                                // For example, when mnCurStep is 2 and validation passes, SetStep
                                // is asked for step 3 with DIR_NEXT.
                                output = checked((short)(mnCurStep + 1));
                                direction = DIR_NEXT;
                                SetStep(ref output, ref direction);
                            }
                        }

                        break;
                    }
                // Finish
                case BTN_FINISH:
                    {
                        // Finish closes the form only when OnFinish returns true. On false the
                        // form stays open and m_Succeed is set to false.
                        var bRes = mdlGeneral.OnFinish();
                        if (bRes)
                        {
                            // Writes the report settings list to the XML configuration, together
                            // with the template path returned by GetTemplatePath(false).
                            var eWriteFlags = ZenraFen.CONFIGURATION_PARAMS.CR_REPORTS_SETTINGS_LIST;
                            string strTemplatePath = mdlGeneral.GetTemplatePath(false);
                            mdlGeneral.SaveSettingToXmlConfiguration(ref eWriteFlags, ref strTemplatePath);
                            // m_Succeed is set before Close, so code that reads it after the form
                            // closes sees the result of this run.
                            mdlGeneral.m_Succeed = true;
                            Close();
                        }
                        else
                        {
                            mdlGeneral.m_Succeed = false;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true only when the trimmed path is non-empty and Dir finds a match for the given
        /// attribute. For example, "   " gives false without calling Dir, and a path that raises an
        /// error from Dir also gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private bool ValidatePath(ref string path, [Optional, DefaultParameterValue(Microsoft.VisualBasic.FileAttribute.Normal)] ref Microsoft.VisualBasic.FileAttribute CheckType)
        {
            ProjectData.ClearProjectError();
            try
            {
                // The blank check comes first, and && stops evaluation there, so Dir is called
                // only for a non-blank path.
                return Operators.CompareString(Strings.Trim(path), "", false) != 0 && Operators.CompareString(FileSystem.Dir(path, CheckType), "", false) != 0;
            }
            catch (Exception ex)
            {
                // The error is recorded and then cleared, so the VB Err state is left empty after
                // a failed check.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return false;
            }

        }
        /// <summary>
        /// Accepts names of up to 30 characters. A 30-character name passes and a 31-character name
        /// fails. Strings.Len returns 0 for null, so null passes.
        /// </summary>
        private bool ValidateFileNameLength(ref string FileName)
        {
            if (Strings.Len(FileName) > 30)
                return false;
            return true;
        }

        /// <summary>
        /// Rejects a name that contains any of the characters \ / : * ? " &lt; &gt; |. For example,
        /// "a:b" fails and "report1" passes.
        /// </summary>
        private bool ValidateFileName(ref string FileName)
        {
            // The non-short-circuit | evaluates every InStr search, and a match at any position
            // (InStr > 0) is enough to reject the name.
            if (Strings.InStr(FileName, @"\", CompareMethod.Binary) > 0 | Strings.InStr(FileName, "/", CompareMethod.Binary) > 0 | Strings.InStr(FileName, ":", CompareMethod.Binary) > 0 | Strings.InStr(FileName, @"*", CompareMethod.Binary) > 0 | Strings.InStr(FileName, @"?", CompareMethod.Binary) > 0 | Strings.InStr(FileName, "\"", CompareMethod.Binary) > 0 | Strings.InStr(FileName, @"<", CompareMethod.Binary) > 0 | Strings.InStr(FileName, @">", CompareMethod.Binary) > 0 | Strings.InStr(FileName, @"|", CompareMethod.Binary) > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Returns true when the file has at least one of the requested attribute bits set. If the
        /// attributes cannot be read, the exception is caught and the result is false.
        /// </summary>
        private bool ValidateFileAttribute(ref string FileName, ref Microsoft.VisualBasic.FileAttribute FileAttribute)
        {
            ProjectData.ClearProjectError();
            try
            {
                // For example, a file with ReadOnly|Archive (1|32 = 33) checked against Archive
                // (32) gives 33 & 32 = 32, so the result is true. Passing Normal (0) always gives
                // 0, so the result is false. The checked byte cast throws for attribute values
                // above 255, and the catch turns that into false.
                return (checked((byte)FileSystem.GetAttr(FileName)) & (int)FileAttribute) > 0;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return false;
            }
        }
    }
}
