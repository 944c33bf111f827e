/*
 * Holds one column's visibility, label, width and position for a column-chooser list, and persists
 * the whole list as XML in the user's roaming ApplicationData folder. Ticking or unticking
 * IsChecked sets Width to MainWindow.COLUMN_WIDTH or 0 and then raises UpdateColumn so the owner
 * can refresh that column. SaveColumnInfo writes the list, and GetColumnsInfo reads it back
 * through LoadColumnInfo; both read paths return null instead of throwing when the file is absent
 * or cannot be read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalreTix;
using JalreTix.interfaces;

namespace CcwServices.ViewModels
{
    [Serializable()]
    public class ComboColumnNameViewModel : ViewModelBase
    {
        /// <summary>
        /// Relative folder that SaveColumnInfo and GetColumnsInfo both join onto the
        /// ApplicationData root, with FILE_NAME placed inside it, so the two must stay in step.
        /// </summary>
        static readonly string FILE_PATH = @"Solbetia\DesignXpert\CCW\Services\";
        static readonly string FILE_NAME = "ColumnsInfo.xml";

        private string _resourceName;
        private bool _isChecked;
        private string _displayName;
        private double _width;
        private int _index;

        /// <summary>
        /// Raised only by the IsChecked setter, after Width and the IsChecked notification have
        /// been updated, so handlers already see the final width.
        /// </summary>
        public event EventHandler UpdateColumn;

        private static ILogger _log = ElterixLogger.Instance.DefaultLogger;

        public string ResourceName
        {
            get { return _resourceName; }
            set
            {
                if (_resourceName != value)
                {
                    _resourceName = value;
                    this.RaisePropertyChanged(() => this.ResourceName);
                }
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    this.RaisePropertyChanged(() => this.DisplayName);
                }
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    // Unchecking hides the column with zero width; checking always restores the
                    // fixed MainWindow.COLUMN_WIDTH, not the width the column had before. When XML
                    // loading assigns IsChecked, this adjustment runs too.
                    if (!_isChecked)
                    {
                        Width = 0;
                    }
                    else
                    {
                        Width = MainWindow.COLUMN_WIDTH;
                    }
                    this.RaisePropertyChanged(() => this.IsChecked);
                    if (this.UpdateColumn != null)
                        this.UpdateColumn(this, EventArgs.Empty);
                }
            }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    this.RaisePropertyChanged(() => this.Width);
                }
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    this.RaisePropertyChanged(() => this.Index);
                }
            }
        }


        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create items while loading;
        /// the field is assigned directly, so no Width change or UpdateColumn event happens here.
        /// </summary>
        public ComboColumnNameViewModel()
        {
            _isChecked = false;
        }

        /// <summary>
        /// Overwrites the saved file, since FileMode.Create truncates an existing one. The argument
        /// must really be an ObservableCollection&lt;ComboColumnNameViewModel&gt;, because the
        /// serializer is built for that type. Open and write errors are only logged, but directory
        /// creation runs before the try, so its exceptions reach the caller.
        /// </summary>
        public static void SaveColumnInfo(IEnumerable<ComboColumnNameViewModel> infoCollection)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ObservableCollection<ComboColumnNameViewModel>));
            var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var parentFolder = Path.Combine(path, FILE_PATH);
            Directory.CreateDirectory(parentFolder);
            var destination = Path.Combine(parentFolder, FILE_NAME);
            try
            {
                _log.WriteDebug("Start save columns info");
                using (FileStream fs = File.Open(destination, FileMode.Create))
                {
                    xs.Serialize(fs, infoCollection);
                }
            }
            catch (Exception ex)
            {
                _log.WriteError("Save columns failed", ex);
            }
        }

        /// <summary>
        /// Returns null both when opening or parsing throws (after logging) and when the root
        /// object is not the expected collection type, through the as cast. FileShare.Read lets
        /// other readers keep the file open meanwhile.
        /// </summary>
        private static ObservableCollection<ComboColumnNameViewModel> LoadColumnInfo(string path)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ObservableCollection<ComboColumnNameViewModel>));
            try
            {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return xs.Deserialize(fs) as ObservableCollection<ComboColumnNameViewModel>;
                }
            }
            catch (Exception ex)
            {
                _log.WriteError("Load columns info failed", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the same path as SaveColumnInfo and returns null without logging when the file
        /// does not exist, so a null result means either that nothing was saved or that loading
        /// failed.
        /// </summary>
        public static ObservableCollection<ComboColumnNameViewModel> GetColumnsInfo()
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var destination = Path.Combine(Path.Combine(path, FILE_PATH), FILE_NAME);
            if (!File.Exists(destination))
                return null;
            return LoadColumnInfo(destination);
        }
    }
}
