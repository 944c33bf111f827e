/*
 * A WinForms dialog that shows a bound list of CLI commands in an Infragistics grid for editing,
 * and imports or exports that list as XML. The caller's BindingList is bound directly, so every
 * grid edit, added row and import changes the caller's objects in place. Built-in commands are
 * only partly editable, and the parts they may edit depend on whether their feature is read-only.
 * Grid events work in pairs: the edit-mode handlers switch the form's accept button off and on,
 * and the row-activation handlers switch deletion off and on. Edits to Command or Feature rebuild
 * a DesignXpert attribute name that must be unique across the rows.
 */
using Infragistics.Win.UltraWinGrid;
using NDDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace EADGUI
{
   public class CustomizeCliCommandsDialog : Form
   {
      /// <summary>
      /// When set, the constructor and OnLoad turn off update, delete, add-new and import. The
      /// dialog then only displays the commands.
      /// </summary>
      private readonly bool _readOnly;
      /// <summary>
      /// This is the caller's list and it is never copied. Import clears and refills this same
      /// instance so the grid stays bound to it.
      /// </summary>
      private BindingList<CliCommand> _cliCommandList;

      private static readonly Color colorHeaderBack = Color.FromArgb(223, 230, 255);
      private static readonly Color colorHeaderBack2 = Color.FromArgb(174, 192, 255);
      private static readonly Color colorBorder = Color.FromArgb(156, 182, 205);

      /// <summary>
      /// The key of the grid column bound to each command's Feature. InitializeLayout turns it into
      /// a drop-down list, and OnLoad fills that list.
      /// </summary>
      private static readonly string FEATURE_COLUMN_NAME = "Feature";

      /// <summary>
      /// InitializeComponent must run before InitializeAppearance, because InitializeAppearance
      /// styles commandsGrid and needs it to exist. _readOnly is set first because
      /// InitializeAppearance reads it.
      /// </summary>
      public CustomizeCliCommandsDialog( BindingList<CliCommand> cliCommandList, bool readOnly )
      {
         _cliCommandList = cliCommandList;
         _readOnly = readOnly;

         InitializeComponent();
         InitializeAppearance();
      }

      /// <summary>
      /// Sets layout-wide defaults only. Per-column widths and captions wait for InitializeLayout,
      /// which runs once columns exist after DataSource is assigned. Rows are selectable
      /// (extended), but whole columns and single cells are not.
      /// </summary>
      public void InitializeAppearance()
      {
         Infragistics.Win.Appearance gridBackAppearance = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance cellAppearanceRegular = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance cardAreaAppearance = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance columnHeaderAppearance = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance rowSelectorAppearance = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance selectedAppear = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance readonlyAppear = new Infragistics.Win.Appearance();

         gridBackAppearance.BackColor = Color.White;
         commandsGrid.DisplayLayout.Appearance = gridBackAppearance;

         cellAppearanceRegular.FontData.Name = "Arial";
         cellAppearanceRegular.FontData.SizeInPoints = 8;
         commandsGrid.DisplayLayout.Override.CellAppearance = cellAppearanceRegular;

         commandsGrid.DisplayLayout.MaxColScrollRegions = 1;
         commandsGrid.DisplayLayout.MaxRowScrollRegions = 1;
         commandsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.All;

         cardAreaAppearance.BackColor = Color.Transparent;
         commandsGrid.DisplayLayout.Override.CardAreaAppearance = cardAreaAppearance;

         columnHeaderAppearance.BackColor = colorHeaderBack;
         columnHeaderAppearance.BackColor2 = colorHeaderBack2;
         columnHeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
         columnHeaderAppearance.FontData.Name = "Arial";
         columnHeaderAppearance.FontData.SizeInPoints = 8;
         columnHeaderAppearance.ForeColor = Color.Black;
         columnHeaderAppearance.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
         columnHeaderAppearance.BorderColor = colorBorder;
         columnHeaderAppearance.BorderColor2 = colorBorder;
         columnHeaderAppearance.BorderColor3DBase = colorBorder;
         commandsGrid.DisplayLayout.Override.ResetHeaderAppearance();
         commandsGrid.DisplayLayout.Override.HeaderAppearance = columnHeaderAppearance;
         commandsGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Etched;
         commandsGrid.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.FromArgb( 214, 215, 231 );
         commandsGrid.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.FromArgb( 214, 215, 231 );
         commandsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
         commandsGrid.DisplayLayout.Appearance.BorderColor = colorBorder;
         commandsGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;

         commandsGrid.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
         commandsGrid.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;

         // Read-only mode blocks update and delete grid-wide. BeforeRowDeactivate later rewrites
         // AllowDelete from _readOnly, so the setting holds across row changes.
         if( _readOnly )
         {
            commandsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            commandsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
         }

         rowSelectorAppearance.BackColor = colorHeaderBack;
         rowSelectorAppearance.BackColor2 = colorHeaderBack2;
         rowSelectorAppearance.BorderColor = colorBorder;
         rowSelectorAppearance.BorderColor2 = colorBorder;
         rowSelectorAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
         rowSelectorAppearance.BorderColor3DBase = colorBorder;
         commandsGrid.DisplayLayout.Override.RowSelectorAppearance = rowSelectorAppearance;
         commandsGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;

         commandsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
         commandsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;

         selectedAppear.ForeColor = Color.Black;
         selectedAppear.BackColor = System.Drawing.Color.FromArgb( 255, 205, 145 );
         commandsGrid.DisplayLayout.Override.SelectedRowAppearance = selectedAppear;
         commandsGrid.DisplayLayout.Override.SelectedCellAppearance = selectedAppear;

         commandsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
         commandsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
         commandsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;

         commandsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
         commandsGrid.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
         commandsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;

         readonlyAppear.ForeColor = Color.DimGray;
         readonlyAppear.BackColor = Color.WhiteSmoke;
         commandsGrid.DisplayLayout.Override.ReadOnlyCellAppearance = readonlyAppear;
      }

      /// <summary>
      /// Column keys come from CliDB and CliCommand, so each key must match a bound property, or
      /// the indexer lookup fails. Each MaxLength is taken from CliDB.ColumnCfg, so the editor
      /// stops input at the size configured for that column.
      /// </summary>
      private void commandsGrid_InitializeLayout( object sender, InitializeLayoutEventArgs e )
      {
         e.Layout.Bands[0].Columns[CliDB.ACTIVE_COLUMN_NAME].Width = 50;
         e.Layout.Bands[0].Columns[CliDB.ACTIVE_COLUMN_NAME].MaxWidth = 50;

         e.Layout.Bands[0].Columns[CliDB.PRIVILEGED_COLUMN_NAME].Width = 60;
         e.Layout.Bands[0].Columns[CliDB.PRIVILEGED_COLUMN_NAME].MaxWidth = 60;

         e.Layout.Bands[0].Columns[CliDB.COMMAND_COLUMN_NAME].MaxLength = CliDB.ColumnCfg[CliDB.COMMAND_COLUMN_NAME].Size;
         e.Layout.Bands[0].Columns[CliDB.COMMAND_COLUMN_NAME].Header.VisiblePosition = 2;

         e.Layout.Bands[0].Columns[FEATURE_COLUMN_NAME].Width = 100;
         e.Layout.Bands[0].Columns[FEATURE_COLUMN_NAME].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
         e.Layout.Bands[0].Columns[FEATURE_COLUMN_NAME].Header.VisiblePosition = 3;

         e.Layout.Bands[0].Columns[CliDB.SYSOBJIDS_COLUMN_NAME].Header.Caption = "SysOIDs";
         e.Layout.Bands[0].Columns[CliDB.SYSOBJIDS_COLUMN_NAME].Width = 300;
         e.Layout.Bands[0].Columns[CliDB.SYSOBJIDS_COLUMN_NAME].MaxLength = CliDB.ColumnCfg[CliDB.SYSOBJIDS_COLUMN_NAME].Size;

         e.Layout.Bands[0].Columns[CliDB.OSTYPE_COLUMN_NAME].Width = 70;
         e.Layout.Bands[0].Columns[CliDB.OSTYPE_COLUMN_NAME].Header.Caption = "OS Type";
         e.Layout.Bands[0].Columns[CliDB.OSTYPE_COLUMN_NAME].MaxLength = CliDB.ColumnCfg[CliDB.OSTYPE_COLUMN_NAME].Size;

         e.Layout.Bands[0].Columns[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].Header.Caption = "DesignXpert Attribute";
         // The attribute column is computed by RefreshDxAttribute, so users can read it but not
         // edit it.
         e.Layout.Bands[0].Columns[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].CellActivation = Activation.Disabled;
         e.Layout.Bands[0].Columns[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].Width = 180;
         e.Layout.Bands[0].Columns[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].MaxLength = CliDB.ColumnCfg[CliDB.DXATTRIBUTE_COLUMN_NAME].Size;

         // The add-new template row at the bottom is offered only when editing is allowed.
         if( !_readOnly )
         {
            e.Layout.Override.AllowAddNew = AllowAddNew.TemplateOnBottom;
         }
      }

      /// <summary>
      /// The DataSource assignment triggers InitializeLayout. The columns it configures, and the
      /// ones hidden here, exist only after that assignment.
      /// </summary>
      protected override void OnLoad( EventArgs e )
      {
         if( _readOnly )
         {
            importBtn.Enabled = false;
         }

         commandsGrid.DataSource = _cliCommandList;
         commandsGrid.DisplayLayout.Bands[0].Columns[CliDB.DXATTRIBUTE_COLUMN_NAME].Hidden = true;
         commandsGrid.DisplayLayout.Bands[0].Columns[CliDB.VENDOR_COLUMN_NAME].Hidden = true;
         commandsGrid.DisplayLayout.Bands[0].Columns[CliDB.USERDEFINED_COLUMN_NAME].Hidden = true;

         // The Feature drop-down is built from the features the loaded commands already use. Each
         // item stores the CliFeature object as its value and shows its Name.
         Infragistics.Win.ValueList featureList = commandsGrid.DisplayLayout.ValueLists.Add( "FeatureNames" );
         commandsGrid.DisplayLayout.Bands[0].Columns[FEATURE_COLUMN_NAME].ValueList = featureList;
         IEnumerable<CliFeature> features = _cliCommandList.Select( cmd => cmd.Feature ).Distinct();
         bool defaultFound = false;
         foreach( CliFeature f in features )
         {
            // Name is compared with CliXml.FEATURE_DEFAULT by ordinal-free CompareTo. A match
            // means the default feature is already in the list.
            if( f.Name.CompareTo( CliXml.FEATURE_DEFAULT ) == 0 )
            {
               defaultFound = true;
            }
            featureList.ValueListItems.Add( f, f.Name );
         }

         //load up the default features if not already available
         if( !defaultFound )
         {
            // A new default feature (version "1.0", third argument false) is added so new rows can
            // pick it, even when no loaded command uses it.
            CliFeature defaultFeature = new CliFeature( CliXml.FEATURE_DEFAULT, "1.0", false );
            featureList.ValueListItems.Add( defaultFeature, defaultFeature.Name );
         }
      }

      /// <summary>
      /// Rules for built-in commands (UserDefined false): Active stays editable and Feature is
      /// disabled. When the command's feature is ReadOnly, every other cell is disabled as well.
      /// User-defined rows are left as the grid lays them out.
      /// </summary>
      private void commandsGrid_InitializeRow( object sender, InitializeRowEventArgs e )
      {
         //e.Row is null for the template add-new
         if( e.Row != null )
         {
            CliCommand command = (CliCommand)e.Row.ListObject;
            if( command != null && !command.UserDefined )
            {
               foreach( UltraGridCell cell in e.Row.Cells )
               {
                  if( cell.Column.Key == CliDB.ACTIVE_COLUMN_NAME )
                  {
                     cell.Activation = Activation.AllowEdit;
                  }
                  else if( cell.Column.Key == FEATURE_COLUMN_NAME )
                  {
                     cell.Activation = Activation.Disabled;
                  }
                  //Disallow editing feature restricted cells
                  else if( command.Feature.ReadOnly )
                  {
                     cell.Activation = Activation.Disabled;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Enter in an open editor commits the edit and is consumed, so it does not reach the form. A
      /// printable key on a cell that is not being edited opens the editor through EnterEditMode,
      /// so typing starts editing straight away.
      /// </summary>
      private void commandsGrid_KeyPress(object sender, KeyPressEventArgs e)
      {
         UltraGridCell activeCell = commandsGrid.ActiveCell;

         if (activeCell != null)
         {
            if (activeCell.IsInEditMode)
            {
               if (e.KeyChar == '\r')
               {
                  commandsGrid.PerformAction(UltraGridAction.ExitEditMode);
                  e.Handled = true;
               }
            }
            else if (!char.IsControl(e.KeyChar))
            {
               // keyboard events performs another action and lose focus - issue discovered after Infragistics upgrade
               // we need to enter edit mode manually for keyboard events
               EnterEditMode(activeCell, e);
            }
         }
      }

      /// <summary>
      /// Once the editor has opened on the same cell, the cell's whole text is selected and
      /// replaced with the typed character. For example, typing "7" on a cell holding "abc" leaves
      /// "7". Masked editors are cleared instead, and the key is left unhandled so the mask editor
      /// can take it.
      /// </summary>
      private void EnterEditMode(UltraGridCell activeCell, KeyPressEventArgs e)
      {
         commandsGrid.PerformAction(UltraGridAction.EnterEditMode);

         if (commandsGrid.ActiveCell == activeCell && activeCell.IsInEditMode)
         {
            Infragistics.Win.EmbeddableEditorBase editor = commandsGrid.ActiveCell.EditorResolved;

            if (editor.SupportsSelectableText)
            {
               editor.SelectionStart = 0;
               editor.SelectionLength = editor.TextLength;
               if (editor is Infragistics.Win.EditorWithMask)
               {
                  editor.SelectedText = string.Empty;
               }
               else
               {
                  editor.SelectedText = new string(e.KeyChar, 1);
                  e.Handled = true;
               }
            }
            else if (e.KeyChar == ' ' && activeCell.Column.DataType == typeof(Boolean))
            {
               activeCell.Value = !(bool)activeCell.Value;
               e.Handled = true;
               onCellChange(activeCell);
            }
         }
      }

      /// <summary>
      /// Paired with commandsGrid_AfterExitEditMode. While a cell is being edited, no accept button
      /// is set, so Enter cannot close the dialog through OK.
      /// </summary>
      private void commandsGrid_BeforeEnterEditMode(object sender, CancelEventArgs e)
      {
         //on the second go at editing there is a strange issue with the accept 
         //button working just fine when it shouldn't
         AcceptButton = null;
      }

      /// <summary>
      /// Only SysOIDs cells are checked. A cancelled edit skips the check, so Escape still discards
      /// the text.
      /// </summary>
      private void commandsGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
      {
         if (e.CancellingEditOperation)
         {
            return;
         }

         UltraGridCell activeCell = commandsGrid.ActiveCell;

         // on loosing focus infragistics runs data verification and shows alert box
         if (activeCell != null)
         {
            int iErrorIndex = -1;

            if (activeCell.Column.Key == CliDB.SYSOBJIDS_COLUMN_NAME)
            {
               iErrorIndex = ValidateSysOids(activeCell.Text);
            }

            // the only one way to stop infragistics from filling up error message is to set e.Cancel to true
            if (iErrorIndex != -1)
            {
               // Setting Cancel keeps the editor open. The invalid tail is selected, from the
               // first bad character to the end. For "1..2", ValidateSysOids returns 2, so the
               // selection starts at 2 and covers 2 characters.
               e.Cancel = true;
               //some characters were inserted automatically
               Infragistics.Win.EmbeddableEditorBase editor = commandsGrid.ActiveCell.EditorResolved;
               if (editor.SupportsSelectableText)
               {
                  editor.SelectionStart = iErrorIndex;
                  editor.SelectionLength = editor.TextLength - iErrorIndex;
               }
            }
         }
      }

      /// <summary>
      /// Restores OK as the form's accept button, which commandsGrid_BeforeEnterEditMode removed.
      /// </summary>
      private void commandsGrid_AfterExitEditMode(object sender, EventArgs e)
      {
         AcceptButton = okBtn;
      }

      /// <summary>
      /// Deletion is turned off only while a built-in command of a read-only feature is the active
      /// row. BeforeRowDeactivate turns it back on for the next row, unless the dialog is in
      /// read-only mode.
      /// </summary>
      private void commandsGrid_BeforeRowActivate( object sender, RowEventArgs e )
      {
         if( e.Row != null )
         {
            CliCommand command = (CliCommand)e.Row.ListObject;
            if( command != null && command.Feature.ReadOnly && !command.UserDefined )
            {
               //Infragistics is not respecting the grid wide read-only style -- workaround -- disable deleting
               commandsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            }
         }
      }

      /// <summary>
      /// Runs before any row loses activation, undoing what BeforeRowActivate set for a protected
      /// row. The value comes from _readOnly, so read-only mode keeps deletion off.
      /// </summary>
      private void commandsGrid_BeforeRowDeactivate( object sender, CancelEventArgs e )
      {
         commandsGrid.DisplayLayout.Override.AllowDelete = _readOnly ? Infragistics.Win.DefaultableBoolean.False : Infragistics.Win.DefaultableBoolean.True;
      }

      /// <summary>
      /// Forced exits raise no error box. For an empty cell, the optional SysOIDs, OS Type and
      /// Vendor columns are set to "" and raise no error. Feature and Command show their own
      /// message instead of the grid's. Every other case is left to the grid's default error
      /// handling.
      /// </summary>
      private void commandsGrid_CellDataError( object sender, CellDataErrorEventArgs e )
      {
         if( e.ForceExit )
         {
            e.RaiseErrorEvent = false;
            return;
         }

         //try to help users out by offering a blank space instead of displaying error - in case of syscobjectsid, os type or vendor
         UltraGridCell activeCell = commandsGrid.ActiveCell;

         if( string.IsNullOrEmpty( activeCell.Text ) )
         {
            if( activeCell.Column.Key == CliDB.SYSOBJIDS_COLUMN_NAME || activeCell.Column.Key == CliDB.OSTYPE_COLUMN_NAME || activeCell.Column.Key == CliDB.VENDOR_COLUMN_NAME )
            {
               activeCell.Value = "";
               e.RaiseErrorEvent = false;
            }
            else if( activeCell.Column.Key == FEATURE_COLUMN_NAME )
            {
               MessageBox.Show( "Unable to update the data value: Value in the editor is not valid.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
               e.RaiseErrorEvent = false;
            }
            else if( activeCell.Column.Key == CliDB.COMMAND_COLUMN_NAME )
            {
               MessageBox.Show( "An empty string is not a valid CLI command.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
               e.RaiseErrorEvent = false;
            }
         }
      }

      private void commandsGrid_CellChange(object sender, CellEventArgs e)
      {
         onCellChange(e.Cell);
      }
      
      /// <summary>
      /// Shared by the CellChange event and the space toggle in EnterEditMode. The add-new template
      /// row has no ListObject, so it is skipped.
      /// </summary>
      private void onCellChange(UltraGridCell cell)
      {
         if (cell.Row.ListObject == null)
         {
            return;
         }

         if (cell.Column.Key == CliDB.ACTIVE_COLUMN_NAME)
         {
            // The check goes by cell.Text, the edited value, rather than by the bound property.
            // Turning a command off in a read-only feature asks for confirmation, and answering No
            // sets the cell back to true.
            bool active = Convert.ToBoolean(cell.Text);
            if (active == false)
            {//demanding check in read only mode
               CliFeature feature = ((CliCommand)cell.Row.ListObject).Feature;
               if (feature.ReadOnly)
               {
                  DialogResult res = MessageBox.Show(
                     $"Deactivating this command might jeopardise the integrity of the {feature.Name} feature. Are you sure you wish to proceed?",
                     "Feature Integrity",
                     MessageBoxButtons.YesNo,
                     MessageBoxIcon.Warning);
                  if (res == DialogResult.No)
                  {
                     cell.Value = true;
                  }
               }
            }
         }
         else if (cell.Column.Key == CliDB.COMMAND_COLUMN_NAME || cell.Column.Key == FEATURE_COLUMN_NAME)
         {
            RefreshDxAttribute(cell.Row);
         }
      }

      /// <summary>
      /// okBtn's DialogResult is OK. Close ends the dialog with that result, and the list has
      /// already been edited in place.
      /// </summary>
      private void okBtn_Click( object sender, EventArgs e )
      {
         Close();
      }

      /// <summary>
      /// Marks the syscobjectid string as incorrect. Returns first incorrect character
      /// </summary>
      private int ValidateSysOids(string value)
      {
         //an empty string is returned when all text inside a cell is deleted
         if (string.IsNullOrEmpty(value))
         {
            return -1;
         }

         // prev starts as '\0', so a leading ".", ";", " " or "*" fails at index 0. cnt is the
         // index of the current character.
         char prev = '\0';
         int cnt = 0;

         foreach (char c in value)
         {
            switch (c)
            {
               case '.':
                  if (!char.IsDigit(prev))
                  {
                     return cnt;
                  }
                  break;
               case ';':
                  if (!(char.IsDigit(prev) || prev == '*'))
                  {
                     return cnt;
                  }
                  break;
               case ' ':
                  if (prev != ';')
                  {
                     return cnt;
                  }
                  break;
               case '*':
                  if (prev != '.')
                  {
                     return cnt;
                  }
                  break;
               default:
                  if (!char.IsDigit(c))
                  {
                     return cnt;
                  }
                  break;
            }

            // The second switch checks the current character against what the previous one allows
            // next. The first switch checks it against what may come before it. A pair is accepted
            // only when both checks pass.
            switch (prev)
            {
               case '.':
                  if (!(char.IsDigit(c) || c == '*'))
                  {
                     return cnt;
                  }
                  break;
               case ';':
                  if (!(c == ' ' || char.IsDigit(c)))
                  {
                     return cnt;
                  }
                  break;
               case ' ':
               {
                  if (!char.IsDigit(c))
                  {
                     return cnt;
                  }
               }
               break;
               case '*':
               {
                  if (c != ';')
                  {
                     return cnt;
                  }
               }
               break;
            }

            prev = c;
            cnt++;
         }

         return -1;
      }

      /// <summary>
      /// The attribute name is "Feature_Command", cut to 250 characters. When a row already shows
      /// that name, a four-digit suffix is added. For feature "X" and command "show ver", the first
      /// name is "X_show ver", then "X_show ver0001", then "X_show ver0002", and so on.
      /// </summary>
      private void RefreshDxAttribute(UltraGridRow row)
      {
         string attr = row.Cells[FEATURE_COLUMN_NAME].Text + "_" + row.Cells[CliDB.COMMAND_COLUMN_NAME].Text;
         if (attr.Length > 250)
         {
            attr = attr.Substring(0, 250);
         }

         int i = 1;
         string baseAttr = attr;
         while (DoesDxAttributeExist(attr))
         {
            attr = baseAttr + i.ToString("D4");
            i++;
            // The exception is thrown as soon as i reaches 10000, so suffixes up to 0009 through
            // 9998 are tried. The name with suffix 9999 is built but never checked. An uncaught
            // throw here leaves the attribute cell unchanged.
            if (i == 10000)
            {
               throw new IndexOutOfRangeException("Too many attributes");
            }
         }
         // The value is written through the grid cell, then copied from the bound object's display
         // property into DxAttribute, so both properties hold the same name.
         row.Cells[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].Value = attr;
         CliCommand command = (CliCommand)row.ListObject;
         command.DxAttribute = command.DxAttributeDisplay;
      }

      /// <summary>
      /// Compares the exact displayed text with every row in the grid's Rows collection, the row
      /// being edited included.
      /// </summary>
      private bool DoesDxAttributeExist(string attr)
      {
         return commandsGrid.Rows.OfType<UltraGridRow>().ToList().Find((r => r.Cells[CliCommand.DXATTRIBUTE_DISPLAY_COLUMN].Text.Equals(attr))) != null;
      }

      #region Import / Export

      /// <summary>
      /// The file name suggested is the current NDR file's base name plus "Cli". The whole bound
      /// list is written, whatever rows are filtered out of view.
      /// </summary>
      private void exportBtn_Click( object sender, EventArgs e )
      {
         SaveFileDialog ofd = new SaveFileDialog();
         ofd.DefaultExt = "XML";
         ofd.Filter = "XML file (*.xml)|*.xml";
         ofd.FileName = Path.GetFileNameWithoutExtension( DBAccess.NdrFileName ) + "Cli";
         if( ofd.ShowDialog() != DialogResult.OK )
         {
            return;
         }

         CliXml.WriteCommands( _cliCommandList, ofd.FileName );
      }

      private void importBtn_Click( object sender, EventArgs e )
      {
         OpenFileDialog ofd = new OpenFileDialog();
         ofd.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
         if( ofd.ShowDialog() != DialogResult.OK )
         {
            return;
         }

         // The file is read in full before the bound list is cleared, so if it cannot be loaded
         // or read, the existing commands are kept.
         try
         {
            // XDocument.Load and ReadCommands run before Clear. The message box reports the
            // exception's own text.
            var commands = CliXml.ReadCommands( XDocument.Load( ofd.FileName ).Root );
            _cliCommandList.Clear();
            foreach( var item in commands )
            {
               // Adding one item at a time to the same BindingList lets the bound grid pick up
               // each new row.
               _cliCommandList.Add( item );
            }
         }
         catch( Exception ex )
         {
            MessageBox.Show( ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
         }
      }

      #endregion

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeCliCommandsDialog));
         this.commandsSplitContainer = new System.Windows.Forms.SplitContainer();
         this.commandsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
         this.importBtn = new System.Windows.Forms.Button();
         this.exportBtn = new System.Windows.Forms.Button();
         this.okBtn = new System.Windows.Forms.Button();
         this.cancelBtn = new System.Windows.Forms.Button();
         ((System.ComponentModel.ISupportInitialize)(this.commandsSplitContainer)).BeginInit();
         this.commandsSplitContainer.Panel1.SuspendLayout();
         this.commandsSplitContainer.Panel2.SuspendLayout();
         this.commandsSplitContainer.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.commandsGrid)).BeginInit();
         this.SuspendLayout();
         // 
         // commandsSplitContainer
         // 
         this.commandsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.commandsSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
         this.commandsSplitContainer.IsSplitterFixed = true;
         this.commandsSplitContainer.Location = new System.Drawing.Point(0, 0);
         this.commandsSplitContainer.Name = "commandsSplitContainer";
         this.commandsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
         // 
         // commandsSplitContainer.Panel1
         // 
         this.commandsSplitContainer.Panel1.Controls.Add(this.commandsGrid);
         // 
         // commandsSplitContainer.Panel2
         // 
         this.commandsSplitContainer.Panel2.Controls.Add(this.importBtn);
         this.commandsSplitContainer.Panel2.Controls.Add(this.exportBtn);
         this.commandsSplitContainer.Panel2.Controls.Add(this.okBtn);
         this.commandsSplitContainer.Panel2.Controls.Add(this.cancelBtn);
         this.commandsSplitContainer.Size = new System.Drawing.Size(851, 403);
         this.commandsSplitContainer.SplitterDistance = 370;
         this.commandsSplitContainer.TabIndex = 0;
         // 
         // commandsGrid
         // 
         this.commandsGrid.BlockAreaSelection = false;
         this.commandsGrid.BlockMouseDown = false;
         this.commandsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
         this.commandsGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnDisplay;
         this.commandsGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
         this.commandsGrid.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
         this.commandsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.commandsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.commandsGrid.Location = new System.Drawing.Point(0, 0);
         this.commandsGrid.Name = "commandsGrid";
         this.commandsGrid.Size = new System.Drawing.Size(851, 370);
         this.commandsGrid.TabIndex = 0;
         this.commandsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.commandsGrid_InitializeLayout);
         this.commandsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.commandsGrid_InitializeRow);
         this.commandsGrid.AfterExitEditMode += new System.EventHandler(this.commandsGrid_AfterExitEditMode);
         this.commandsGrid.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.commandsGrid_BeforeRowActivate);
         this.commandsGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.commandsGrid_CellChange);
         this.commandsGrid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.commandsGrid_BeforeEnterEditMode);
         this.commandsGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.commandsGrid_BeforeExitEditMode);
         this.commandsGrid.BeforeRowDeactivate += new System.ComponentModel.CancelEventHandler(this.commandsGrid_BeforeRowDeactivate);
         this.commandsGrid.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.commandsGrid_CellDataError);
         this.commandsGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.commandsGrid_KeyPress);
         // 
         // importBtn
         // 
         this.importBtn.Location = new System.Drawing.Point(4, 1);
         this.importBtn.Name = "importBtn";
         this.importBtn.Size = new System.Drawing.Size(75, 23);
         this.importBtn.TabIndex = 0;
         this.importBtn.Text = "&Import";
         this.importBtn.UseVisualStyleBackColor = true;
         this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
         // 
         // exportBtn
         // 
         this.exportBtn.Location = new System.Drawing.Point(85, 1);
         this.exportBtn.Name = "exportBtn";
         this.exportBtn.Size = new System.Drawing.Size(75, 23);
         this.exportBtn.TabIndex = 1;
         this.exportBtn.Text = "&Export";
         this.exportBtn.UseVisualStyleBackColor = true;
         this.exportBtn.Click += new System.EventHandler(this.exportBtn_Click);
         // 
         // okBtn
         // 
         this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.okBtn.Location = new System.Drawing.Point(690, 1);
         this.okBtn.Name = "okBtn";
         this.okBtn.Size = new System.Drawing.Size(75, 23);
         this.okBtn.TabIndex = 2;
         this.okBtn.Text = "OK";
         this.okBtn.UseVisualStyleBackColor = true;
         this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
         // 
         // cancelBtn
         // 
         this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cancelBtn.Location = new System.Drawing.Point(771, 1);
         this.cancelBtn.Name = "cancelBtn";
         this.cancelBtn.Size = new System.Drawing.Size(75, 23);
         this.cancelBtn.TabIndex = 3;
         this.cancelBtn.Text = "Cancel";
         this.cancelBtn.UseVisualStyleBackColor = true;
         // 
         // CustomizeCliCommandsDialog
         // 
         this.AcceptButton = this.okBtn;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.cancelBtn;
         this.ClientSize = new System.Drawing.Size(851, 403);
         this.Controls.Add(this.commandsSplitContainer);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(400, 300);
         this.Name = "CustomizeCliCommandsDialog";
         this.ShowInTaskbar = false;
         this.Text = "Customize CLI Commands";
         this.commandsSplitContainer.Panel1.ResumeLayout(false);
         this.commandsSplitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.commandsSplitContainer)).EndInit();
         this.commandsSplitContainer.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.commandsGrid)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Bound to _cliCommandList in OnLoad. Its designer-wired events supply all the editing
      /// behaviour above.
      /// </summary>
      private Infragistics.Win.UltraWinGrid.UltraGrid commandsGrid;
      /// <summary>
      /// Also the form's AcceptButton, except while a cell is being edited.
      /// </summary>
      private System.Windows.Forms.Button okBtn;
      private System.Windows.Forms.Button cancelBtn;
      /// <summary>
      /// The splitter is fixed and the bottom panel is fixed, so only the grid panel changes size
      /// with the form.
      /// </summary>
      private System.Windows.Forms.SplitContainer commandsSplitContainer;
      private System.Windows.Forms.Button exportBtn;
      /// <summary>
      /// Disabled in OnLoad when the dialog is read-only, since an import replaces the whole list.
      /// </summary>
      private System.Windows.Forms.Button importBtn;
   }
}
