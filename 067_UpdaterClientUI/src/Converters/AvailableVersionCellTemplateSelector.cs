/*
 * Picks the DataTemplate a DevExpress grid cell uses: rows whose VersionInfoVm reports
 * HasAvailableCRs get ComboCellTemplate, other VersionInfoVm rows get RegularCellTemplate, and
 * anything else falls back to the base selector. Both templates come from the two public
 * properties.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using log4net;
using UpdaterClientUI.ViewModels;

namespace UpdaterClientUI.Converters
{
    public class AvailableVersionCellTemplateSelector : DataTemplateSelector
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DataTemplate RegularCellTemplate { get; set; }

        public DataTemplate ComboCellTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                // The designer always gets ComboCellTemplate, without looking at the item.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return ComboCellTemplate;
                }

                // A hard cast, so an item of another type throws, and the catch logs it before
                // falling back to the base selector. A null item passes the cast and also falls
                // through.
                var cellData = (GridCellData)item;
                if (cellData != null)
                {
                    var versionInfo = cellData.RowData.Row as VersionInfoVm;
                    if (versionInfo != null)
                    {
                        if (versionInfo.HasAvailableCRs)
                        {
                            return ComboCellTemplate;
                        }

                        return RegularCellTemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }

            // If we can't figure out which cell template in use, go back to the default method
            return base.SelectTemplate(item, container);
        }
    }
}
