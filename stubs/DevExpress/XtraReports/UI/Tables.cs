// Stands in for the tables and cross-band controls of DevExpress.XtraReports.UI: a table holds its rows, a row its
// cells (each knows its parent); a cross-band control spans a start and an end band.
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public class XRTable : XRControl
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; private set; }

        protected internal override IEnumerable<XRControl> ChildControls
        {
            get { return Rows; }
        }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        [Browsable(false)]
        public XRTable Table
        {
            get { return Parent as XRTable; }
        }

        public XRTableCellCollection Cells { get; private set; }

        protected internal override IEnumerable<XRControl> ChildControls
        {
            get { return Cells; }
        }
    }

    [DefaultBindingProperty("Text")]
    public class XRTableCell : XRControl
    {
        [Browsable(false)]
        public XRTableRow Row
        {
            get { return Parent as XRTableRow; }
        }
    }

    public class XRTableRowCollection : XRControlCollection<XRTableRow>
    {
        public XRTableRowCollection(XRTable owner) : base(owner)
        {
        }
    }

    public class XRTableCellCollection : XRControlCollection<XRTableCell>
    {
        public XRTableCellCollection(XRTableRow owner) : base(owner)
        {
        }
    }

    public class XRCrossBandControl : XRControl
    {
        public Band StartBand { get; set; }

        public Band EndBand { get; set; }
    }
}
