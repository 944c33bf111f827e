/*
 * Static helpers for WPF screens. They show Windows Forms message and file dialogs, read
 * report-template settings from XmlConfigurationManager, log errors, format byte counts, find the
 * window bound to a view model, trim grid column menus, and measure the space left for a grid's
 * last column. None of the methods keep state or call one another.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Resources;
using JalreTix;
using ZenraFen;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Application;

namespace Solbetia.WpfControls.Utils
{
    public class Utils
    {
        public static DialogResult ShowMessageYesNo(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns true only when the open-as-default flag reads "true" in any letter case and the
        /// configured path names an existing file. When the flag is off, the ref argument keeps its
        /// passed value. Otherwise it receives whatever is configured, even a missing file's path,
        /// so callers should rely on the return value and not the string.
        /// </summary>
        public static bool OpenDefaultTemplate(ref string defaultTemplate)
        {
            string openAsDefault;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.REPORT_NAME_FORMAT, CONFIGURATION_PARAMS.OPEN_TEMPLATE_AS_DEFAULT, out openAsDefault);
            if (openAsDefault == null || !openAsDefault.ToLower().Equals("true"))
                return false;

            // try to get the default template
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.REPORT_NAME_FORMAT, CONFIGURATION_PARAMS.DEFAULT_TEMPLATE_PATH, out defaultTemplate);
            return (!string.IsNullOrEmpty(defaultTemplate) && File.Exists(defaultTemplate));
        }

        /// <summary>
        /// Unlike OpenDefaultTemplate, this does not check that the file exists. It returns the
        /// configured path when the flag is "true" in any case, and an empty string otherwise.
        /// </summary>
        public static string GetDefaultTemplatePath()
        {
            string defaultTemplate, openAsDefault;
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.REPORT_NAME_FORMAT, CONFIGURATION_PARAMS.DEFAULT_TEMPLATE_PATH, out defaultTemplate);
            XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.REPORT_NAME_FORMAT, CONFIGURATION_PARAMS.OPEN_TEMPLATE_AS_DEFAULT, out openAsDefault);
            if (openAsDefault == null || !openAsDefault.Equals("true", StringComparison.OrdinalIgnoreCase))
                defaultTemplate = string.Empty;

            return defaultTemplate;
        }


        /// <summary>
        /// Always logs errMsg and always returns false, so a caller can log and fail in one
        /// statement with return ErrMessage(...). The message box appears only when bShowMsg is set
        /// and the text is not empty.
        /// </summary>
        public static bool ErrMessage(string errMsg, bool bShowMsg = false)
        {
            if (!string.IsNullOrEmpty(errMsg) & bShowMsg)
                MessageBox.Show(errMsg, Resource.IDS_VALIDATE_CAPTION);

            ElterixLogger.Instance.DefaultLogger.WriteError(errMsg);

            return false;
        }

        /// <summary>
        /// Compares each open window's DataContext with obj using object.Equals and returns null
        /// when none matches.
        /// </summary>
        public static Window GetWindowForVm(object obj)
        {
            var windows = Application.Current.Windows;
            return windows.Cast<Window>().FirstOrDefault(window => Equals(window.DataContext, obj));
        }

        /// <summary>
        /// Returns true when the typed text holds any character outside 0-9. For example, "12"
        /// gives false and "1a" gives true.
        /// </summary>
        internal static bool NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex nonNumericRegex = new System.Text.RegularExpressions.Regex(@"[^0-9]+");
            return nonNumericRegex.IsMatch(e.Text);
        }

        /// <summary>
        /// Scales by powers of 1024 and rounds to two decimals. For example, "1536" gives "1.5 KB"
        /// and "1048576" gives "1 MB". Text that does not parse as a double comes back unchanged.
        /// </summary>
        internal static string ToFileSize(string source)
        {
            double res;
            if (!double.TryParse(source, out res))
                return source;

            if (res >= Math.Pow(1024, 3))
            {
                return $"{Math.Round(res / Math.Pow(1024, 3), 2)} GB";
            }
            else if (res >= Math.Pow(1024, 2))
            {
                return $"{Math.Round(res / Math.Pow(1024, 2), 2)} MB";
            }
            else if (res >= 1024)
            {
                return $"{Math.Round(res / 1024, 2)} KB";
            }
            return $"{res} Bytes";
        }


        internal static bool SelectFolder(ref string folderPath)
        {
            return DXUtils.OpenDirectoryBrowser(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "File Attachment", ref folderPath);
        }

        /// <summary>
        /// The ref argument is written only when the user confirms with OK. On cancel it keeps its
        /// earlier value and the method returns false.
        /// </summary>
        internal static bool BrowseFile(ref string filePath)
        {
            System.Windows.Forms.OpenFileDialog browse = new System.Windows.Forms.OpenFileDialog()
            {
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
            };

            if (!browse.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
                return false;

            filePath = browse.FileName;
            return true;
        }


        /// <summary>
        /// Acts only on column-header menus. Items whose Name lacks the case-sensitive text "Sort"
        /// are hidden, not removed.
        /// </summary>
        public static void KeepSortOnlyMenus(GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                foreach (BarItem item in e.Items)
                {
                    if (!item.Name.Contains("Sort"))
                    {
                        item.IsVisible = false;
                    }
                }
            }
        }

        public static void HideAllMenus(GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                foreach (BarItem item in e.Items)
                {
                    item.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Sums the actual widths of every column except the last, skipping NaN, then subtracts
        /// that sum and the indicator width from the grid width. Example: a 500-wide grid with
        /// columns of 100 and 150 and a 20-wide indicator leaves 230.
        /// </summary>
        public static double CalculateLastColumnWidth(ElterixGridControl g)
        {
            double widthOfAllColumns = 0;
            for (int i = 0; i < g.Columns.Count - 1; i++)
            {
                if (!double.IsNaN(g.Columns[i].ActualWidth))
                    widthOfAllColumns += g.Columns[i].ActualWidth;
            }
            // The view must be a ElterixTableView; any other view makes the cast fail.
            return g.ActualWidth - widthOfAllColumns - ((TableView)(g.View as ElterixTableView)).IndicatorWidth;
        }

        public static void FixLastColumnWidth(ElterixGridControl g)
        {
        }
    }
}
