// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): the
// settings of a layout that its bands, columns and rows take unless they set their own.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        private Appearance header;

        public UltraGridOverride()
        {
            CellAppearance = new Appearance();
            RowAppearance = new Appearance();
            RowAlternateAppearance = new Appearance();
            RowSelectorWidth = 15;
        }

        public Appearance CellAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance RowAlternateAppearance { get; set; }
        public Appearance HeaderAppearance
        {
            get { return header ?? (header = new Appearance()); }
            set { header = value; }
        }
        /// <summary>
        /// SelectedCellAppearance through TemplateAddRowAppearance start null in this stub, so
        /// reading a member off one throws until it is set; in Infragistics their getters create an
        /// Appearance on first use.
        /// </summary>
        public Appearance SelectedCellAppearance { get; set; }
        public Appearance SelectedRowAppearance { get; set; }
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance RowSelectorAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }

        public void ResetHeaderAppearance()
        {
            header = null;
        }

        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public MergedCellStyle MergedCellStyle { get; set; }
        public MultiCellSelectionMode MultiCellSelectionMode { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSizing RowSizing { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public int MinRowHeight { get; set; }
        public int DefaultRowHeight { get; set; }
        public int CellPadding { get; set; }
        public int RowSelectorWidth { get; set; }
    }
}
