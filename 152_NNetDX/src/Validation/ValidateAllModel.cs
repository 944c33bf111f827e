/*
 * Builds and maintains two grid tables of devices to validate, and runs validation on the rows a
 * user has checked. CreateDeviceDataTables defines the shared nine-column schema and must run
 * before any fill or refresh, since rows are added as positional arrays in that column order.
 * FillDeviceDataTables has the helper collect the items for a scope, writes one expanded row per
 * item, then groups those rows by configuration hash code into the collapsed table. Validate
 * passes checked rows to the helper and writes each outcome back into both the row and its item.
 * RefreshTables has the helper re-collect its items and rebuilds both tables.
 */
using DxAPI;
using Infragistics.Shared;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace NNetDX.Validation
{




    public class ValidateAllModel : IValidateAllModel
    {
        #region Internal Members
        /// <summary>
        /// Holds the list of validation items that every fill, validation and refresh works from;
        /// it is created in the constructor.
        /// </summary>
        internal ValidateAllHelper _helper;
        #endregion


        public ValidateAllModel()
        {
            _helper = new ValidateAllHelper();
        }


        /// <summary>
        /// The helper's item list must be built before the internal fill reads it; collapsedDt is
        /// then reassigned to the internal method's return value, which is the table it filled.
        /// </summary>
        public void FillDeviceDataTables(int scope, ref DataTable expandedDt, ref DataTable collapsedDt)
        {
            // Create the flat ValidateAllItem collection
            _helper.CreateValidationItems(scope);

            // Now populate the tables
            collapsedDt = FillDeviceDataTablesInternal(ref expandedDt, ref collapsedDt);
        }


        private DataTable FillDeviceDataTablesInternal(ref DataTable expandedDt, ref DataTable collapsedDt)
        {
            if (_helper == null)
            {
                return null;
            }

            // Read once per fill: when force validation is on, every row starts checked, valid
            // ones included.
            bool forceValidation = Application.ActiveApplication.ForceValidation;

            // Starts empty so that, if the helper has no items yet, the expanded table gets no
            // rows and the collapsed table ends up empty.
            List<ValidateAllItem> validationItems = new List<ValidateAllItem>();
            if (_helper.IsValidationItemsCreated())
            {
                validationItems = _helper.GetValidationItems();
            }

            foreach (ValidateAllItem validationItem in validationItems)
            {
                // populate the Expanded Data Table. used for Expanded Display
                string validationStatus = DeviceValidationStatus(validationItem.ValidationStatus);
                // A row starts checked unless it is valid and force validation is off; for
                // example, a valid item with force off is unchecked, while a failed item is
                // checked.
                bool isSelected = validationStatus != Resource.IDS_STATUS_VALID || forceValidation;


                // Need to preserve this flag.. Else it wont display it again the UI
                validationItem.ValidationStatus = validationStatus;
                // Values are positional and follow the CreateDeviceDataTables schema: checked
                // flag, the item itself in the hidden device column, hash code, the item's device
                // name in the part-number column, then name, vendor, quantity, mapped status and
                // last validation date.
                expandedDt.Rows.Add(new object[] { isSelected,
                                                    validationItem,
                                                    validationItem.ConfigurationHashCode,
                                                    validationItem.DeviceName,
                                                    validationItem.Name,
                                                    validationItem.VendorName,
                                                    validationItem.Quantity,
                                                    validationStatus,
                                                    validationItem.LastValidationDate
                                                  });
            }

            // Marks the new rows as unchanged before the collapsed table is built from them.
            expandedDt.AcceptChanges();

            // populate the Collapsed table. used for Collapsed Display
            FillCollapsedDt(expandedDt, ref collapsedDt);

            return collapsedDt;
        }


        /// <summary>
        /// Rebuilds the collapsed table from scratch, with one row per distinct configuration hash
        /// code among expanded rows that hold an item; the group's items are kept as an object
        /// array in the hidden device column.
        /// </summary>
        private void FillCollapsedDt(DataTable expandedDt, ref DataTable collapsedDt)
        {
            collapsedDt.Clear();

            // Rows with nothing in the hidden device column are left out, and rows whose hash-code
            // text matches share one collapsed row.
            var collapsedRows = expandedDt
                               .Select(Resource.IDS_HIDDEN_DEVICE + " IS NOT NULL")
                               .GroupBy(row => row.Field<string>(Resource.IDS_HIDDEN_HASHCODE))
                               .Select(g => g);


            bool forceValidation = Application.ActiveApplication.ForceValidation;

            foreach (var row in collapsedRows)
            {
                // Filled by index in the expanded table's column order; the name column is set to
                // an empty string for every group, and the date column stays null unless it is set
                // below.
                object[] result = new object[9];

                int nValidCount = 0;

                // Device Collection
                int nDevicesCnt = 0;
                // Collects the group's items in row order; Validate and RefreshExpandedDt read
                // this array to reach the individual items.
                object[] deviceCollection = new object[row.Count()];
                foreach (DataRow dtRow in row)
                {
                    ValidateAllItem item = (dtRow[1] as ValidateAllItem);
                    deviceCollection[nDevicesCnt++] = item;
                }
                result[1] = deviceCollection;

                // Part number and vendor come from the group's first row only.
                result[2] = row.Key;
                result[3] = row.ElementAt(0).Field<string>(Resource.IDS_PART_NUMBER);
                result[4] = string.Empty;
                result[5] = row.ElementAt(0).Field<string>(Resource.IDS_VENDOR);

                // Quantity
                int nCount = 0;
                // Sums quantities across the group; rows with quantities 1 and 3 give 4.
                for (int i = 0; i < row.Count(); i++)
                {
                    nCount += row.ElementAt(i).Field<int>(Resource.IDS_QUANTITY);
                }
                result[6] = nCount;

                // Validation Status
                for (int i = 0; i < row.Count(); i++)
                {
                    nValidCount += row.ElementAt(i).Field<string>(Resource.IDS_VALIDATION_STATUS).Equals(Resource.IDS_STATUS_VALID) ? 1 : 0;
                }

                // All valid gives valid; otherwise all failed gives failed; no failed and no valid
                // gives not valid; no failed with some valid gives partial valid; any other mix
                // gives partial valid and failed. For example, three rows with one valid and two
                // failed reach the last case.
                if (nValidCount == row.Count())
                {
                    result[7] = Resource.IDS_STATUS_VALID;
                }
                else
                {
                    int nNotValidAndFailed = 0;
                    for (int i = 0; i < row.Count(); i++)
                    {
                        string validationName = row.ElementAt(i).Field<string>(Resource.IDS_VALIDATION_STATUS);
                        nNotValidAndFailed += validationName.Equals(Resource.IDS_STATUS_NOT_VALID_AND_FAILED) ? 1 : 0;
                    }

                    // First check if all devices failed validation
                    if (nNotValidAndFailed == row.Count())
                    {
                        result[7] = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                    }
                    else if ((nNotValidAndFailed == 0) && (nValidCount == 0))
                    {
                        result[7] = Resource.IDS_STATUS_NOT_VALID;
                    }
                    else if ((nNotValidAndFailed == 0) && (nValidCount != 0))
                    {
                        result[7] = Resource.IDS_STATUS_PARTIAL_VALID;
                    }
                    else
                    {
                        result[7] = Resource.IDS_STATUS_PARTIAL_VALID_AND_FAILED;
                    }
                }

                // A valid group is unchecked unless force validation is on; any other group is
                // checked if at least one of its expanded rows is checked.
                if (((result[7].ToString().Equals(Resource.IDS_STATUS_VALID) && !forceValidation)))
                {
                    result[0] = false;
                }
                else
                {
                    int selectedCount = 0;
                    for (int i = 0; i < row.Count(); i++)
                    {
                        selectedCount += row.ElementAt(i).Field<bool>(Resource.IDS_SELECTED).Equals(true) ? 1 : 0;
                    }

                    result[0] = (selectedCount != 0) ? true : false;
                }

                // Last Validation Date
                int nQnty;
                int.TryParse(result[6].ToString(), out nQnty);

                // The date is shown only when the summed quantity is 1 or less, and it is taken
                // from the first row; for two items of quantity 1 each the total is 2, so the
                // column stays null.
                if (nQnty <= 1)
                {
                    result[8] = row.ElementAt(0).Field<string>(Resource.IDS_LAST_VALIDATION_DATE);
                }

                // add a new row to MemTable
                collapsedDt.LoadDataRow(result, true);
            }

            collapsedDt.AcceptChanges();
        }


        /// <summary>
        /// dt is the expanded table when bExpand is true and the collapsed table otherwise, since
        /// its hidden device column then holds a single item or an item array. Returns false as
        /// soon as the helper reports a cancel, and rows already processed keep their updates;
        /// otherwise returns true.
        /// </summary>
        public bool Validate(bool bExpand, bool bSilent, DataTable dt)
        {
            DataRow[] rows = dt.Select(Resource.IDS_SELECTED + " = true");
            if (rows == null)
            {
                return true;
            }

            // Holds the latest helper result; only the cancel value changes what the method
            // returns.
            ValidateAllHelper.ValidationResults validationResult = ValidateAllHelper.ValidationResults.validFailed;

            if (bExpand)
            {
                foreach (DataRow row in rows)
                {
                    ValidateAllItem validationItem = row[Resource.IDS_HIDDEN_DEVICE] as ValidateAllItem;
                    if (validationItem == null)
                    {
                        continue;
                    }

                    Device device = validationItem.Device;
                    if (device == null)
                    {
                        continue;
                    }

                    // Either success result marks the item and row valid and unchecks the row, so
                    // a repeat run skips it; any other result, cancel included, marks them failed
                    // and leaves the row checked.
                    validationResult = _helper.ValidateDevice(device, bSilent);
                    if ((validationResult == ValidateAllHelper.ValidationResults.validSucceded)
                        || (validationResult == ValidateAllHelper.ValidationResults.validSuccededExpand))
                    {
                        validationItem.ValidationStatus = Resource.IDS_STATUS_VALID;

                        row[Resource.IDS_VALIDATION_STATUS] = Resource.IDS_STATUS_VALID;
                        row[Resource.IDS_SELECTED] = false;
                    }
                    else
                    {
                        validationItem.ValidationStatus = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                        row[Resource.IDS_VALIDATION_STATUS] = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                    }

                    // Abort validation due to Error.
                    if (validationResult == ValidateAllHelper.ValidationResults.validCancelled)
                    {
                        return false;
                    }
                }
            }
            else // Collapsed view
            {
                foreach (DataRow row in rows)
                {
                    // Each collapsed row carries its group's items, and the row becomes valid only
                    // when every item is counted as validated below.
                    object[] validationItems = row[Resource.IDS_HIDDEN_DEVICE] as object[];
                    if ((validationItems == null) || (validationItems.Length == 0))
                    {
                        continue;
                    }

                    int nValidatedCount = 0;
                    for (int i = 0; i < validationItems.Length; i++)
                    {
                        ValidateAllItem validationItem = validationItems[i] as ValidateAllItem;
                        if (validationItem == null)
                        {
                            continue;
                        }
                        Device device = validationItem.Device;
                        if (device == null)
                        {
                            continue;
                        }

                        validationResult = _helper.ValidateDevice(device, bSilent);
                        switch (validationResult)
                        {
                            // A plain success ends the group early: the remaining items go to the
                            // helper's MarkAllDevicesAsValid and are counted as validated, but
                            // only the current item's status is set here. Setting i to the length
                            // ends the for loop once the switch breaks.
                            case ValidateAllHelper.ValidationResults.validSucceded:
                                {
                                    nValidatedCount++;

                                    // we can mark all other devices from this group as valid, 
                                    // because all successful validataion operations must have the same configuration hash code

                                    List<Device> devicesToExclude = new List<Device>();
                                    for (int j = i + 1; j < validationItems.Length; j++)
                                    {
                                        devicesToExclude.Add((validationItems[j] as ValidateAllItem).Device);
                                    }
                                    if (devicesToExclude.Count > 0)
                                    {
                                        _helper.MarkAllDevicesAsValid(devicesToExclude);
                                    }
                                    nValidatedCount += devicesToExclude.Count;

                                    validationItem.ValidationStatus = Resource.IDS_STATUS_VALID;
                                    i = validationItems.Length;
                                    break;
                                }
                            case ValidateAllHelper.ValidationResults.validFailed:
                                {
                                    validationItem.ValidationStatus = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                                    break;
                                }
                            // This success variant counts only the current device, so the loop
                            // goes on to validate the next item.
                            case ValidateAllHelper.ValidationResults.validSuccededExpand:
                                {
                                    nValidatedCount++;
                                    validationItem.ValidationStatus = Resource.IDS_STATUS_VALID;
                                    break;
                                }
                            // Returns at once, before the row's status and check box are updated.
                            case ValidateAllHelper.ValidationResults.validCancelled:
                                {
                                    validationItem.ValidationStatus = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                                    return false;
                                }
                        }
                    }

                    // Items skipped for a null item or device are never counted. Example: three
                    // items where the first fails and the second plainly succeeds give a count of
                    // 2 (the second plus the third), so the row becomes partial valid.
                    if (nValidatedCount == validationItems.Length)
                    {
                        row[Resource.IDS_VALIDATION_STATUS] = Resource.IDS_STATUS_VALID;
                        row[Resource.IDS_SELECTED] = false;
                    }
                    else if (nValidatedCount == 0)
                    {
                        row[Resource.IDS_VALIDATION_STATUS] = Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
                    }
                    else
                    {
                        row[Resource.IDS_VALIDATION_STATUS] = Resource.IDS_STATUS_PARTIAL_VALID;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Clears both tables, has the helper re-collect its items and refills both tables. The
        /// expanded table is then rebuilt from the collapsed one, so each item row takes its
        /// group's check box and aggregated status; in the expanded view the collapsed table is
        /// regrouped from that result.
        /// </summary>
        public void RefreshTables(bool bExpand, ref DataTable expandedDt, ref DataTable collapsedDt)
        {
            expandedDt.Clear();
            collapsedDt.Clear();
            if (_helper != null)
            {
                _helper.ReCreateValidationItems();
            }

            // The return value is not needed here because the collapsed table passed by reference
            // is filled in place.
            FillDeviceDataTablesInternal(ref expandedDt, ref collapsedDt);

            if (bExpand)
            {
                RefreshExpandedDt(collapsedDt, ref expandedDt);

                FillCollapsedDt(expandedDt, ref collapsedDt);
            }
            else
            {
                RefreshExpandedDt(collapsedDt, ref expandedDt);
            }
        }


        /// <summary>
        /// Writes one expanded row per item in each collapsed row's array, in group order, copying
        /// the group's checked flag and status rather than the item's own; rows without an item
        /// array are skipped.
        /// </summary>
        private void RefreshExpandedDt(DataTable collapsedDt, ref DataTable expandedDt)
        {
            expandedDt.Clear();

            foreach (DataRow row in collapsedDt.Rows)
            {
                object[] subRows = row[Resource.IDS_HIDDEN_DEVICE] as object[];
                if (subRows == null || subRows.Length == 0)
                {
                    continue;
                }

                // Each element is cast to ValidateAllItem, the only type FillCollapsedDt stores in
                // these arrays.
                foreach (ValidateAllItem subRow in subRows)
                {
                    expandedDt.Rows.Add(new object[] { row[Resource.IDS_SELECTED],
                                                        subRow,
                                                        subRow.ConfigurationHashCode,
                                                        subRow.DeviceName,
                                                        subRow.Name,
                                                        subRow.VendorName,
                                                        subRow.Quantity,
                                                        row[Resource.IDS_VALIDATION_STATUS],
                                                        subRow.LastValidationDate
                                                      });
                }
            }
        }


        /// <summary>
        /// Defines the nine columns in the order that every positional row array in this class
        /// relies on; columns given no type hold strings, which FillCollapsedDt reads with
        /// Field&lt;string&gt;. The collapsed table is a schema-only Clone, so both tables share
        /// one row layout.
        /// </summary>
        public void CreateDeviceDataTables(ref DataTable expandedDt, ref DataTable collapsedDt)
        {
            // Create the Expanded DataTable
            expandedDt = new DataTable();
            expandedDt.Columns.Add(Resource.IDS_SELECTED, Type.GetType("System.Boolean"));
            expandedDt.Columns.Add(Resource.IDS_HIDDEN_DEVICE, Type.GetType("System.Object"));
            expandedDt.Columns.Add(Resource.IDS_HIDDEN_HASHCODE);
            expandedDt.Columns.Add(Resource.IDS_PART_NUMBER);
            expandedDt.Columns.Add(Resource.IDS_NAME);
            expandedDt.Columns.Add(Resource.IDS_VENDOR);
            expandedDt.Columns.Add(Resource.IDS_QUANTITY, Type.GetType("System.Int32"));
            expandedDt.Columns.Add(Resource.IDS_VALIDATION_STATUS);
            expandedDt.Columns.Add(Resource.IDS_LAST_VALIDATION_DATE);
            expandedDt.AcceptChanges();

            // clone it
            collapsedDt = expandedDt.Clone();
            collapsedDt.AcceptChanges();
        }


        /// <summary>
        /// Maps any non-empty status text to valid, and null or empty text to not valid and failed.
        /// </summary>
        internal string DeviceValidationStatus(string validationAttr)
        {
            if (!string.IsNullOrEmpty(validationAttr))
                return Resource.IDS_STATUS_VALID;
            else
                return Resource.IDS_STATUS_NOT_VALID_AND_FAILED;
        }
    }




}
