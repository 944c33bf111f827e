/*
 * Shows a modal grid where the user picks which project files go to the cloud: the project file,
 * one Excel report, user-added Excel templates and the project's drawings, each with an editable
 * comment. GetDialog keeps one static instance and rebuilds it when the project, its drawings or
 * the unchecked templates have changed. Building reads the system XML plus three project
 * attributes written by the previous save. Each mapped row is tied to its DXFile through the row
 * index kept in a hidden id cell, while user templates are tracked by lower-cased path. Save
 * Settings writes selection and comments back as XML attributes and saves the project; callers
 * then read FilesToUpload, the counts or SyncInfo.
 */
#region Namespaces 

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JalreTix;
using DaldeTix;
using QuaraVo.interfaces;
using RenveRix.common.interfaces;
using static RenveRix.common.xml.DxToSystem;

using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.SyncInfo;
using System.Runtime.InteropServices;
using RalnoTor;
using QuaraVo.ui;
using System.Xml;
using DravoVex.Client;

#endregion

namespace PrineRia
{
    public partial class FilesUploadDialogDravoVex : Form, IUploadFilesDialog
    {
        #region Members
        /// <summary>
        /// Type and description shown for user templates and BOM reports; BOM_TYPE is also what
        /// GetFileType returns for Excel and Word reports, and SetIcon compares against it to pick
        /// the template icon.
        /// </summary>
        const string BOM_DESCRIPTION = "BOM templates (.xlt) generate up-to-date BOMs when you save your project to the cloud";
        const string BOM_TYPE = "Solbetia DesignXpert BOM Template";

        /// <summary>
        /// DRAWINGS_TYPE doubles as the marker for drawing rows: FilesToUpload, NumSelectedFiles
        /// and CheckIsRowOfDrawingSelected recognise drawings by this exact string in the option
        /// type or the type cell.
        /// </summary>
        const string DRAWINGS_DESCRIPTION = "A drawing represents a graphical layout of your equipment";
        const string DRAWINGS_TYPE = "Solbetia DesignXpert Drawing";

        /// <summary>
        /// Shown in place of the raw "Project File" type when AddRowToGrid builds the project row.
        /// </summary>
        const string DESIGN_XPERT_PROJECT_TYPE = "Solbetia DesignXpert Project";
        const string DESIGN_XPERT_PROJECT_DESCRIPTION = "The project file maintains your design progress in DesignXpert";

        /// <summary>
        /// Project file name the current instance was built for; GetDialog compares the next
        /// model's project file name with it, case-sensitively, to decide whether the cached dialog
        /// can be reused.
        /// </summary>
        static string _currentProjectName = "";       
        /// <summary>
        /// The single cached dialog; it is replaced, and in this code never reset to null, whenever
        /// a rebuild is needed.
        /// </summary>
        static FilesUploadDialogDravoVex _Me = null;
        /// <summary>
        /// Guards GetDialog so concurrent callers cannot each build and publish a different
        /// instance.
        /// </summary>
        static object _lock = new object();

        /// <summary>
        /// Lower-cased full path of each user-added template mapped to its row index. A row's path
        /// being a key here is how template rows are recognised in the counts, comments and save
        /// code; adding the same path twice throws.
        /// </summary>
        Dictionary<string, int> _auxTemplatesRowIndex = new Dictionary<string, int>();
        /// <summary>
        /// Row id (the index at insertion, also kept in the hidden id cell) to the DXFile behind
        /// that row. Every row except user templates has an entry, which is how FilesToUpload tells
        /// the two kinds apart.
        /// </summary>
        Dictionary<int, DXFile> _rowIdToDxFile = new Dictionary<int, DXFile>();

        /// <summary>
        /// Snapshot of the project's drawings taken when the drawing rows were built;
        /// CompareDrawings checks the project against it and SaveDrawingState walks it. Stays null
        /// if the system XML has no DesignHtmlReport entry.
        /// </summary>
        List<RenveRix.common.DrawingItem> _drawings;

        /// <summary>
        /// Static, so building any instance replaces the model every instance reads, including the
        /// one CompareDrawings uses on the cached dialog.
        /// </summary>
        static FilesUploadDialogModel _model;
        RenveRix.common.interfaces.IECM _iECM;
        /// <summary>
        /// Set by Save &amp; Upload after the settings are saved; GetDialog clears it whenever it
        /// hands back an existing instance, so callers read it after the dialog closes to decide
        /// whether to upload.
        /// </summary>
        internal bool RunUpload;

       
        #endregion

        #region Singleton

        /// <summary>
        /// Reuse order: build when nothing is cached; otherwise a different project file name, then
        /// a changed drawing list (checked against the previously stored model, since the new one
        /// is only stored by a rebuild), each force a fresh instance.
        /// RemoveUnSelectedAuxiliaryFiles then runs on whichever instance is current and may
        /// replace it once more, which is why the result is read from _Me only at the end.
        /// </summary>
        public static FilesUploadDialogDravoVex GetDialog(RenveRix.common.interfaces.IECM iECM, QuaraVo.ui.FilesUploadDialogModel model)
        {
            lock (_lock)
            {
                if (_Me == null)
                {
                    _Me = new FilesUploadDialogDravoVex(iECM, model);
                }
                else
                {
                    // Cleared only on reuse; a newly built instance starts with the default false.
                    _Me.RunUpload = false;

                    //different project name -> new
                    if (String.Compare(model._context.Project.ProjectFile.Name, _currentProjectName) != 0)
                    {
                        _Me = new FilesUploadDialogDravoVex(iECM, model);
                    }
                    //same project, drawings changed -> new
                    else if (!_Me.CompareDrawings())
                    {
                        _Me = new FilesUploadDialogDravoVex(iECM, model);
                    }
                    _Me.RemoveUnSelectedAuxiliaryFiles(iECM, model);

                }
                return _Me;
            }
        }

        /// <summary>
        /// Looks for any template row the user left unchecked. For each tracked path it takes the
        /// file name ("C:\t\a.xlt" gives "a.xlt"), finds a row whose path ends in "\a.xlt" ignoring
        /// case, and tests cell 0 of the template's own stored row for a value that reads "false"
        /// once lower-cased. One hit is enough to rebuild the whole dialog from the project, where
        /// only checked templates were saved, so unchecked ones drop out.
        /// </summary>
        private void RemoveUnSelectedAuxiliaryFiles(RenveRix.common.interfaces.IECM iECM, FilesUploadDialogModel model)
        {
            int x = -1;
            foreach (string bomPath in _auxTemplatesRowIndex.Keys)
            {
                string[] bomPathSplitted = bomPath.Split('\\');
                string bomName = bomPathSplitted[bomPathSplitted.Length - 1];
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {                    
                    if (row.Cells[ColumnFilePath.Name].Value != null &&  row.Cells[ColumnFilePath.Name].Value.ToString().ToLower().EndsWith("\\" + bomName.ToLower())
                    && dataGridView1.Rows[_auxTemplatesRowIndex[bomPath]].Cells[0].Value.ToString().ToLower() == "false")
                    {
                        // Only whether some row matched matters; the break leaves just the inner
                        // row scan, and the remaining templates are still scanned.
                        x = row.Index;
                        break;
                    }
                }
            }
            if (x != -1)
            {                  
                // Assigns the static field directly; GetDialog returns _Me after this call, so the
                // caller receives the rebuilt dialog.
                _Me = new FilesUploadDialogDravoVex(iECM, model);                           
            }            
        }

        /// <summary>
        /// True only when the project's current drawings match the snapshot in count and every
        /// snapshot id is still present with the same name; a rename, an addition or a removal all
        /// return false. Reads the project through the static _model.
        /// </summary>
        private bool CompareDrawings()
        {
            List<DrawingItem> di = _model._context.Project.GetDrawings();

            if (di.Count != _drawings.Count)
            {
                return false;
            }

            foreach (DrawingItem item in _drawings)
            {
                if (!di.Exists(x => x.Id == item.Id))
                {
                    return false;
                }

                if (di.First(x => x.Id == item.Id).Name != item.Name)
                {
                    return false;
                }

            }

            return true;

        }
        /// <summary>
        /// Builds a complete dialog: designer controls, then an extra image column named
        /// ColumnIcon, then the header checkbox, then Init fills the rows. The icon column is
        /// appended after the hidden id column in the collection, but DisplayIndex 1 shows it right
        /// after the checkbox; SetIcon finds it by name.
        /// </summary>
        private FilesUploadDialogDravoVex(RenveRix.common.interfaces.IECM iECM, QuaraVo.ui.FilesUploadDialogModel model)
        {
            InitializeComponent();
            DataGridViewImageColumn dataGridViewIcon = new DataGridViewImageColumn();
            dataGridViewIcon.HeaderText = "";
            dataGridViewIcon.Image = null;
            dataGridViewIcon.Name = "ColumnIcon";
            dataGridViewIcon.ImageLayout = DataGridViewImageCellLayout.Normal;
            dataGridViewIcon.Width = 16;
            dataGridViewIcon.FillWeight = 16;
            dataGridViewIcon.DisplayIndex = 1;

            dataGridView1.Columns.Add(dataGridViewIcon);

            _iECM = iECM;
            // Code elsewhere writes plain bools into this column, so every reader goes through
            // Convert.ToBoolean, which turns both bools and these 1/0 values into a bool.
            this. ColumnSelectFile.TrueValue = 1;
            this.ColumnSelectFile.FalseValue = 0;

            // Placed before any rows exist; the header checkbox is a separate control laid over
            // the grid, not a grid cell.
            show_chkBox();
            this. Init(model, iECM);
        }

        /// <summary>
        /// Stores the model in the shared static field and records the project file name GetDialog
        /// checks next time; both must be set before AddFilesToDialog, which reads them while
        /// filling the grid.
        /// </summary>
        public void Init(FilesUploadDialogModel model, RenveRix.common.interfaces.IECM iECM)
        {
            this._iECM = iECM;
            _model = model;
            _currentProjectName = _model._context.Project.ProjectFile.Name;

            this.Text = "File Selection";
            AddFilesToDialog();

            ToolTip buttonToolTip = new ToolTip();
            buttonToolTip.SetToolTip(buttonAddFile, "Allows you to add your own BOM templates, which generate updated BOMs on every upload");
            buttonToolTip.SetToolTip(buttonSetUploadFiels, "Select the files you want to save to Solbetia Cloud for this project");
            buttonToolTip.SetToolTip(buttonSaveAndUpload, "Select the files you want to save to Solbetia Cloud for this project and save your project to Solbetia Cloud");

        }

        #endregion

        #region IFilesUploadDialog  Implemantation

        /// <summary>
        /// Lighter construction: sets the model, connector and window title only. It adds no icon
        /// column, no header checkbox and no rows, and does not record the project name used by
        /// GetDialog.
        /// </summary>
        public FilesUploadDialogDravoVex(QuaraVo.ui.FilesUploadDialogModel model, RenveRix.common.interfaces.IECM iECM)
        {
            InitializeComponent();
            this.ColumnSelectFile.TrueValue = 1;
            this.ColumnSelectFile.FalseValue = 0;
            _model = model;
            _iECM = iECM;
            this.Text = string.Format("Solbetia adapter for {0}", _model.CloudSystemName);
        }

        /// <summary>
        /// Returns a dictionary with the lower-cased file name as key, and a flag for whether it's selected or not as the value.
        /// The dictionary contains the list of files selected for the last upload to DravoVex
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, bool> GetLastSelectedFiles()
        {
            ECMXml x = new ECMXml(_model._context.SystemXmlPath);
            var dic = new Dictionary<string, bool>();

            // The cast means _iECM must be a DravoVexECMImpl. Every attribute lookup in this
            // class depends on that.
            string encodedDrawingsState = _model._context.Project.GetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, (_iECM as DravoVexECMImpl).DrawingsStateAttribute);
            // An empty or missing attribute means nothing was saved yet; callers then default
            // every row to checked.
            if (!string.IsNullOrEmpty(encodedDrawingsState))
            {
                // load the XML contained in the attribute
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(encodedDrawingsState);

                // step through the nodes adding them to the dictionary
                foreach (XmlNode rootNode in doc.DocumentElement.SelectNodes("//drawing"))
                {
                    // The //drawing XPath matches drawings at any depth, so the nested tree
                    // written by AppendDrawing is read back as a flat list.
                    string drawingId = rootNode.Attributes["id"].InnerText;
                    // AppendDrawing writes bool.ToString(), that is "True" or "False", while
                    // SaveSelectedFilesComments writes lower case; lower-casing accepts both.
                    bool selected = (rootNode.Attributes["isSelected"].InnerText.ToLower() == "true");

                    // infer the drawing file name from its id
                    string fileName = DrawingsHelper.GetDrawingName(drawingId, doc);
                    // Keys are lower-cased names; two drawings resolving to the same name make Add
                    // throw.
                    dic.Add(fileName.ToLower(), selected);
                }

            }

            // repeat for files other than drawings
            encodedDrawingsState = _model._context.Project.GetAttributeValue(
                (_iECM as DravoVexECMImpl).CloudGroupAttrName,
                (_iECM as DravoVexECMImpl).SelectedMandatoryFilesAttrName);
            
            // The selected-files list covers every mapped row, drawings included; entries already
            // added from the drawings state win because duplicates are skipped here.
            if (!string.IsNullOrEmpty(encodedDrawingsState))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(encodedDrawingsState);
                var fileNodes = doc.DocumentElement
                    .GetElementsByTagName("file");

                // step through the nodes adding them to the dictionary
                foreach (XmlElement node in fileNodes)
                {
                    if (!dic.ContainsKey(node.Attributes["name"].InnerText.ToLower()))
                        dic.Add(
                        node.Attributes["name"].InnerText.ToLower(),
                        (node.Attributes["isSelected"].InnerText.ToLower() == "true"));
                }
               
            }

            return dic;
        }

        /// <summary>
        /// Row order is fixed here and becomes each row's id: the project file first, then only the
        /// first Excel Report entry, then the saved user templates in name order, then the drawing
        /// rows if the system XML lists a DesignHtmlReport entry. Entries are matched on their
        /// first option only.
        /// </summary>
        private void AddFilesToDialog()
        {
            //add the project
            ECMXml x = new ECMXml(_model._context.SystemXmlPath);
            

            //retrieve the drawings visibility settings at the last upload
            var lastSelectionDict = GetLastSelectedFiles();

            // Identified by its first option key; this row ignores the remembered selection and
            // starts checked unless its show mode is Default.
            DXFile dxProjectFile = x.DxToECM.DxFiles.Find(x1 => x1.Options.First().Key == "Project File");
            AddFile(dxProjectFile);

            //add all other files (pass the "isSelected" value from the last upload
            if (x.DxToECM.DxFiles.Exists(x1 => x1.Options.First().Value.Type == "Excel Report"))
            {
                DXFile DxFileBomsData = x.DxToECM.DxFiles.Find(x1 => x1.Options.First().Value.Type == "Excel Report");

                bool isselected = true;
                // The remembered selection is looked up by the report's lower-cased template path;
                // with no saved state or no entry the row stays checked.
                if (lastSelectionDict.Count > 0)
                {
                    if (lastSelectionDict.Keys.Contains(DxFileBomsData.Options.First().Value.Template.ToLower()))
                        isselected = lastSelectionDict[DxFileBomsData.Options.First().Value.Template.ToLower()];
                }
                
                AddFile(DxFileBomsData, isselected);
            }
            
            AddAuxiliaryFiles();

            // The DesignHtmlReport entry is not a row itself; AddFile expands it into one row per
            // drawing.
            if (x.DxToECM.DxFiles.Exists(x1 => x1.Options.First().Value.Template == "DesignHtmlReport"))
                AddFile(x.DxToECM.DxFiles.Find(x1 => x1.Options.First().Value.Template == "DesignHtmlReport"));            
        }

        private void AddFilesToDialog_old()
        {
            //add the project
            ECMXml x = new ECMXml(_model._context.SystemXmlPath);

            var lastSelectionDict = GetLastSelectedFiles();
            
            foreach (DXFile item in x.DxToECM.DxFiles)
            {
                if (item.Hidden == false)
                {
                    bool isselected = true;
                    if (lastSelectionDict.Count > 0)
                    {
                        if (lastSelectionDict.Keys.Contains(item.Options.First().Value.Template.ToLower()))
                            isselected = lastSelectionDict[item.Options.First().Value.Template.ToLower()];
                    }

                    AddFile(item, isselected);
                }
            }          

            AddAuxiliaryFiles();
        }

        /// <summary>
        /// Comments arrive base64-encoded, the form SaveSelectedFilesComments and
        /// SaveAuxiliaryInfoInProject store them in, and are decoded before display. "Project File"
        /// and the two raw report names become the project and BOM types with fixed descriptions;
        /// other values, such as BOM_TYPE from GetFileType, keep the description the caller passed.
        /// </summary>
        private int AddRowToGrid(bool checkBoxSelected, string fileName, string filePath, string fileType, string fileDescription, string fileComment)
        {
            fileComment = RenveRix.common.Helper.Instance.DecodeFrom64(fileComment);
            DataGridViewRow row = new DataGridViewRow();

            if (fileType == "Project File")
            {
                fileType = DESIGN_XPERT_PROJECT_TYPE;
                fileDescription = DESIGN_XPERT_PROJECT_DESCRIPTION;
            }
            else if (fileType == "Excel Report" || fileType == "Solbetia DesignXpert Bill of Material (BOM)")
            {
                fileType = BOM_TYPE;
                fileDescription = BOM_DESCRIPTION;
            }
            else if (fileType == DRAWINGS_TYPE)
            {
                fileType = DRAWINGS_TYPE;
                fileDescription = DRAWINGS_DESCRIPTION;
            }
          
            // Cells 0 to 4 are added by position, so their order must match the designer's column
            // order: select, name, type, description, comment. The path, id and icon cells are
            // reached by column name once the row is in the grid.
            DataGridViewCheckBoxCell checkBox = new DataGridViewCheckBoxCell();
            checkBox.Value = checkBoxSelected;
                       
            row.Cells.Add(checkBox);

            DataGridViewTextBoxCell fileNameCell = new DataGridViewTextBoxCell();
            fileNameCell.Value = fileName;
            row.Cells.Add(fileNameCell);

            DataGridViewTextBoxCell fileTypeCell = new DataGridViewTextBoxCell();
            fileTypeCell.Value = fileType;
            row.Cells.Add(fileTypeCell);

            DataGridViewTextBoxCell fileDescCell = new DataGridViewTextBoxCell();
            fileDescCell.Value = fileDescription;
            row.Cells.Add(fileDescCell);

            DataGridViewTextBoxCell commelent = new DataGridViewTextBoxCell();
            commelent.Value = fileComment;
            row.Cells.Add(commelent);

            int rowIndex = dataGridView1.Rows.Add(row);
            dataGridView1.Rows[rowIndex].Cells[ColumnFilePath.Name].Value = filePath;
            // The id is the index at insertion time, kept as text in the hidden ColumnId cell;
            // lookups in _rowIdToDxFile parse it back.
            dataGridView1.Rows[rowIndex].Cells[ColumnId.Name].Value = rowIndex.ToString();
           return rowIndex;
        }

        /// <summary>
        /// An entry whose template is DesignHtmlReport is replaced by drawing rows: the drawing
        /// list is snapshotted into _drawings, walked from the roots, and collected into a
        /// SortedDictionary keyed by drawing name, so rows come out in name order rather than tree
        /// order. Each drawing row carries its drawing id as the row tag.
        /// </summary>
        public void AddFile(DXFile dxFile, bool isSelected = true)
        {
            if (dxFile.Options.First().Value.Template == "DesignHtmlReport")
            {
                _drawings = _model._context.Project.GetDrawings();
                List<DrawingItem> all = _model._context.Project.GetDrawings();
                List<DrawingItem> firstlevel = all.FindAll(x => x.Parent == null).ToList();
                SortedDictionary<string, DrawingGridItem> ret = new SortedDictionary<string, DrawingGridItem>();
                AddDrawingsToGrid(firstlevel, all, ref ret);
                foreach (string key in ret.Keys)
                {
                    DrawingGridItem item = ret[key];
                    InnerAddFile(item.DXFile, item.IsSelected, item.Id);
                }               
            }
            else
            {
                InnerAddFile(dxFile, isSelected);
            }
        }

        /// <summary>
        /// Holds one drawing's DXFile, remembered selection and id between collection and row
        /// insertion.
        /// </summary>
        internal struct DrawingGridItem
        {
            internal DXFile DXFile;
            internal bool IsSelected;
            internal int Id;
        }

        /// <summary>
        /// Add the drawings to the grid
        /// </summary>
        /// <param name="drawingToAdd"></param>
        /// <param name="allDrawings"></param>
        private void AddDrawingsToGrid(List<DrawingItem> drawingToAdd, List<DrawingItem> allDrawings, ref SortedDictionary<string,DrawingGridItem> drawingGridItems)
        {
            //retrieve the drawings visibility settings at the last upload
            var lastSelectionDict = GetLastSelectedFiles();

            // The saved selection is re-read on every level of the recursion. Each drawing becomes
            // a DXFile of its own, named by DrawingsHelper, marked Optional so the user may toggle
            // it, and mapped to upload the DesignHtmlReport output.
            foreach (DrawingItem drawing in drawingToAdd)
            {
                DXFile dxFile = new DXFile();
                DXFile.Option dxOption = new DXFile.Option();
                dxOption.Template = DrawingsHelper.GetDrawingName(drawing);
                dxOption.Type = DRAWINGS_TYPE;
                dxOption.Description = DRAWINGS_DESCRIPTION;
                dxFile.ShowMode = RenveRix.common.Consts.ShowMode.Optional;
                dxFile.Options.Add(dxOption.Template, dxOption);

                DXFile.ObjectMapping map = new DXFile.ObjectMapping();
                map.Action = RenveRix.common.Consts.Xml.Action.UploadFile;
                map.Calc = RenveRix.common.Consts.Xml.Calc.DesignHtmlReport;
                dxFile.Mapping = map;

                // Checked by default; a saved entry under the lower-cased drawing name overrides
                // that.
                bool isselected = true;
                if (lastSelectionDict.Count > 0)
                {
                    if (lastSelectionDict.ContainsKey(dxOption.Template.ToLower()))
                        isselected = lastSelectionDict[dxOption.Template.ToLower()];
                }

                // Keyed by drawing name, so two drawings with the same name make Add throw.
                drawingGridItems.Add(dxOption.Template, new DrawingGridItem() { DXFile = dxFile, Id = drawing.Id, IsSelected = isselected });
                // Children are found by parent id and added depth first, all into the same
                // dictionary.
                List<DrawingItem> children = allDrawings.FindAll(x => x.Parent != null && x.Parent.Id == drawing.Id);
                if (children.Count > 0)
                {
                    AddDrawingsToGrid(children, allDrawings, ref drawingGridItems);
                }
            }
        }

        /// <summary>
        /// Adds one row and links it to its DXFile through the row index. tagInfo carries a drawing
        /// id. Mandatory rows, and for an ECM connector the project file row, get the "hideCheckbox" tag
        /// instead. That replaces any tagInfo and makes the Paint handler draw a disabled checked
        /// box over the cell.
        /// </summary>
        private void InnerAddFile(DXFile dxFile, bool isSelected = true, object tagInfo = null)
        {
            DataGridViewRow row = new DataGridViewRow();
            bool ischeckBoxSelected = isSelected;

            string fileName = GetFileName(dxFile);
            string fileType = GetFileType(dxFile);            
            string filePath = GetFilePath(dxFile);
            string fileDescription = dxFile.Options.First().Value.Description;
            string fileComment = GetFileComment(dxFile);
            // A comment saved in the selected-files attribute wins over the one in the system XML;
            // whichever is used is decoded in AddRowToGrid.
            string newComment = !string.IsNullOrEmpty(fileComment) ? fileComment : dxFile.Comment;

            int rowindex = AddRowToGrid(ischeckBoxSelected, fileName, filePath, fileType, fileDescription, newComment);
            row = dataGridView1.Rows[rowindex];

            if (tagInfo != null)
                row.Tag = tagInfo;

            // Every row added through here gets a map entry; user-template rows never do.
            _rowIdToDxFile.Add(rowindex, dxFile);

            bool isSelectedProjectSet = false;
            if (_model.ConnectorType == RenveRix.common.Consts.ConnectorType.ECM)
            {
                if (dxFile.GetOption(0).Type == BaseXml.ProjectFileTypeName)
                {
                    isSelectedProjectSet = true;
                }
            }

            if (dxFile.ShowMode == RenveRix.common.Consts.ShowMode.Mandatory || isSelectedProjectSet)
            {
                row.Cells[ColumnSelectFile.Name].ReadOnly = true;
                row.Cells[ColumnSelectFile.Name].Style.ForeColor = Color.Gray;
                dataGridView1.Rows[rowindex].Tag = "hideCheckbox";
            }
            else if (dxFile.ShowMode == RenveRix.common.Consts.ShowMode.Optional)
            {
                row.Cells[ColumnSelectFile.Name].ReadOnly = false;
            }
            else if (dxFile.ShowMode == RenveRix.common.Consts.ShowMode.Default)
            {
                row.Cells[ColumnSelectFile.Name].ReadOnly = false;
                DataGridViewCheckBoxCell check = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowindex].Cells[0];
                // Default show mode always starts unchecked here, overriding the remembered
                // selection passed in.
                check.Value = check.FalseValue;
            }

            // The type cell is set read-only per row; the comment column stays editable.
            row.Cells[ColumnFileType.Name].ReadOnly = true;
            row.Cells[ColumnFileDescription.Name].Tag = "0";

            SetIcon(row, dxFile);
        }

        /// <summary>
        /// Chooses the icon from GetFileType: no DXFile means a user template, "Project File" and
        /// BOM_TYPE get their own icons, and every other type, ConfigSet and unrecognised ones
        /// included, gets the drawing icon. Any failure, such as a grid without the ColumnIcon
        /// column, is swallowed and the cell stays empty.
        /// </summary>
        private void SetIcon(DataGridViewRow row, DXFile dxFile)
        {
            try
            {
                DataGridViewImageCell imageCell = row.Cells["ColumnIcon"] as DataGridViewImageCell;

                if (dxFile == null)
                {
                    imageCell.Value = Resource1.icon_excel_16_16;
                }

                else
                {
                    string fileType = GetFileType(dxFile);
                    if (fileType == "Project File")
                    {
                        imageCell.Value = Resource1.CANE;
                    }
                    else if (fileType == BOM_TYPE)
                    {
                        imageCell.Value = Resource1.excelTemplate16_16Icon;
                    }
                    else //drawing
                    {
                        imageCell.Value = Resource1.DrawingImage;
                    }
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// Re-parses the selected-files attribute on each call and looks up the comment by template
        /// with exact case, unlike the lower-cased keys used for selection. The text is the first
        /// child of the file's first child, the CDATA written by SaveSelectedFilesComments, still
        /// base64-encoded. Returns an empty string when nothing is saved or the template is absent;
        /// a repeated name in the XML makes Add throw.
        /// </summary>
        private string GetFileComment(DXFile dxFile)
        {
            Dictionary<string, string> comments = new Dictionary<string, string>();
            string comment = _model._context.Project.GetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, (_iECM as DravoVexECMImpl).SelectedMandatoryFilesAttrName);
            if (!String.IsNullOrEmpty(comment))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(comment);
                XmlNodeList nodes = doc.DocumentElement.GetElementsByTagName("file");

                foreach (XmlElement node in nodes)
                {
                    string text = node.ChildNodes[0].ChildNodes[0].Value;
                    comments.Add(node.Attributes["name"].InnerText, text);
                }
            }
            if (comments.ContainsKey(dxFile.Options.First().Value.Template))
            {
                return comments[dxFile.Options.First().Value.Template];
            }
            else
                return "";
        }

        /// <summary>
        /// The first option's template is the row's identity: a path for reports, the drawing name
        /// for drawings.
        /// </summary>
        private string GetFilePath(DXFile dxFile)
        {
            return dxFile.Options.First().Value.Template;                     
        }

        /// <summary>
        /// Normalises option types: the two ConfigSet spellings collapse into one, Excel and Word
        /// reports both become BOM_TYPE, and anything unrecognised returns an empty string.
        /// </summary>
        private string GetFileType(DXFile dxFile)
        {            
            string type = dxFile.Options.First().Value.Type;
            if (type == "Project File")
                return "Project File";
            else if (type == "ConfigSets" || type == "ConfigSet")
                return "ConfigSet";
            else if (type == "Excel Report" || type == "Word Report")
                return BOM_TYPE;
            else if (type == DRAWINGS_TYPE)
                return DRAWINGS_TYPE;

            return "";
        }

        /// <summary>
        /// The project row shows the project name, reports show the last path segment of their
        /// template ("C:\r\bom.xlt" gives "bom.xlt"), drawings show their template name, and
        /// unknown types show nothing.
        /// </summary>
        private string GetFileName(DXFile dxFile)
        {
            string type = dxFile.Options.First().Value.Type;
            if (type == "Project File")
                return _model._context.Project.ProjectName;
            else if (type == "ConfigSets" || type == "ConfigSet")                           
                return "ConfigSet";            
            else if (type == "Excel Report" || type == "Word Report")
            {
                var template = dxFile.Options.First().Value.Template;
                var xx = template.Split('\\');
                return xx[xx.Length - 1];
            }
            else if (type == DRAWINGS_TYPE)
               return dxFile.Options.First().Value.Template;

            return "";
        }

        /// <summary>
        /// Attribute name built from the cloud system name; SaveAuxiliaryInfoInProject writes it
        /// and AddAuxiliaryFiles reads it.
        /// </summary>
        private string AuxiliaryInfoAttribute
        {
            get { return "." + _model.CloudSystemName + "AuxiliaryInfo"; }
        }

        /// <summary>
        /// Restores saved user templates: every file node is first collected under its lower-cased
        /// file name, so rows come out in name order, and only then added. A malformed document or
        /// two templates with the same file name throws before any row is added; the error is
        /// logged and no templates appear. The comment passed on is the CDATA under the first
        /// child, still encoded.
        /// </summary>
        public void AddAuxiliaryFiles()
        {
            try
            {
                string bomInfo = _model._context.Project.GetAttributeValue("", AuxiliaryInfoAttribute);
                if (!String.IsNullOrEmpty(bomInfo))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(bomInfo);
                    var list = doc.DocumentElement.GetElementsByTagName("file");
                    SortedDictionary<string, XmlNode> d = new SortedDictionary<string, XmlNode>();
                    foreach (XmlNode item in list)
                    {
                        string path = item.Attributes["path"].InnerText;
                        string fileName = path.Split('\\')[path.Split('\\').Length - 1];
                        d.Add(fileName.ToLower(), item);
                    }

                    foreach (string bomfile in d.Keys)
                    {
                        XmlNode item = d[bomfile];
                        string text = item.ChildNodes[0].ChildNodes[0].Value;
                        AddAuxiliaryFile(item.Attributes["path"].InnerText, text);
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// Adds a checked template row with no DXFile behind it and records its lower-cased full
        /// path. The Selected line only highlights the cell; the check itself comes from
        /// AddRowToGrid. Passing null to SetIcon selects the template icon.
        /// </summary>
        private void AddAuxiliaryFile(string bomFilePath, string comment)
        {
            string[] splitted = bomFilePath.Split('\\');
            string bomName = splitted[splitted.Length - 1];

            int index = AddRowToGrid(true, bomName, bomFilePath, BOM_TYPE, BOM_DESCRIPTION, comment);
            (dataGridView1.Rows[index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Selected = true;
            _auxTemplatesRowIndex.Add(bomFilePath.ToLower(), index);
            SetIcon(dataGridView1.Rows[index], null);
        }

        public void AddConfigSetFile(DXFile dxFile, string xml)
        {
            
        }


        public DialogResult ShowTheDialog(IWin32Window w)
        {
            return this.ShowDialog(w);
        }

        public void CloseDialog()
        {
            Close();
        }

        public DialogResult TheDialogResult
        {
            get
            {
                return DialogResult;
            }
        }

        public void DisposeDialog()
        {
            Dispose();
        }

        /// <summary>
        /// Always reports false; assigned values are discarded.
        /// </summary>
        public bool OpenCloudAfterUpload
        {
            get {return false; }
            set { }
        }

        /// <summary>
        /// Built fresh on each read from checked rows, in three groups: mapped non-drawing files
        /// keyed by their DXFile with the template as value; then, if at least one drawing row is
        /// checked, one new DesignHtmlReport entry standing for all drawings; then user templates
        /// as AuxiliaryFile keys with their path. Example: project, two drawings and one template
        /// checked give three entries.
        /// </summary>
        public Dictionary<object, string> FilesToUpload
        {
            get 
            {
                Dictionary<object, string> ret = new Dictionary<object, string>();
                bool isThereDrawingSelected = false;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value))
                    {
                        int rowId = int.Parse(row.Cells[ColumnId.Name].Value.ToString());
                        if (_rowIdToDxFile.ContainsKey(rowId))
                        {
                            DXFile dxFile = _rowIdToDxFile[rowId];
                            if (dxFile.Options.First().Value.Type == DRAWINGS_TYPE)
                            {
                                isThereDrawingSelected = true;
                            }
                            else
                            {
                                // Writes into the DXFile held in _rowIdToDxFile, so the grid
                                // comment stays on that object after this getter returns.
                                dxFile.Comment = row.Cells[ColumnComment.Name].Value != null ? row.Cells[ColumnComment.Name].Value.ToString() : "";
                                ret.Add(dxFile, dxFile.Options.First().Value.Template);
                            }
                        }
                    }
                }

                if (isThereDrawingSelected)
                {
                    // A new DXFile on every read, so two reads never share this key.
                    DXFile drawings = new DXFile();
                    drawings.Options.Add("DesignHtmlReport", new DXFile.Option() { Template = "DesignHtmlReport", Type = DRAWINGS_TYPE });

                    drawings.Mapping = new DXFile.ObjectMapping()
                    {
                        Calc = RenveRix.common.Consts.Xml.Calc.DesignHtmlReport,
                        Action = RenveRix.common.Consts.Xml.Action.UploadFile
                    };
                    ret.Add(drawings, DRAWINGS_TYPE);                    
                }

                // Rows without a map entry are user templates; their hidden path cell carries the
                // full path.
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value))
                    {
                        int rowId = int.Parse(row.Cells[ColumnId.Name].Value.ToString());
                        if (!_rowIdToDxFile.ContainsKey(rowId))
                        {
                            AuxiliaryFile aux = new AuxiliaryFile(row.Cells[ColumnFilePath.Name].Value.ToString(), BOM_DESCRIPTION, "");
                            aux.Comment = row.Cells[ColumnComment.Name].Value != null ? row.Cells[ColumnComment.Name].Value.ToString() : "";
                            ret.Add(aux, row.Cells[ColumnFilePath.Name].Value.ToString());
                        }
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Counts checked rows whose lower-cased path is a tracked user template.
        /// </summary>
        public int NumAuxiliaryFiles
        {
            get
            {
                int ret = 0;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value)
                        && _auxTemplatesRowIndex.ContainsKey((row.Cells[ColumnFilePath.Name] as DataGridViewTextBoxCell).Value.ToString().ToLower()))
                    {
                        ret++;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Counts checked rows that are not user templates, with all drawings together counting as
        /// one, like the single drawings entry FilesToUpload produces. Example: project, BOM and
        /// three drawings checked plus two templates gives 3.
        /// </summary>
        public int NumSelectedFiles
        {
            get
            {
                int ret = 0;
                bool isThereDrawingSelected = false;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value))
                    {
                        // Drawing rows are recognised by the type cell text, which AddRowToGrid
                        // leaves as DRAWINGS_TYPE.
                        if (dataGridView1.Rows[row.Index].Cells[ColumnFileType.Name].Value.ToString() == DRAWINGS_TYPE)
                        {
                            isThereDrawingSelected = true;
                            continue;
                        }

                        if (!_auxTemplatesRowIndex.ContainsKey((row.Cells[ColumnFilePath.Name] as DataGridViewTextBoxCell).Value.ToString().ToLower()))
                            ret++;
                    }
                }

                if (isThereDrawingSelected)
                    ret++;

                return ret;
            }
        }

        /// <summary>
        /// Attribute, under the cloud group, holding the folder last used to pick a template.
        /// </summary>
        private string BomSearchInitialDirectoryAttribute
        {
            get { return ".DravoVexBomSearchInitialDirectory"; }
        }

        #region ui events

        /// <summary>
        /// Starts in the saved folder if it still exists, otherwise in the application's bin path.
        /// </summary>
        private string GetBomSearchInitialDirectory()
        {
            string dir = _model._context.Project.GetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, BomSearchInitialDirectoryAttribute);
            if (!string.IsNullOrEmpty(dir))
            {
                if (System.IO.Directory.Exists(dir))
                {
                    return dir;
                }
            }
            return _model._context.BinPath;
        }

        /// <summary>
        /// The chosen folder is saved to the project immediately, even if the template is then
        /// rejected as a duplicate. Duplicates are checked by file name only, ignoring case,
        /// against both user templates and project files mapped to RunReport.
        /// </summary>
        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.InitialDirectory = GetBomSearchInitialDirectory();
            fileDlg.Multiselect = false;
            fileDlg.Filter = "Excel template files|*.xlt";

            // Multiselect is off, so only files[0] is used.
            if (fileDlg.ShowDialog(this) == DialogResult.OK)
            {
                string[] files = fileDlg.FileNames;
                if (files.Length == 0)
                {
                    return;
                }

                string initialDir = new System.IO.FileInfo(fileDlg.FileName).DirectoryName;
                _model._context.Project.SetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, BomSearchInitialDirectoryAttribute, initialDir);
                _model._context.Project.SaveProject();

                List<string> currentBoms = new List<string>();
                // Existing BOMs are the mapped files whose calc is RunReport, reduced to
                // lower-cased file names.
                foreach (DXFile file in _rowIdToDxFile.Values)
                {
                    if (file.Mapping.Calc == RenveRix.common.Consts.Xml.Calc.RunReport)
                    {
                        currentBoms.Add(ExtractBomName(file.Options.First().Value.Template.ToLower()));
                    }
                }
                // Example: picking D:\x\Bom.xlt is refused when a template or report named bom.xlt
                // is already listed, whatever its folder.
                if (_auxTemplatesRowIndex.Keys.ToList().Exists(x => ExtractBomName(x).ToLower() == ExtractBomName(files[0]).ToLower()) || currentBoms.Exists(x => ExtractBomName(x).ToLower() == ExtractBomName(files[0]).ToLower()))
                {
                    MessageBox.Show(this, "BOM " + ExtractBomName(files[0]) + " already exists.", string.Format("Solbetia adapter for {0}", _model.CloudSystemName), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                AddAuxiliaryFile(files[0], "");
            }
        }

        /// <summary>
        /// Last backslash-separated segment; a string without a backslash comes back whole.
        /// </summary>
        private string ExtractBomName(string bomPath)
        {
            string[] arr = bomPath.Split('\\');
            return arr[arr.Length - 1];
        }

        /// <summary>
        /// A new snapshot on each read, calling the file, count and comment getters in turn;
        /// metadata, storage and price book fields are left null or empty and line items are not
        /// synchronised.
        /// </summary>
        public SyncInfo SyncInfo
        {
            get 
            {
                return new SyncInfo()
                {
                    AttachmentGridUserSelectedStorage = null,
                    AuxiliaryFilesComments = GetAuxiliaryFilesComments(),
                    AuxiliaryFilesMetadata = null,
                    FilesToUpload = FilesToUpload,
                    NumAuxiliaryFiles = NumAuxiliaryFiles,
                    NumSelectedFiles = NumSelectedFiles,
                    ProjectFilesComments = GetMandatoryFilesComments(),
                    ProjectFilesMetadata = null,
                    VersionType = "",
                    SynchronizeLineItems = false,
                    NativeLineItemsPriceBook = ""
                };
            }
        }

        /// <summary>
        /// Maps each checked row that has a DXFile to its comment, or an empty string. The comment
        /// is read from Rows[rowId], so it comes from the same row only while each row's index
        /// still equals the id it got when added.
        /// </summary>
        private Dictionary<DXFile, string> GetMandatoryFilesComments()
        {
            Dictionary<DXFile, string> ret = new Dictionary<DXFile, string>();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value))
                {
                    int rowId = int.Parse(row.Cells[ColumnId.Name].Value.ToString());
                    if (_rowIdToDxFile.ContainsKey(rowId))
                    {
                        ret.Add(_rowIdToDxFile[rowId], dataGridView1.Rows[rowId].Cells[ColumnComment.Name].Value!=null? dataGridView1.Rows[rowId].Cells[ColumnComment.Name].Value.ToString():"");
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Keys are template paths in the case stored in the row, while membership is tested on the
        /// lower-cased path.
        /// </summary>
        private Dictionary<string, string> GetAuxiliaryFilesComments()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value) &&
                _auxTemplatesRowIndex.ContainsKey((row.Cells[ColumnFilePath.Name] as DataGridViewTextBoxCell).Value.ToString().ToLower()))
                {
                    ret.Add(row.Cells[ColumnFilePath.Name].Value.ToString(), row.Cells[ColumnComment.Name].Value.ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Handler of Save Settings. The three writers only set project attributes; the single
        /// SaveProject after them persists all three. Setting DialogResult closes the modal dialog;
        /// if any step throws, the cursor is still restored in finally but DialogResult is not set,
        /// so the dialog stays open.
        /// </summary>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                SaveAuxiliaryInfoInProject();
                SaveSelectedFilesComments();
                SaveDrawingState();
                _model._context.Project.SaveProject();
                ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on OK button");
                this.DialogResult = DialogResult.OK;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This method will create a template of how the drawings state will look like:
        /// <drawings>
        ///     <drawing id="" isSelected="">
        ///     </drawing>
        ///     <drawing id="" isSelected="">
        ///     </drawing>
        ///     <drawing id="" isSelected="">
        ///     </drawing>
        ///                       .
        ///                       .
        ///                       .
        ///     <drawing id="" isSelected="">
        ///     </drawing>
        ///</drawings>
        ///
        /// </summary>
        private void SaveDrawingState()
        {
            // Nothing is written when no drawing rows were built, so the earlier saved state is
            // kept.
            if (_drawings == null || _drawings.Count == 0)
                return;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<drawings></drawings>");

            // Only roots are appended here; AppendDrawing recurses into children, so the XML
            // mirrors the drawing tree.
            List<DrawingItem> firstLevelDrawings = _drawings.FindAll(x => x.Parent == null);
            foreach (DrawingItem di in firstLevelDrawings)
            {
                AppendDrawing(doc, doc.DocumentElement, di);
            }

            //save doc to project properties
            _model._context.Project.SetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, (_iECM as DravoVexECMImpl).DrawingsStateAttribute, doc.InnerXml);
        }

        /// <summary>
        /// Writes name, isSelected ("True" or "False" from bool.ToString) and id attributes plus a
        /// comment element, then nests the children beneath. Unlike in the other two attributes,
        /// the comment goes in as plain text, not base64.
        /// </summary>
        private void AppendDrawing(XmlDocument xDoc, XmlElement xmlElement, DrawingItem di)
        {
            XmlElement xeDrawing = xDoc.CreateElement("drawing");
            XmlAttribute att = xDoc.CreateAttribute("name");
            att.Value = di.Name;
            xeDrawing.Attributes.Append(att);

            bool selected = CheckIsRowOfDrawingSelected(di);
            XmlAttribute att1 = xDoc.CreateAttribute("isSelected");
            att1.Value = selected.ToString();
            xeDrawing.Attributes.Append(att1);

            XmlAttribute att2 = xDoc.CreateAttribute("id");
            att2.Value = di.Id.ToString();
            xeDrawing.Attributes.Append(att2);

            string comment = GetRowComment(di);
            XmlElement ct = xDoc.CreateElement("comment");
            // The text given to CreateCDataSection is replaced by the next line with the row's
            // comment.
            XmlCDataSection ctvalue = xDoc.CreateCDataSection("comment");
            ctvalue.Value = comment;
            ct.AppendChild(ctvalue);

            xeDrawing.AppendChild(ct);
            xmlElement.AppendChild(xeDrawing);

            List<DrawingItem> children = _drawings.FindAll(x => x.Parent != null && x.Parent.Id == di.Id);
            foreach (DrawingItem child in children)
            {
                AppendDrawing(xDoc, xeDrawing, child);
            }
        }

        /// <summary>
        /// Finds the drawing's row by the file name cell, so the first row whose name equals the
        /// drawing name supplies the comment; no match gives an empty string.
        /// </summary>
        private string GetRowComment(DrawingItem di)
        {
            string drawingName = DrawingsHelper.GetDrawingName(di);

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells[ColumnFileName.Name].Value.ToString() == drawingName)
                {
                    return row.Cells[ColumnComment.Name].Value != null ? row.Cells[ColumnComment.Name].Value.ToString() : "";
                }
            }

            return "";
        }

        /// <summary>
        /// Matches on the drawing type and on the drawing id held in the row tag; a drawing without
        /// a row counts as unselected.
        /// </summary>
        private bool CheckIsRowOfDrawingSelected(DrawingItem di)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells[ColumnFileType.Name].Value != null && row.Cells[ColumnFileType.Name].Value.ToString() == DRAWINGS_TYPE && Convert.ToInt32(row.Tag.ToString()) == di.Id)
                {
                    return Convert.ToBoolean((row.Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value);
                }
            }
            return false;
        }

        /// <summary>
        /// Records every row that has a DXFile, checked or not, as a file element named by its
        /// template, with its selection and base64 comment; GetLastSelectedFiles and GetFileComment
        /// read this back. Drawing rows are included under their drawing names. Values are quoted
        /// with single quotes after the helper processes the name.
        /// </summary>
        private void SaveSelectedFilesComments()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<selectedFiles>");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                int rowId = int.Parse(row.Cells[ColumnId.Name].Value.ToString());
                if (_rowIdToDxFile.ContainsKey(rowId))
                {
                    bool selected = Convert.ToBoolean((row.Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value);
                    string comment = row.Cells[ColumnComment.Name].Value != null ? row.Cells[ColumnComment.Name].Value.ToString() : "";
                    string fileName = _rowIdToDxFile[rowId].GetOption(0).Template;
                    RenveRix.common.Helper.Instance.ReplaceHtmlSpecialCharcters(ref fileName);

                    // A row whose template text is "Project File" is always saved as selected.
                    if (fileName == "Project File")
                    {
                        selected = true;
                    }

                    sb.Append("<file name = '" + fileName + "' isSelected = '" + selected.ToString().ToLower() + "' >");
                    sb.Append("<comment>");
                    sb.Append("<![CDATA[" + RenveRix.common.Helper.Instance.EncodeTo64UTF8(comment) + "]]>");
                    sb.Append("</comment>");
                    sb.Append("</file>");
                }
            }
            sb.Append("</selectedFiles>");
            _model._context.Project.SetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, (_iECM as DravoVexECMImpl).SelectedMandatoryFilesAttrName, sb.ToString());
        }

        /// <summary>
        /// Only checked templates are written, so unchecking one removes it from the project after
        /// the next save and it no longer appears when the dialog is rebuilt. Paths are stored
        /// lower-cased and escaped with SecurityElement.Escape, comments go in as base64 CDATA, and
        /// description and storage are left empty.
        /// </summary>
        private void SaveAuxiliaryInfoInProject()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<auxFiles>");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                string key = row.Cells[ColumnFilePath.Name].Value.ToString().ToLower();
                if (_auxTemplatesRowIndex.Keys.Contains(key) && Convert.ToBoolean((dataGridView1.Rows[row.Index].Cells[ColumnSelectFile.Name] as DataGridViewCheckBoxCell).Value))
                {
                    string storage = "";
                    string description = "";
                    string comment = row.Cells[ColumnComment.Name].Value != null ? row.Cells[ColumnComment.Name].Value.ToString() : "";

                    sb.Append("<file path = '" + System.Security.SecurityElement.Escape(key) + "' desc='" + description + "' storage='" + storage + "'>");
                    sb.Append("<comment>");
                    sb.Append("<![CDATA[" + RenveRix.common.Helper.Instance.EncodeTo64UTF8(comment) + "]]>");
                    sb.Append("</comment>");
                    sb.Append("</file>");
                }
            }
            sb.Append("</auxFiles>");

            _model._context.Project.SetAttributeValue((_iECM as DravoVexECMImpl).CloudGroupAttrName, AuxiliaryInfoAttribute, sb.ToString());

        }

        /// <summary>
        /// Sets Cancel, which closes the modal dialog without saving anything.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on Cancel button");
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Draws a checked, disabled box over the checkbox of every row tagged hideCheckbox,
        /// centred in the cell: for a cell at (0, 22) sized 50 by 22 the box goes to (0+25-7,
        /// 22+11-7) = (18, 26).
        /// </summary>
        private void dataGridView1_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                // Object-to-string == compares references here; it matches because InnerAddFile
                // assigns the same string literal.
                if (dataGridView1.Rows[i].Tag == "hideCheckbox")
                {
                    Rectangle theRect = dataGridView1.GetCellDisplayRectangle(0, i, true);
                    Point theCheckMarkLocation = new Point(theRect.X + dataGridView1.Rows[i].Cells[0].Size.Width / 2 - 7, theRect.Y + dataGridView1.Rows[i].Cells[0].Size.Height / 2 - 7);
                    // GetCellDisplayRectangle returns an empty rectangle for a row scrolled out of
                    // view, which puts the box at Y = 0+11-7 = 4 for a 22-pixel row; the Y >= 10
                    // test keeps such boxes from being drawn over the header.
                    if(theCheckMarkLocation.Y >= 10)
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, theCheckMarkLocation, theRect, "", (Font)null, false, CheckBoxState.CheckedDisabled);
                }
            }
        }

        /// <summary>
        /// Places an 18 by 18 checkbox control on the grid at Y 3 and X = 20 + header cell X + a
        /// quarter of its width (for X 0 and width 50 that is 32), acting as select-all for the
        /// checkbox column.
        /// </summary>
        private void show_chkBox()
        {
            Rectangle rect = dataGridView1.GetCellDisplayRectangle(0, -1, true);
            rect.Y = 3;
            rect.X = 20 + rect.Location.X + (rect.Width / 4);
            CheckBox checkboxHeader = new CheckBox();
            checkboxHeader.Name = "checkboxHeader";
            checkboxHeader.Size = new Size(18, 18);
            checkboxHeader.Location = rect.Location;
            checkboxHeader.CheckedChanged += new EventHandler(checkboxHeader_CheckedChanged);
            this.dataGridView1.Controls.Add(checkboxHeader);
        }

        private void checkboxHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Finds the header control by name and copies its state, as a bool, into cell 0 of
            // every row.
            CheckBox headerBox = ((CheckBox)dataGridView1.Controls.Find("checkboxHeader", true)[0]);
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = headerBox.Checked;
            }
        }
        #endregion

        private void buttonSaveAndUpload_Click(object sender, EventArgs e)
        {
            // Runs the Save Settings handler first; RunUpload is set only after it returns, so a
            // save that throws leaves it false.
            this.buttonUpload_Click(null,null);
            RunUpload = true;
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
             // Caps every text editor at 250 characters, the same limit as the comment column.
             if (e.Control is TextBox)
             {
                 (e.Control as TextBox).MaxLength = 250;
             }
        }

        private void FilesUploadDialogDravoVex_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens this dialog's help topic when the user asks for help on the form.
            DaldeTix.HelpManager.RunHelp("FilesUploadDialog");
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 4 is the comment column by position. Values over 250 characters are cut to
            // 250; writing the shorter value back raises this event again, which then finds
            // nothing to trim.
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 4)
            {
                string comment = dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                if (comment.Length > 250)
                {
                    comment = comment.Substring(0, 250);
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = comment;
                }
            }
        }
        #endregion

        /// <summary>
        /// Explicit interface member that forwards to the form's own Hide.
        /// </summary>
        void IUploadFilesDialog.Hide()
        {
            this.Hide();
        }
    }
}
