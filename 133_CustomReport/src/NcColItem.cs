/*
 * Holds a column item made of a name and an index; the index is stored as a string but exposed as
 * a short, and VB-style error handling swallows any conversion failure instead of throwing.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
    class NcColItem
    {
        private string mvarIndex;
        private string mvarItemName;

        public NcColItem()
        {
        }

        public string ItemName
        {
            get
            {
                return mvarItemName;
            }
            set
            {
                mvarItemName = value;
            }
        }

        /// <summary>
        /// Index round-trips through the string field: setting 3 stores "3" and reading gives 3
        /// back. If the stored text can't convert, for instance when it is non-numeric or outside
        /// the short range, the getter returns 0.
        /// </summary>
        public short Index
        {
            get
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                short result = default;
                try
                {
                    result = Conversions.ToShort(mvarIndex);
                }
                catch (Exception exc)
                {
                    // The exception is recorded in the VB Err object and cleared at once, so
                    // callers see no error and no Err state is left behind.
                    Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                    Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }

                return result;
            }

            set
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                try
                {
                    mvarIndex = Conversions.ToString((int)value);
                }
                catch (Exception exc)
                {
                    Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(exc);
                    Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                }
            }
        }
    }
}
