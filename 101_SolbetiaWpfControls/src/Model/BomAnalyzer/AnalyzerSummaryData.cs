/*
 * A summary row pairing a module name with its info lines, stored as dependency properties so
 * grids can bind to them. A delegate type is also declared that builds BomAnalyzerData from a
 * sequence of IBaseDevice.
 */
using System.Collections.Generic;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
// ReSharper disable InconsistentNaming

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class AnalyzerSummaryData : DependencyObject
    {
        #region Delegates

        /// <summary>
        /// Signature for a routine that produces the full analysis result from a device list.
        /// </summary>
        public delegate BomAnalyzerData DelegateGetBomAnalyzerData(IEnumerable<IBaseDevice> deviceList);

        #endregion

        #region constractor

        public AnalyzerSummaryData(string moduleName, List<AnalyzerModule> moduleInfo)
        {
            ModuleName = moduleName;
            // A null or empty list is not stored, leaving ModuleInfo at its default of null.
            if (moduleInfo != null && moduleInfo.Count > 0)
                ModuleInfo = moduleInfo;
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty ModuleNameProperty =
            DependencyProperty.Register("ModuleName", typeof(string), typeof(AnalyzerSummaryData));

        public static readonly DependencyProperty ModuleInfoProperty =
            DependencyProperty.Register("ModuleInfo", typeof(List<AnalyzerModule>), typeof(AnalyzerSummaryData));

        #endregion

        #region Properties

        /// <summary>
        /// Marked with the Accessibility attribute as ReadOnly, as is ModuleInfo.
        /// </summary>
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string ModuleName
        {
            get { return (string)GetValue(ModuleNameProperty); }
            set { SetValue(ModuleNameProperty, value); }
        }

        [Accessibility(AccessibilityEnum.ReadOnly)]
        public List<AnalyzerModule> ModuleInfo
        {
            get { return (List<AnalyzerModule>)GetValue(ModuleInfoProperty); }
            set { SetValue(ModuleInfoProperty, value); }
        }

        #endregion
    }
}
