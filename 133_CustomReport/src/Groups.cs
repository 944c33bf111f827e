/*
 * Keeps named field groups in a VB Collection keyed by group name, plus a hashtable of every
 * distinct field keyed by DXName. Add routes each field through that hashtable first, so groups
 * that take the same DXName share one field object. It then files the field under its group,
 * creating the group on first use. UpdateFields later walks the hashtable by late binding and
 * fills in empty InternalName and DisplayName values from DXName. Exist and GroupExist answer key
 * lookups and turn any lookup exception into false.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;

namespace CustomReport
{
    [ProgId("Groups_NET.Groups")]
    public class Groups : IEnumerable
    {
        /// <summary>
        /// Maps group name to NcFieldsGroup; the VB Collection rejects a second Add with the same
        /// key, which is why Add checks Exist first.
        /// </summary>
        private Microsoft.VisualBasic.Collection mCol;
        /// <summary>
        /// Maps DXName to the single NcField instance shared by every group that holds that name.
        /// </summary>
        private System.Collections.Hashtable m_ListMap;

        public NcFieldsGroup Add(ref NcField Field, [Optional, DefaultParameterValue("")] ref string Key)
        {
            NcFieldsGroup Group = new NcFieldsGroup();
            NcField Item;

            // The first field registered under a DXName wins; a later Field with the same DXName
            // is set aside in favour of the stored instance.
            if (m_ListMap.ContainsKey(Field.DXName))
            {
                Item = (NcField)m_ListMap[Field.DXName];
            }
            else
            {
                m_ListMap.Add(Field.DXName, Field);
                Item = Field;
            }

            if (Exist(ref mCol, ref Key))
            {
                // A field already in this group is skipped, so each DXName appears at most once
                // per group.
                if (!((NcFieldsGroup)mCol[Key]).Fields.ContainsKey(Item.DXName))
                {
                    ((NcFieldsGroup)mCol[Key]).Fields.Add(Item.DXName, Item);
                }
            }
            else
            {
                // The returned group is the stored one only on this branch; for an existing Key
                // the caller receives the empty group made at the top of the method.
                Group = new NcFieldsGroup();

                Group.Fields.Add(Item.DXName, Item);
                Group.GroupName = Key;
                mCol.Add(Group, Key, null, null);
            }

            return Group;
        }

        /// <summary>
        /// The VB Collection indexer accepts either the group name or a 1-based position.
        /// </summary>
        public NcFieldsGroup this[object vntIndexKey]
        {
            get
            {
                return (NcFieldsGroup)mCol[vntIndexKey];
            }
        }

        public System.Collections.Hashtable ListMap
        {
            get
            {
               return m_ListMap;
            }
        }

        public int Count
        {
            get
            {
                return mCol.Count;
            }
        }

        public IEnumerator GetEnumerator()
        {
            IEnumerator _NewEnum = default(IEnumerator);
            return _NewEnum;
        }

        public void Remove(ref object vntIndexKey)
        {
            // The index or key is passed unchanged to the Collection's Remove, resolved at run
            // time.
            NewLateBinding.LateCall(mCol, null, "Remove", new object[] { vntIndexKey }, null, null, null, true);
        }

        private void Class_Initialize_Renamed()
        {
            mCol = new Microsoft.VisualBasic.Collection();
            m_ListMap = new System.Collections.Hashtable();
        }

        public Groups()
        {
            Class_Initialize_Renamed();
        }

        private void Class_Terminate_Renamed()
        {
            mCol = null;
            m_ListMap = null;
        }

        private bool Exist(ref Microsoft.VisualBasic.Collection Col, ref string Key)
        {
            // Se capita l'errore 91 (Collection è Nothing) allora vuole dire che la chiave non esiste
            ProjectData.ClearProjectError();
            bool functionReturnValue;
            try
            {
                functionReturnValue = Col.Contains(Key);
            }
            catch (Exception excep)
            {
                ProjectData.SetProjectError(excep);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        public bool GroupExist(ref string Key)
        {
            // Se capita l'errore 91 (Collection è Nothing) allora vuole dire che la chiave non esiste
            ProjectData.ClearProjectError();
            bool functionReturnValue;
            try
            {
                functionReturnValue = mCol.Contains(Key);
            }
            catch (Exception excep)
            {
                ProjectData.SetProjectError(excep);
                functionReturnValue = false;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }

        /// <summary>
        /// For each registered field, an empty InternalName is built from DXName by FormatFieldName
        /// and an empty DisplayName is copied from DXName. Fields are reached by property name at
        /// run time, so every hashtable value must expose DXName, InternalName and DisplayName. The
        /// return value is false in every case.
        /// </summary>
        public bool UpdateFields()
        {
            bool functionReturnValue = false;
            object Key;
            IEnumerator ListEnum = null;

            try
            {
                ListEnum = m_ListMap.Keys.GetEnumerator();
                while ((ListEnum.MoveNext()))
                {
                    Key = ListEnum.Current;
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(m_ListMap[Key], null, "InternalName", new object[0], null, null, null), "", false))
                    {
                        object Field = m_ListMap[Key];
                        string DXName = Conversions.ToString(NewLateBinding.LateGet(Field, null, "DXName", new object[0], null, null, null));
                        string InternalName = FormatFieldName(ref DXName);
                        // FormatFieldName does not assign its ref argument, so DXName is written
                        // back with the value just read.
                        NewLateBinding.LateSetComplex(Field, null, "DXName", new object[] { DXName }, null, null, true, true);
                        NewLateBinding.LateSetComplex(Field, null, "InternalName", new object[] { InternalName }, null, null, false, true);
                    }

                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(m_ListMap[Key], null, "DisplayName", new object[0], null, null, null), "", false))
                    {
                        NewLateBinding.LateSetComplex(m_ListMap[Key], null, "DisplayName", new object[] {
                        NewLateBinding.LateGet(m_ListMap[Key], null, "DXName", new object[0], null, null, null)}, null, null, false, true);
                    }
                }
            }
            finally
            {
                if (ListEnum is IDisposable) (ListEnum as IDisposable).Dispose();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Turns a display name into an identifier: it removes spaces, lowercases the first
        /// character and replaces any character outside 0-9, A-Z, a-z and underscore with an
        /// underscore. For example, "Duration [Month]" becomes "Duration[Month]", then
        /// "duration[Month]", then "duration_Month_".
        /// </summary>
        private string FormatFieldName(ref string FieldName)
        {
            string Result;
            string tmpChar;
            string functionReturnValue = null;

            Result = Strings.Replace(FieldName, " ", "", 1, -1, CompareMethod.Binary);
            // An empty or all-space name gives Right a length of -1, which raises
            // ArgumentException, so at least one non-space character is required.
            Result = Strings.LCase(Strings.Left(Result, 1)) + Strings.Right(Result, Strings.Len(Result) - 1);

            functionReturnValue = string.Empty;

            short i;
            for (i = 1; i <= Strings.Len(Result); i++)
            {
                tmpChar = Strings.Mid(Result, i, 1);
                // With a binary comparison the character class matches only ASCII letters and
                // digits, so accented letters also become underscores.
                if (LikeOperator.LikeString(tmpChar, "[0-9A-Za-z_]", CompareMethod.Binary))
                {
                    functionReturnValue = functionReturnValue + tmpChar;
                }
                else
                {
                    //Char not allowed, replace with underscore
                    functionReturnValue = functionReturnValue + "_";
                }
            }

            return functionReturnValue;
        }
    }
}
