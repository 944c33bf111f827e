/*
 * Shows a flat list of action objects in an Infragistics UltraDataSource. Bind adds one read-only
 * string column for each captioned field of the device found by binding context, and stores an
 * ElmetecDataColumn in each column's Tag. Populate adds one row per action and stores the action
 * in the row's Tag. Rows hold no values of their own: the CellDataRequested handler takes the
 * row's action and the column's tag and asks the action for that column's value when the grid
 * needs it.
 */
using System;
using Infragistics.Win.UltraWinDataSource;
using ElterixAPI;

namespace WelveZo
{
    public class ElmetecActionDataSource : UltraDataSource
    {
        public ElmetecActionDataSource()
        {
            this.CellDataRequested += ElmetecActionDataSource_CellDataRequested;
        }

        public bool Bind(int nBindingContext)
        {
            ElterixAPI.IDevice device = IDevice.GetIDevice(nBindingContext);
            if (device == null)
            {
                return false;
            }
            Collection fieldsCollection = device.GetFieldsDefinition();
            // A field with a null or empty caption gets no column, so column positions need not
            // match field positions. The cell handler finds each value through the column tag, not
            // through its position.
            foreach (ElterixAPI.IDevice field in fieldsCollection)
            {
                ElmetecDataColumn dataColumn = new ElmetecDataColumn(field);
                string strCaption = dataColumn.Caption;
                if (strCaption != null && strCaption.Length > 0)
                {
                    Infragistics.Win.UltraWinDataSource.UltraDataColumn uVtool = this.Band.Columns.Add(strCaption, typeof(string));
                    uVtool.Tag = dataColumn;
                    uVtool.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
                }
            }
            return true;
        }

        public bool Populate(Collection source)
        {
            // Only rows are removed, so repeated Populate calls keep the columns that Bind built.
            Clear();
            foreach (ElterixAPI.Action action in source)
            {
                UltraDataRow row = this.Rows.Add();
                row.Tag = action;
            }
            return true;
        }


        public void Clear()
        {
            Rows.Clear();
        }
        public void ClearContent()
        {
            Rows.Clear();
            Band.Columns.Clear();
        }

        public ElmetecDataColumn GetDataColumn(int index)
        {
            if (index >= Band.Columns.Count)
            {
                return null;
            }
            return (ElmetecDataColumn)Band.Columns[index].Tag;
        }
        void ElmetecActionDataSource_CellDataRequested(object sender, CellDataRequestedEventArgs e)
        {
            ElterixAPI.Action action = (ElterixAPI.Action)e.Row.Tag;

            if (action == null)
            {
                return;
            }

            try
            {
                ElmetecDataColumn dataColumn = (ElmetecDataColumn)Band.Columns[e.Column.Index].Tag;
                if (dataColumn != null)
                {
                    e.Data = action.GetColumnValue(dataColumn.Source);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // This is set even when the lookup threw, so a failed cell stays empty until the row's
            // cached values are reset.
            e.CacheData = true;
        }
        public ElterixAPI.Action GetDataObject(int nRowIndex)
        {
            if (nRowIndex >= this.Rows.Count || nRowIndex < 0)
            {
                return null;
            }
            UltraDataRow uvRow = Rows[nRowIndex];
            if (uvRow == null)
            {
                return null;
            }
            return (ElterixAPI.Action)uvRow.Tag;
        }
    }
}
