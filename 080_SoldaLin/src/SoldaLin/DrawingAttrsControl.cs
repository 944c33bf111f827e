/*
 * Shows a project's drawing attributes in a grid, one attribute group at a time, and lets the user
 * add, remove and edit them. LoadDrawingAttrs must run first: it reads the attribute map from the
 * project and, when a drawing key resolves to a drawing, that drawing's per-drawing values.
 * Picking a group in the combo box refills the grid through UpdateGroupMemberItems. Edits are
 * checked and written into the in-memory maps as cells lose focus. SynchDrawingAttrs (also reached
 * through OkBnClicked) pushes both maps back to the project and the drawing.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;

using System.Windows.Forms;

using DxAPI;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace SoldaLin
{
   public partial class  DrawingAttrsControl : UserControl
    {
        protected nint m_pGProjPtr = IntPtr.Zero;
      
        public DrawingAttrsControl()
        {
            InitializeComponent( );
        }

      /// <summary>
      /// Commits any pending cell edit and writes both maps back, then always reports true.
      /// </summary>
      public bool OkBnClicked()
      {
         SynchDrawingAttrs();

         return true;
      }

      /// <summary>
      /// CurrentState is a flag set, so the InEdit bit is tested with a bitwise AND.
      /// </summary>
      public bool IsInEditMode()
      {
         UltraGridState gridState = this.ultraGridDrawingAttrs.CurrentState;
         if ((gridState & UltraGridState.InEdit) != 0)
            return true;

         return false;
      }

      /// <summary>
      /// Returns false and changes nothing when there is no project pointer. A null key, or a key
      /// that finds no drawing, leaves the control in project scope, where the Value column edits
      /// default values.
      /// </summary>
      public bool LoadDrawingAttrs( nint gprojPtr, string sptrDrwKey )
      {
         if ( gprojPtr == IntPtr.Zero )
            return false;

         // Stored before any other step because SynchDrawingAttrs skips all writing while this is
         // zero.
         pGProjPtr = gprojPtr;
         this.drawingAttrsMap = Project.GetDrawingAttrs( pGProjPtr );
         if ( sptrDrwKey != null )
         {
            this.Drw = Drawing.GetDrawing( sptrDrwKey );
            if ( Drw != null )
            {
               // isDrawingScope must be set before SetTableColumns runs, because the value column
               // caption is chosen from it. drawingAttrValsMap is only filled here, so every later
               // read of it is guarded by isDrawingScope.
               this.isDrawingScope = true;
               this.drawingAttrValsMap = this.Drw.GetDrawingAttrVals();
            }
         }

         // A fresh table is bound before its columns exist. SetTableColumns then adds them in the
         // order name, type, value, which the hard-coded cell indexes 0 and 2 depend on.
         this.dataTable = new DataTable();
         this.ultraGridDrawingAttrs.DataSource = dataTable;

         // Adding the grid to the panel.
         this.ultraGridDrawingAttrs.Parent = this.panelDrawingAttrs;
         this.ultraGridDrawingAttrs.Dock = DockStyle.Fill;

         ultraGridDrawingAttrs.UpdateMode = UpdateMode.OnUpdate;

         // The order matters. Columns and the Yes/No value list must exist before AddGroupItems
         // selects a group, because that selection fires the handler that fills the grid and
         // styles its rows.
         this.SetTableColumns();
         this.SetGridWidth();
         this.SetGridValueLists();
         this.AddGroupItems();
         // While the active value cell holds an illegal value, the group combo box counts as
         // read-only, so the user cannot switch groups away from it.
         roComboBoxAttrGroups.IsReadOnly = new ZenviNo.RoComboBox.isReadOnly(this.IsReadOnlyGroupAttrsComboBox);

         return true;
      }

      private void SetTableColumns()
      {
         DataColumn tableAttrNameColumn = dataTable.Columns.Add();
         tableAttrNameColumn.ColumnName = Resource.IDS_ATTR_NAME;
         tableAttrNameColumn.Caption = "Attribute name";
         tableAttrNameColumn.ReadOnly = true;
         // The name column is both unique and the primary key, so dataTable.Rows.Find in
         // buttonRemoveAttr_Click can locate a row by attribute name.
         tableAttrNameColumn.Unique = true;

         DataColumn tableAttrTypeColumn = dataTable.Columns.Add();
         tableAttrTypeColumn.ColumnName = Resource.IDS_ATTR_TYPE;
         tableAttrTypeColumn.Caption = "Type";
         tableAttrTypeColumn.ReadOnly = true;

         DataColumn tableAttrValueColumn = dataTable.Columns.Add();
         tableAttrValueColumn.ColumnName = Resource.IDS_ATTR_VALUE;
         if ( this.isDrawingScope )
            tableAttrValueColumn.Caption = "Value";
         else
            tableAttrValueColumn.Caption = "Default value";
         tableAttrValueColumn.ReadOnly = false;

         DataColumn[] primaryKey = { tableAttrNameColumn };
         dataTable.PrimaryKey = primaryKey;
      }

      private void SetGridValueLists()
      {
         // The list is registered under the same resource key that SetAttrValCellType later uses
         // to look it up. It maps stored value 0 to the yes text and 1 to the no text.
         ValueList valueListYesNo = this.ultraGridDrawingAttrs.DisplayLayout.ValueLists.Add( Resource.IDS_ATTR_TYPE_YES_NO );

         valueListYesNo.ValueListItems.Add( 0, Resource.IDS_ATTR_TYPE_YES );
         valueListYesNo.ValueListItems.Add( 1, Resource.IDS_ATTR_TYPE_NO );
      }

      private void SetGridWidth()
      {
         ultraGridDrawingAttrs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      }

      /// <summary>
      /// The pending cell edit is committed, or reverted if it is illegal, before the early return,
      /// so the maps always reflect the grid.
      /// </summary>
      public void SynchDrawingAttrs()
      {
         CommitGridChanges();

         if ( pGProjPtr == IntPtr.Zero )
            return;

         Project.SynchDrawingAttrs( pGProjPtr, this.drawingAttrsMap );

         if ( this.isDrawingScope )
         {
            Drw.SynchDrawingAttrVals( this.drawingAttrValsMap );
         }
      }


      /// <summary>
      /// Rebuilds the group list from the general group plus each distinct GroupName in
      /// drawingAttrsMap. A group therefore disappears once it has no attributes left.
      /// </summary>
      private void AddGroupItems()
      {
        // Save the previous selected group
        string prevSelectedAttrGroup = "";
        if (roComboBoxAttrGroups.SelectedValue != null )
          prevSelectedAttrGroup = roComboBoxAttrGroups.SelectedValue.ToString();

        this.roComboBoxAttrGroups.Items.Clear();
        roComboBoxAttrGroups.Items.Add( Resource.IDS_ATTR_GENERAL_GROUP );

        // FindStringExact keeps duplicates out. For example, three attributes in group "Pipe" add
        // a single "Pipe" entry.
        foreach ( string keyName in this.drawingAttrsMap.Keys )
        {
          DrawingAttr attr = this.drawingAttrsMap[keyName];

          string attrGroup = attr.GroupName;
          if ( roComboBoxAttrGroups.FindStringExact( attrGroup ) == -1 )
            roComboBoxAttrGroups.Items.Add( attrGroup );
        }

       // With no earlier value the first entry, the general group, is chosen. That selection
       // change is what triggers UpdateGroupMemberItems.
       if (this.roComboBoxAttrGroups.Items != null && this.roComboBoxAttrGroups.Items.Count > 0)
        {
          if ( prevSelectedAttrGroup.Length == 0 )
            this.roComboBoxAttrGroups.SelectedIndex = 0;
          else
            this.roComboBoxAttrGroups.SelectedValue = prevSelectedAttrGroup;
        }
      }

      /// <summary>
      /// Clears the table and re-adds only the attributes whose GroupName equals the selected
      /// group.
      /// </summary>
      private void UpdateGroupMemberItems()
      {
         this.dataTable.Rows.Clear();

         if ( drawingAttrsMap == null )
            return;

         foreach ( string keyName in this.drawingAttrsMap.Keys )
         {
            DrawingAttr attr = this.drawingAttrsMap[ keyName ];
            if ( string.Compare( attr.GroupName, roComboBoxAttrGroups.SelectedItem.ToString() ) != 0 )
               continue;

            DataRow aRow = dataTable.NewRow();
            aRow[ Resource.IDS_ATTR_NAME ] = attr.Name;

            switch ( attr.Type )
            {
               case DxAPIAttrType.Int: aRow[ Resource.IDS_ATTR_TYPE ] = Resource.IDS_ATTR_TYPE_INT; break;
               case DxAPIAttrType.Text: aRow[ Resource.IDS_ATTR_TYPE ] = Resource.IDS_ATTR_TYPE_TEXT; break;
               case DxAPIAttrType.YesNo: aRow[ Resource.IDS_ATTR_TYPE ] = Resource.IDS_ATTR_TYPE_YES_NO; break;
            }

            // A stored drawing value of "" means the drawing has no override, so the default is
            // shown. For example, with default "10" and stored "", the cell shows "10".
            if ( this.isDrawingScope && this.drawingAttrValsMap.ContainsKey( attr.Name ) )
            {
               if ( this.drawingAttrValsMap[ attr.Name ].Length == 0 )
                  aRow[ Resource.IDS_ATTR_VALUE ] = attr.DefaultValue;
               else
                  aRow[ Resource.IDS_ATTR_VALUE ] = this.drawingAttrValsMap[ attr.Name ];
            }
            else
               aRow[ Resource.IDS_ATTR_VALUE ] = attr.DefaultValue;

            // The row must be added before styling, because the three Set methods find the grid
            // row by name through GetGridRow.
            dataTable.Rows.Add( aRow );

            this.SetAttrValFont(attr);
            this.SetAttrValCellType(attr);
            this.SetAttrValCellAccessRights( attr );

            this.ultraGridDrawingAttrs.DisplayLayout.Bands[ 0 ].Columns[ 0 ].SortIndicator = SortIndicator.Ascending;
         }
      }

      private void SetAttrValFont( DrawingAttr attr )
      {
         UltraGridRow aRow = GetGridRow( attr.Name );
         if ( aRow == null )
            return;

         // Bold marks a value that this drawing overrides with a non-empty entry. Default values
         // and project-scope values stay regular.
         if ( isDrawingScope && this.drawingAttrValsMap.ContainsKey( attr.Name ) && this.drawingAttrValsMap[ attr.Name ].Length > 0 )
            aRow.Cells[ 2 ].Appearance.FontData.Bold = DefaultableBoolean.True;
         else
            aRow.Cells[ 2 ].Appearance.FontData.Bold = DefaultableBoolean.False;
      }

      private void SetAttrValCellAccessRights( DrawingAttr attr )
      {
         UltraGridRow aRow = GetGridRow( attr.Name );
         if ( aRow == null )
            return;

         DxAPIAttrAccessRights accessRgts = attr.AccessRights;
         // Only these two rights lock the value cell. Every other right keeps the grid's editable
         // default.
         if ( accessRgts == DxAPIAttrAccessRights.ReadWrite ||
            accessRgts == DxAPIAttrAccessRights.ReadOnly )
            aRow.Cells[2].Activation = Activation.NoEdit;
      }

      /// <summary>
      /// Scans the visible grid rows linearly. It returns null when the name is not among them, and
      /// callers then skip styling.
      /// </summary>
      private UltraGridRow GetGridRow( string attrName )
      {
         foreach ( UltraGridRow aRow in this.ultraGridDrawingAttrs.Rows )
         {
            if ( aRow.Cells[ 0 ].Value.ToString() == attrName )
               return aRow;
         }

         return null;
      }

      private void SetAttrValCellType( DrawingAttr attr )
      {
         UltraGridRow aRow = GetGridRow( attr.Name );
         if ( aRow == null )
            return;

         switch ( attr.Type )
         {
            case DxAPIAttrType.Int:
            case DxAPIAttrType.Text:
               break;

            case DxAPIAttrType.YesNo:
               // Yes/No cells get the shared value list. Their value is then taken from the
               // drawing map whenever the key exists, even when the stored value is empty.
               aRow.Cells[ 2 ].ValueList = ultraGridDrawingAttrs.DisplayLayout.ValueLists[ Resource.IDS_ATTR_TYPE_YES_NO ];
               if ( this.isDrawingScope && this.drawingAttrValsMap.ContainsKey( attr.Name ) )
                  aRow.Cells[ 2 ].Value = drawingAttrValsMap[ attr.Name ];
               else
                  aRow.Cells[ 2 ].Value = attr.DefaultValue;

               break;

            default: break;
         }
      }

      private void buttonAddAttr_Click( object sender, EventArgs e )
      {
        // Commits the pending edit before the dialog opens, so the maps are current when
        // uniqueness is checked.
        CommitGridChanges();

        AddDrawingAttrForm addDrawingAttrDlg = new AddDrawingAttrForm();
        addDrawingAttrDlg.Initialize( roComboBoxAttrGroups.Items, roComboBoxAttrGroups.SelectedItem, this.isDrawingScope );
        if ( addDrawingAttrDlg.ShowDialog() != DialogResult.OK )
          return;

        string attrName = addDrawingAttrDlg.AttrName;
        string attrGroupName = addDrawingAttrDlg.AttrGroupName;
        string errMsg = "";
        if ( !this.IsUniqueAttr( attrName, attrGroupName, ref errMsg ) )
        {
          MessageBox.Show( errMsg, Resource.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          return;
        }

        DrawingAttr newAttr = new DrawingAttr();
        string newAttrVal = addDrawingAttrDlg.AttrVal;
        string defaultValue = "";
        // In project scope the entered value becomes the default. In drawing scope the default
        // stays "" and the entry is stored only as this drawing's value.
        if ( !this.isDrawingScope )
          defaultValue = newAttrVal;

        // New attributes get ReadWriteDelete, the only right that AfterSelectChange accepts for
        // enabling Remove.
        newAttr.Init( attrName, attrGroupName, addDrawingAttrDlg.AttrType, defaultValue, DxAPIAttrAccessRights.ReadWriteDelete );

        this.drawingAttrsMap.Add( newAttr.Name, newAttr );

        if ( this.isDrawingScope && newAttrVal.Length > 0 )
           this.drawingAttrValsMap[ attrName ] = newAttrVal;

        // The group list is rebuilt only for a new group name. Selecting the group afterwards may
        // not change the index, so the grid is refilled explicitly.
        if ( roComboBoxAttrGroups.FindStringExact( newAttr.GroupName ) == -1 )
          this.AddGroupItems();

        roComboBoxAttrGroups.SelectedItem = newAttr.GroupName;
        this.UpdateGroupMemberItems();
      }

      /// <summary>
      /// Treats attribute names and group names as one namespace. For example, with an attribute
      /// "Size", a new group "Size" is rejected, and so is a new attribute named after an existing
      /// group or after its own group.
      /// </summary>
      private bool IsUniqueAttr( string newAttrName, string newAttrGroupName, ref string errMsg )
      {
        if ( this.drawingAttrsMap.ContainsKey( newAttrName ) )
        {
          errMsg = string.Format( Resource.IDS_FAILED_TO_CREATE_ATTR_ALREADY_EXISTS, newAttrName );
          return false;
        }

        if ( this.drawingAttrsMap.ContainsKey( newAttrGroupName ) )
        {
          errMsg = string.Format( Resource.IDS_FAILED_TO_CREATE_ATTR_GROUP_ALREADY_EXISTS, newAttrGroupName );
          return false;
        }

        if ( this.roComboBoxAttrGroups.Items.Contains( newAttrName ) )
        {
          errMsg = string.Format( Resource.IDS_FAILED_TO_CREATE_ATTR_ALREADY_EXISTS, newAttrName );
          return false;
        }

        if ( newAttrName.Equals( newAttrGroupName ) )
        {
          errMsg = Resource.IDS_FAILED_TO_CREATE_ATTR_SAME_GROUP_AND_ATTR_NAME;
          return false;
        }

        return true;
      }

      private void buttonRemoveAttr_Click( object sender, EventArgs e )
      {
        if ( this.isDrawingScope )
		    {
          // In drawing scope the user must confirm, since the attribute leaves the project map and
          // so every drawing.
          if ( MessageBox.Show( Resource.IDS_ATTR_REMOVAL_FROM_ALL_DRAWINGS, Resource.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.Cancel )
		      return;
		    }
        // Names are copied out first because deleting rows inside the loop would change the
        // Selected.Rows collection being iterated.
        List<string> selectedAttrNames = new List<string>();
        foreach ( UltraGridRow aRow in this.ultraGridDrawingAttrs.Selected.Rows )
          selectedAttrNames.Add( aRow.Cells[ 0 ].Value.ToString() );

        foreach ( string attrName in selectedAttrNames )
        {

				  this.drawingAttrsMap.Remove( attrName );
				  if ( this.isDrawingScope )
				    this.drawingAttrValsMap.Remove( attrName );

          // Delete only marks the row as deleted. The maps are the data that SynchDrawingAttrs
          // sends back.
          DataRow dRow = dataTable.Rows.Find( attrName );
          if ( dRow != null )
            dRow.Delete();
        }

        // An emptied grid means the current group may now have no attributes, so the group list is
        // rebuilt and the grid refilled.
        if ( this.ultraGridDrawingAttrs.Rows.Count == 0 )
        {
          this.AddGroupItems();
          this.UpdateGroupMemberItems();
        }

        buttonRemoveAttr.Enabled = false;
      }

      private void roComboBoxAttrGroups_SelectedIndexChanged( object sender, EventArgs e )
      {
        UpdateGroupMemberItems();
      }

      /// <summary>
      /// Rows may only be removed through the Remove button, which also updates the maps.
      /// </summary>
      private void ultraGridDrawingAttrs_BeforeRowsDeleted( object sender, BeforeRowsDeletedEventArgs e )
      {
         // Do not allow deletion.
         e.Cancel = true;
      }

      private void ultraGridDrawingAttrs_BeforeCellUpdate( object sender, BeforeCellUpdateEventArgs e )
      {
         if ( e.Cell == null )
            return;

         this.CommitGridCellChanges( e.Cell );
      }

      /// <summary>
      /// Unknown names fail without showing a message. Known names are checked against their type
      /// by DrawingAttr.IsLegalValue, and the warning appears only when bShowErrorMsg is set.
      /// </summary>
      private bool IsLegalAttr( string attrName, string attrVal, bool bShowErrorMsg )
      {
         if ( !this.drawingAttrsMap.ContainsKey( attrName ) )
            return false;

         DrawingAttr attr = this.drawingAttrsMap[ attrName ];

         string errMsg = "";
         bool bOk = DrawingAttr.IsLegalValue( attrName, attr.Type, attrVal, ref errMsg );
         if ( bShowErrorMsg && !bOk )
         {
            MessageBox.Show( errMsg, Resource.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OK, MessageBoxIcon.Warning );
         }

         return bOk;
      }

      private bool IsReadOnlyGroupAttrsComboBox()
      {
          // This also shows the validation warning as a side effect, because
          // CanCommitGridCellChanges asks IsLegalAttr to display it.
          return !CanCommitGridChanges();
      }

      private bool CanCommitGridChanges()
      {
         UltraGridCell aCell = ultraGridDrawingAttrs.ActiveCell;
         if ( aCell == null )
            return true;

         return CanCommitGridCellChanges( aCell );
      }

      /// <summary>
      /// Only the value column (index 2) is validated. Name and type cells always pass.
      /// </summary>
      private bool CanCommitGridCellChanges( UltraGridCell cell )
      {
         if ( cell == null )
            return true;

         // Only if the cell is in attribute value column.
         if ( cell.Column.Index != 2 )
            return true;

         string attrName = cell.Row.Cells[ 0 ].Text;
         string attrVal = cell.GetText( Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth );
         if ( !IsLegalAttr( attrName, attrVal, true ) )
            return false;

         return true;
      }

      /// <summary>
      /// Called before adding, before syncing, and whenever a cell is about to lose focus. A legal
      /// value is written to the maps, and an illegal one is reverted so the maps never see it.
      /// </summary>
      private void CommitGridChanges()
      {
         UltraGridCell aCell = this.ultraGridDrawingAttrs.ActiveCell;
         if ( aCell == null )
            return;

         if ( this.CanCommitGridCellChanges( aCell ) )
            this.CommitGridCellChanges( aCell );
         else
            RevertGridChanges();
      }

      private void RevertGridChanges()
      {
         UltraGridCell aCell = this.ultraGridDrawingAttrs.ActiveCell;
         if ( aCell == null )
            return;

         // OriginalValue is the cell's value before the current edit began.
         aCell.Value = aCell.OriginalValue;
      }

      private void CommitGridCellChanges( UltraGridCell cell )
      {
         if ( cell == null )
            return;

         // Only if the cell is in attribute value column.
         if ( cell.Column.Index != 2 )
            return;

         string attrName = cell.Row.Cells[ 0 ].Text;
         string newVal = cell.GetText( Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth );

         // In project scope the text simply becomes the attribute's default.
         if ( !this.isDrawingScope )
         {
            this.drawingAttrsMap[ attrName ].DefaultValue = newVal;
         }
         else
         {
            // In drawing scope only a non-empty value that differs from the default is stored. For
            // example, with default "5": typing "7" stores "7"; typing "5" or clearing the cell
            // sets the entry to "" and puts "5" back in the cell.
            if ( newVal != this.drawingAttrsMap[ attrName ].DefaultValue && newVal.Length > 0 )
               this.drawingAttrValsMap[ attrName ] = newVal;
            else
            {
               if ( this.drawingAttrValsMap.ContainsKey( attrName ) )
                  this.drawingAttrValsMap[ attrName ] = "";

          	   cell.Value = this.drawingAttrsMap[ attrName ].DefaultValue;
            }
         }

         // Re-applied so the bold state follows whether an override now exists.
         this.SetAttrValFont( this.drawingAttrsMap[ attrName ] );
      }

      private void ultraGridDrawingAttrs_BeforeCellDeactivate( object sender, CancelEventArgs e )
      {
         this.CommitGridChanges();
      }

      /// <summary>
      /// Remove is enabled only when at least one row is selected and every selected attribute has
      /// ReadWriteDelete rights. Any other right disables it at once.
      /// </summary>
      private void ultraGridDrawingAttrs_AfterSelectChange( object sender, AfterSelectChangeEventArgs e )
      {
        if (ultraGridDrawingAttrs.Selected.Rows != null)
        {
          foreach (UltraGridRow aRow in ultraGridDrawingAttrs.Selected.Rows)
          {
            string attrName = aRow.Cells[0].Value.ToString();
            if (this.drawingAttrsMap[attrName].AccessRights != DxAPIAttrAccessRights.ReadWriteDelete)
            {
              this.buttonRemoveAttr.Enabled = false;
              return;
            }
          }
          this.buttonRemoveAttr.Enabled = true;
          this.buttonRemoveAttr.Enabled = ultraGridDrawingAttrs.Selected.Rows.Count > 0;
        }
      }

      public nint pGProjPtr
      {
         get { return m_pGProjPtr; }
         set { m_pGProjPtr = value; }
      }

      public Drawing Drw
      {
         get { return m_drawing; }
         set { m_drawing = value; }
      }

      public Dictionary<string, DrawingAttr> drawingAttrsMap
      {
         get { return m_drawingAttrsMap; }
         set { m_drawingAttrsMap = value; }
      }

      public Dictionary<string, string> drawingAttrValsMap
      {
         get { return m_drawingAttrValsMap; }
         set { m_drawingAttrValsMap = value; }
      }

      private DataTable dataTable
      {
         get { return m_dataTable; }
         set { m_dataTable = value; }
      }

      protected bool isDrawingScope
      {
         get { return m_isDrawingScope; }
         set { m_isDrawingScope = value; }
      }

      /// <summary>
      /// Set only when LoadDrawingAttrs resolves the drawing key.
      /// </summary>
      protected Drawing m_drawing;
      protected Dictionary<string, DrawingAttr> m_drawingAttrsMap;
      /// <summary>
      /// Maps attribute names to this drawing's values. An empty string means the default applies.
      /// </summary>
      protected Dictionary<string, string> m_drawingAttrValsMap;

    private DataTable m_dataTable;
      private bool m_isDrawingScope;

      protected const int ATTR_NAME_COLUMN = 0;
      protected const int ATTR_TYPE_COLUMN = 1;
      protected const int ATTR_VAL_COLUMN = 2;
   }
}
