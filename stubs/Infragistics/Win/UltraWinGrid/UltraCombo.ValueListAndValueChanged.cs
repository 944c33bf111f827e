// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo (Infragistics Windows Forms): whether its list is open,
// ValueChanged (raised when another row is picked or the text changes) and its use as a column's value list: set as
// UltraGridColumn.ValueList, the combo becomes the column's drop-down editor.
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraCombo
    {
        private EventHandler valueChanged;

        public bool IsDroppedDown
        {
            get { return DroppedDown; }
        }

        public event EventHandler ValueChanged
        {
            add
            {
                if (valueChanged == null)
                {
                    SelectedIndexChanged += RaiseValueChanged;
                    TextChanged += RaiseValueChanged;
                }
                valueChanged += value;
            }
            remove
            {
                valueChanged -= value;
                if (valueChanged == null)
                {
                    SelectedIndexChanged -= RaiseValueChanged;
                    TextChanged -= RaiseValueChanged;
                }
            }
        }

        private void RaiseValueChanged(object sender, EventArgs e)
        {
            if (valueChanged != null) valueChanged(this, EventArgs.Empty);
        }

        public static implicit operator ValueList(UltraCombo combo)
        {
            return combo == null ? null : new ComboValueList(combo);
        }
    }

    /// <summary>Part of the stand-in: the value list that an UltraCombo given as a column's ValueList stands for.</summary>
    internal class ComboValueList : ValueList
    {
        public ComboValueList(UltraCombo combo) : base(combo.Name)
        {
            Combo = combo;
        }

        public UltraCombo Combo { get; private set; }
    }
}
