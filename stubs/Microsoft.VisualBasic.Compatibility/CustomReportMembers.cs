// Stand-in for the VB6 control arrays of Microsoft.VisualBasic.Compatibility.VB6 (BaseControlArray and its
// PanelArray, ButtonArray, LabelArray), as the custom-report wizard (133) uses them: controls kept by index, and
// a Click event of the array raised for a click on any of its controls (the sender is the control).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public abstract class BaseControlArray : Component, ISupportInitialize
    {
        private readonly SortedDictionary<short, Control> controls = new SortedDictionary<short, Control>();

        protected BaseControlArray() { }
        protected BaseControlArray(IContainer container) { container?.Add(this); }

        /// <summary>
        /// Only Click is forwarded. The real arrays declare and forward each event of their control
        /// type, such as MouseDown or KeyPress for a ButtonArray.
        /// </summary>
        public event EventHandler Click;

        public void SetIndex(Control o, short Index)
        {
            controls[Index] = o;
            o.Click -= OnClick;
            o.Click += OnClick;
        }

        public short GetIndex(Control o)
        {
            foreach (KeyValuePair<short, Control> pair in controls)
                if (pair.Value == o) return pair.Key;
            return -1;
        }

        public int Count => controls.Count;
        public short LBound() => controls.Count == 0 ? (short)0 : controls.Keys.First();
        public short UBound() => controls.Count == 0 ? (short)-1 : controls.Keys.Last();

        protected Control Item(short Index)
        {
            Control control;
            if (!controls.TryGetValue(Index, out control)) throw new IndexOutOfRangeException("Control array element " + Index + " doesn't exist");
            return control;
        }

        private void OnClick(object sender, EventArgs e) { Click?.Invoke(sender, e); }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelArray : BaseControlArray
    {
        public PanelArray() { }
        public PanelArray(IContainer Container) : base(Container) { }
        public Panel this[short Index] => (Panel)Item(Index);
    }

    public class ButtonArray : BaseControlArray
    {
        public ButtonArray() { }
        public ButtonArray(IContainer Container) : base(Container) { }
        public Button this[short Index] => (Button)Item(Index);
    }

    public class LabelArray : BaseControlArray
    {
        public LabelArray() { }
        public LabelArray(IContainer Container) : base(Container) { }
        public Label this[short Index] => (Label)Item(Index);
    }
}
