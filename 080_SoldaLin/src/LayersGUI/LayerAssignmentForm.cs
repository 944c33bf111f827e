/*
 * Shows every layer of the active drawing as a grid row with a three-state check and a name, and
 * on Assign writes those checks back to the selected foreground shapes. On load, Init builds a
 * two-column DataTable bound to the grid, then FillData marks each layer as holding all, some or
 * none of the selected shapes. Layers added with New exist only as table rows until Apply runs.
 * Apply, inside one named action, creates any missing layer constraints and adds or removes the
 * selected shapes according to each row's check. Init must run before FillData or AddNewLayer,
 * since both write to dataSet.Tables[0].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DxAPI;
using Constraint = DxAPI.Constraint;

namespace LayersGUI
{
  public partial class LayerAssignmentForm : Form
  {
    /// <summary>
    /// Check states of a row: no selected shape on the layer, every selected shape on it, or only
    /// some of them.
    /// </summary>
    private enum ActiveLayer
    {
      Off = 0,
      On,
      Mixed
    }

    private DataSet dataSet
    {
      get;
      set;
    }

    private DataTable dataTable
    {
      get;
      set;
    }

    /// <summary>
    /// Modal entry point; the DialogResult is passed back as its integer value through dlgRes.
    /// </summary>
    public static void Show(ref int dlgRes)
    {
      LayerAssignmentForm form = new LayerAssignmentForm();
      DialogResult res = form.ShowDialog();
      dlgRes = (int)res;
    } // Show method

    public LayerAssignmentForm()
    {
      InitializeComponent();

      // The dirty-state handler enables Assign as soon as a check cell is edited, before the edit
      // is committed to the table.
      dataGridViewLayerAssignment.CurrentCellDirtyStateChanged += new EventHandler(dataGridViewLayerAssignment_CellDirtyStateChanged);
      dataGridViewLayerAssignment.CellContentClick += new DataGridViewCellEventHandler(dataGridViewLayerAssignment_CellContentClick);
      dataGridViewLayerAssignment.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewLayerAssignment_CellValueChanged);
    } // LayerAssignmentForm constructor

    /// <summary>
    /// DataSource generates the grid columns from the table, so grid column 0 is the Boolean Active
    /// column and column 1 is the read-only Name column.
    /// </summary>
    private void Init()
    {
      dataTable = new DataTable();
      dataSet = new DataSet();
      dataSet.Tables.Add(dataTable);

      DataColumn column = new DataColumn("Active");
      column.DataType = System.Type.GetType("System.Boolean");
      column.ReadOnly = false;
      dataTable.Columns.Add(column);

      column = new DataColumn("Name");
      column.ReadOnly = true;
      dataTable.Columns.Add(column);

      dataGridViewLayerAssignment.DataSource = dataTable.DefaultView;

      // The check column is fixed at 24 pixels with no header text; the name column fills the
      // remaining width.
      for (int i = 0; i < dataGridViewLayerAssignment.Columns.Count; i++)
      {
        DataGridViewColumn col = dataGridViewLayerAssignment.Columns[i];
        if (i == 0)
        {
          col.Resizable = DataGridViewTriState.False;
          col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
          col.HeaderText = "";
          col.Width = 24;
        }
        else
        {
          col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
          col.Resizable = DataGridViewTriState.False;
          col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }
      }
      DataGridViewColumn dgv1c1 = dataGridViewLayerAssignment.Columns[0];

      if (dgv1c1 != null)
      {
        // The cast succeeds only if the generated column is a checkbox column; ThreeState lets a
        // cell show the Mixed state.
        DataGridViewCheckBoxColumn chk = dgv1c1 as DataGridViewCheckBoxColumn;

        if (chk != null)
        {
          chk.TrueValue = ActiveLayer.On;
          chk.FalseValue = ActiveLayer.Off;
          chk.IndeterminateValue = ActiveLayer.Mixed;
          chk.ThreeState = true;
          chk.ValueType = typeof(ActiveLayer);
          chk.ValueType = typeof(ActiveLayer);
        }
      }
    } // Init method


    /// <summary>
    /// Repeats NewLayerForm until the user cancels or gives an unused name. A name is in use if the
    /// drawing has a layer constraint of that name or any table row matches it ignoring case, so
    /// "Walls" blocks "walls". An unused name is added as an On row, which ends the loop.
    /// </summary>
    private bool AddNewLayer()
    {
      Drawing drawing = Project.ActiveDrawing;
      if (null == drawing)
        return false;
      while (true)
      {
        NewLayerForm form = new NewLayerForm();
        DialogResult res = form.ShowDialog();
        if (DialogResult.OK != res)
          break;
        Constraint layerCtr = drawing.GetLayerConstraintByName(form.LayerName);
        bool bExisting = null != layerCtr;
        if (!bExisting)
        {
          foreach (DataRow lyrRow in dataSet.Tables[0].Rows)
          {
            string lyrName = lyrRow["Name"] as string;
            if (bExisting = (string.Compare(lyrName, form.LayerName, true) == 0))
              break;
          } // foreach lyrRow in layerTable.Rows
        } // if not existing in drawing
        if (!bExisting)
        {
          return AddNewLayerToList(form.LayerName);
        }
        else
        {
          MessageBox.Show("The name '" + form.LayerName + "' already in use. Choose another name.", "New Layer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        } // else if existing
      } // while
      return true;
    } // AddNewLayer method

    /// <summary>
    /// With no layers in the drawing, the new-layer dialog is shown and the layers are queried
    /// again; a row added there lives only in the table, so the query can still come back empty.
    /// </summary>
    private bool FillData()
    {
      Drawing drawing = Project.ActiveDrawing;
      if (null == drawing)
        return false;
      List<Constraint> layerConstraints = drawing.GetLayerConstraints();
      if (null == layerConstraints || layerConstraints.Count == 0)
      {
        AddNewLayer();
        layerConstraints = drawing.GetLayerConstraints();
        if (null == layerConstraints || layerConstraints.Count == 0)
          return false;
      }
      List<Shape> shapes = drawing.GetSelectedShapes(Layer.DXAPI_LAYER_FOREGROUND);
      if (null == shapes)
        return false;

      List<Constraint> constraints = drawing.GetAttachedConstraints(shapes);
      List<Constraint> allConstraints = new List<Constraint>();

      if (null != constraints)
      {
        // A constraint goes into allConstraints only if every selected shape is in its Shapes
        // list. The count test drops smaller ones first: with A, B, C selected, a constraint
        // holding A, B is skipped, and one holding A, B, C, D is kept.
        foreach (Constraint constr in constraints)
        {
          if (constr.Shapes.Count >= shapes.Count)
          {
            bool foundAll = false;
            foreach (Shape shape in shapes)
            {
              if (!(foundAll = (null != constr.Shapes.Find(s => s == shape))))
                break;
            }
            if (foundAll)
            {
              allConstraints.Add(constr);
            }
          } // if constr.Shapes.Count() >= shapes.Count()
        } // foreach constr in constraints
      }

      foreach (Constraint constain in layerConstraints)
      {
        ActiveLayer active = ActiveLayer.Off;

        // On if the layer holds all selected shapes, Mixed if it is attached to some of them,
        // otherwise Off. With no attached constraints at all, every layer stays Off.
        if (null != constraints && constraints.Count > 0)
        {
          if (allConstraints.Count > 0)
          {
            Constraint all = allConstraints.Find(s => s == constain);
            if (null != all)
            {
              active = ActiveLayer.On;
            }
          } // if allConstraints
          if (ActiveLayer.On != active)
          {
            Constraint some = constraints.Find(s => s == constain);
            if (null != some)
            {
              active = ActiveLayer.Mixed;
            }
            else
            {
              active = ActiveLayer.Off;
            }
          } // if not allConstraints
        } // if constraints
        AddLayerToList(constain.Name, active);
      } // foreach constrain in layerConstraints

      return true;
    } // FillData method

    /// <summary>
    /// An empty name is rejected. For Mixed, Active is left unset, so the cell shows the
    /// indeterminate state.
    /// </summary>
    private bool AddLayerToList(string name, ActiveLayer Active)
    {
      if (string.Empty == name)
        return false;
      DataRow row = dataSet.Tables[0].NewRow();
      if (ActiveLayer.Mixed != Active)
      {
        row["Active"] = Active;
      }
      row["Name"] = name;
      dataSet.Tables[0].Rows.Add(row);
      return true;
    } // AddLayerToList method

    /// <summary>
    /// A newly added row enables Assign, because it is a change that Apply must write.
    /// </summary>
    private bool AddNewLayerToList(string layerName)
    {
      bool res = AddLayerToList(layerName, ActiveLayer.On);
      if (res)
        buttonOK.Enabled = true;
      return res;
    } // AddNewLayerToList method

    /// <summary>
    /// The update runs between BeginAction and EndAction named "GLayerAssignment". The finally
    /// block calls EndAction even when internal_Apply throws, and any exception makes the result
    /// false.
    /// </summary>
    private bool Apply()
    {
      try
      {
        DxAPI.Application app = DxAPI.Application.ActiveApplication;
        app.BeginAction("GLayerAssignment");
        try
        {
          internal_Apply();
        }
        finally
        {
          app.EndAction("GLayerAssignment");
        }
      }
      catch (Exception)
      {
        return false;
      } // catch

      return true;
    } // Apply method

    private bool internal_Apply()
    {
      Drawing drawing = Project.ActiveDrawing;
      if (null == drawing)
        return false;
      List<Shape> shapes = drawing.GetSelectedShapes(Layer.DXAPI_LAYER_FOREGROUND);
      if (null == shapes)
        return false;
      
      // A row whose name has no layer constraint gets a new one that is made visible, printable
      // and reportable.
      foreach (DataRow row in dataSet.Tables[0].Rows)
      {
        string name = row["Name"] as string;
        Constraint constraint = drawing.GetLayerConstraintByName(name);
        if (null == constraint)
        {
          constraint = drawing.AddLayerConstraint(name);
          if (null == constraint)
            continue;
          constraint.SetVisibility(true, true);
          constraint.SetPrintability(true, true);
          constraint.SetReportability(true, true);
        }
        // An unset Active cell yields null here, so an untouched Mixed row neither adds nor
        // removes shapes. A checked row activates the layer and adds each selected shape it lacks;
        // an unchecked row deactivates it and removes the selected shapes.
        bool? active = row["Active"] as bool?;
        if (active.HasValue)
        {
          constraint.SetActive(true == active, true);
          // add or remove shape
          if (constraint.Active)
          {
            foreach (Shape shape in shapes)
            {
              if (!constraint.ContainsShape(shape))
              {
                constraint.AddShape(shape);
              }
            }
          }
          else
          {
            constraint.RemoveShapes(shapes);
          }
        } // if active
      } // foreach row in layer table
      // Redraws the drawing so the new assignments show.
      drawing.Invalidate();
      return true;
    }// internal_Apply method

    private void buttonNewLayer_Click(object sender, EventArgs e)
    {
      AddNewLayer();
    } // buttonNewLayer_Click method

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      this.Close();
    } // buttonCancel_Click method

    /// <summary>
    /// The dialog closes with OK whatever Apply returns.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      Apply();
      DialogResult = DialogResult.OK;
      this.Close();
    } // buttonOK_Click method

    public void dataGridViewLayerAssignment_CellDirtyStateChanged(object sender, EventArgs e)
    {
      buttonOK.Enabled = true;
    } // dataGridViewLayerAssignment_CellDirtyStateChanged method

    /// <summary>
    /// Init has to come first, because FillData adds its rows to the table that Init creates.
    /// </summary>
    private void LayerAssignmentForm_Load(object sender, EventArgs e)
    {
      Init();
      FillData();
    } // LayerAssignmentForm_Load method

    private void dataGridViewLayerAssignment_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {

    }

    private void dataGridViewLayerAssignment_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {

    } // dataGridViewLayerAssignment_CellValueChanged method

  } // LayerAssignmentForm class
} //LayersGUI
