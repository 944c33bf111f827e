using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ElterixAPI;

using Infragistics.Win.UltraWinGrid;

namespace AlveRel
{
    public partial class AlveRelControl: System.Windows.Forms.UserControl
    {
    private void InitializeComponent()
        {
            this.ultraGridCtrl = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridCtrl)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGridCtrl
            // 
            this.ultraGridCtrl.BlockAreaSelection = false;
            this.ultraGridCtrl.BlockMouseDown = false;
            this.ultraGridCtrl.Location = new System.Drawing.Point(12, 12);
            this.ultraGridCtrl.Name = "ultraGridCtrl";
            this.ultraGridCtrl.Size = new System.Drawing.Size(712, 401);
            this.ultraGridCtrl.TabIndex = 0;
            this.ultraGridCtrl.AfterCellActivate += new System.EventHandler(this.ultraGridCtrl_AfterCellActivate);
            this.ultraGridCtrl.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridCtrl_AfterCellUpdate);
            this.ultraGridCtrl.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridCtrl_InitializeLayout);
            this.ultraGridCtrl.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGridCtrl_InitializeRow);
            this.ultraGridCtrl.AfterEnterEditMode += new System.EventHandler(this.ultraGridCtrl_AfterEnterEditMode);
            this.ultraGridCtrl.AfterExitEditMode += new System.EventHandler(this.ultraGridCtrl_AfterExitEditMode);
            this.ultraGridCtrl.AfterRowActivate += new System.EventHandler(this.ultraGridCtrl_AfterRowActivate);
            this.ultraGridCtrl.AfterRowsDeleted += new System.EventHandler(this.ultraGridCtrl_AfterRowsDeleted);
            this.ultraGridCtrl.AfterColRegionScroll += new Infragistics.Win.UltraWinGrid.ColScrollRegionEventHandler(this.ultraGridCtrl_AfterColRegionScroll);
            this.ultraGridCtrl.AfterRowRegionScroll += new Infragistics.Win.UltraWinGrid.RowScrollRegionEventHandler(this.ultraGridCtrl_AfterRowRegionScroll);
            this.ultraGridCtrl.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridCtrl_AfterCellListCloseUp);
            this.ultraGridCtrl.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGridCtrl_AfterSelectChange);
            this.ultraGridCtrl.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.ultraGridCtrl_BeforeSelectChange);
            this.ultraGridCtrl.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGridCtrl_BeforeEnterEditMode);
            this.ultraGridCtrl.BeforeColRegionScroll += new Infragistics.Win.UltraWinGrid.BeforeColRegionScrollEventHandler(this.ultraGridCtrl_BeforeColRegionScroll);
            this.ultraGridCtrl.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.ultraGridCtrl_BeforeCellUpdate);
            this.ultraGridCtrl.BeforeRowRegionScroll += new Infragistics.Win.UltraWinGrid.BeforeRowRegionScrollEventHandler(this.ultraGridCtrl_BeforeRowRegionScroll);
            this.ultraGridCtrl.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.ultraGridCtrl_Error);
            this.ultraGridCtrl.AfterPerformAction += new Infragistics.Win.UltraWinGrid.AfterUltraGridPerformActionEventHandler(this.ultraGridCtrl_AfterPerformAction);
            this.ultraGridCtrl.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.ultraGridCtrl_BeforeSortChange);
            this.ultraGridCtrl.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGridCtrl_AfterSortChange);
            this.ultraGridCtrl.Paint += new System.Windows.Forms.PaintEventHandler(this.ultraGridCtrl_Paint);
            this.ultraGridCtrl.GotFocus += new System.EventHandler(this.ultraGridCtrl_GotFocus);
            this.ultraGridCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGridCtrl_KeyDown);
            this.ultraGridCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ultraGridCtrl_KeyPress);
            this.ultraGridCtrl.LostFocus += new System.EventHandler(this.ultraGridCtrl_LostFocus);
            this.ultraGridCtrl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseClick);
            this.ultraGridCtrl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseDoubleClick);
            this.ultraGridCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseDown);
            this.ultraGridCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseMove);
            this.ultraGridCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseUp);
            this.ultraGridCtrl.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.ultraGridCtrl_CellDataError);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AlveRelControl_Paint);
            // 
            // AlveRelControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGridCtrl);
            this.Name = "AlveRelControl";
            this.Size = new System.Drawing.Size(736, 426);
            this.DragOver += new System.Windows.Forms.DragEventHandler(ultraGridCtrl_DragOver);
            this.DragDrop  += new System.Windows.Forms.DragEventHandler(ultraGridCtrl_DragDrop);
            this.SizeChanged += new System.EventHandler(this.AlveRelControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridCtrl)).EndInit();
            this.ResumeLayout(false);

    }

        private void InitializeGridAppearance()
        {
            //load up the grid apprearnce
            this.appearance1.BackColor = System.Drawing.Color.White;
            this.ultraGridCtrl.DisplayLayout.Appearance = this.appearance1;

            this.appearance5.FontData.Name = "Arial";
            this.appearance5.FontData.SizeInPoints = 8F;
            this.ultraGridCtrl.DisplayLayout.Override.CellAppearance = this.appearance5;

            this.ultraGridCtrl.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridCtrl.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridCtrl.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridCtrl.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridCtrl.DisplayLayout.Override.AllowGroupBy =  Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridCtrl.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.All & ~(Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None | Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.CopyWithHeaders);
                
            this.appearance2.BackColor = System.Drawing.Color.Transparent;
            this.ultraGridCtrl.DisplayLayout.Override.CardAreaAppearance = this.appearance2;
            this.ultraGridCtrl.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;

            this.appearance3.BackColor = m_HeaderBackColor;
            this.appearance3.BackColor2 = m_HeaderBackColor2;
            this.appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.appearance3.FontData.Name = "Arial";
            this.appearance3.FontData.SizeInPoints = 8F;
            this.appearance3.ForeColor = System.Drawing.Color.Black;
            this.appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;

                
            this.appearance3.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
            this.appearance3.BorderColor2 = System.Drawing.Color.FromArgb(156, 182, 205);
            this.appearance3.BorderColor3DBase = System.Drawing.Color.FromArgb(156, 182, 205);
            this.ultraGridCtrl.DisplayLayout.Override.ResetHeaderAppearance();
            this.ultraGridCtrl.DisplayLayout.Override.HeaderAppearance = this.appearance3;
            this.ultraGridCtrl.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;

                    
            this.ultraGridCtrl.DisplayLayout.Override.CellAppearance.BorderColor =
                System.Drawing.Color.FromArgb(214, 215, 231);
            
                
                this.ultraGridCtrl.DisplayLayout.Override.RowAppearance.BorderColor =
                System.Drawing.Color.FromArgb(214, 215, 231);

            this.ultraGridCtrl.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridCtrl.DisplayLayout.Appearance.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
            this.ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridCtrl.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
            this.ultraGridCtrl.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;

            this.appearance4.BackColor = m_HeaderBackColor;
            this.appearance4.BackColor2 = m_HeaderBackColor2;
            this.appearance4.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
            this.appearance4.BorderColor2 = System.Drawing.Color.FromArgb(156, 182, 205);
            this.appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.appearance4.BorderColor3DBase = System.Drawing.Color.FromArgb(156, 182, 205);
            this.ultraGridCtrl.DisplayLayout.Override.RowSelectorAppearance = this.appearance4;
            this.ultraGridCtrl.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            this.ultraGridCtrl.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            this.ultraGridCtrl.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            this.ultraGridCtrl.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridCtrl.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGridCtrl.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;


            this.appearance6.ForeColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
            this.appearance6.BackColor = System.Drawing.Color.FromArgb(255, 205, 145);
            this.ultraGridCtrl.DisplayLayout.Override.SelectedRowAppearance = this.appearance6;
            this.ultraGridCtrl.DisplayLayout.Override.SelectedCellAppearance = this.appearance6;


        }


        public Infragistics.Win.UltraWinGrid.UltraGrid UltraGridCtrl
        {
            get
            {
                return ultraGridCtrl;
            }
            set
            {
                ultraGridCtrl = value;
            }
        }

        internal class MenuInvoker
        {
            ElterixAPI.MenuInfo menuInfo;
            public MenuInvoker(ElterixAPI.MenuInfo inMenuInfo)
            {
                menuInfo = inMenuInfo;
            }
            public void OnInvoke(System.Object sender, System.EventArgs e)
            {
                //no we know that we are a menu item
                if ((sender as ToolStripItem) == null)
                    return;
                //and the top item that owns us is a context menu
                ToolStrip ts = (sender as ToolStripItem).Owner;
                if (ts == null)
                    return;

                if ((ts as ContextMenuStrip) == null)
                    return;

                Control parentControl = (ts as ContextMenuStrip).SourceControl;
                if (parentControl == null)
                    return;
                if ((parentControl as AlveRelControl) == null)
                    return;

                (parentControl as AlveRelControl)
                   .InvokeClrMethodForCurentRow(menuInfo.MethodInfo);
            }
        }

    }
}
