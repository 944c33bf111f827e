/*
 * RoComboBox asks its owner's IsReadOnly callback on every drop-down, key and wheel event, so
 * read-only can change at any time without the control being told. When the callback answers true,
 * each input path is cut off before the base handler runs; when it is unset or answers false, the
 * combo behaves normally.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Combo box that can be made read-only by its owner: while the IsReadOnly callback answers
    /// true the list does not open and keys and the mouse wheel do not change the selection.
    /// </summary>
    public class RoComboBox : ComboBox
    {
        public delegate bool isReadOnly();

        public RoComboBox()
        {
        }

        /// <summary>
        /// The container, when given, holds the combo, as designer-made components are held.
        /// </summary>
        public RoComboBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public isReadOnly IsReadOnly { get; set; }

        private bool ReadOnlyNow
        {
            // A null callback means the combo is never read-only.
            get { return IsReadOnly != null && IsReadOnly(); }
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            if (ReadOnlyNow)
            {
                // Closing is posted with BeginInvoke to run after the list has finished opening;
                // closing it at once inside OnDropDown would come too early.
                BeginInvoke((MethodInvoker)delegate { DroppedDown = false; });
                return;
            }
            base.OnDropDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Tab still passes, so focus can leave the combo while it is read-only.
            if (ReadOnlyNow && e.KeyCode != Keys.Tab)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Typed characters are swallowed too, so type-ahead cannot change the selection.
            if (ReadOnlyNow)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (ReadOnlyNow)
            {
                // Marking the wheel event handled stops the base combo from changing the
                // selection.
                HandledMouseEventArgs handled = e as HandledMouseEventArgs;
                if (handled != null)
                    handled.Handled = true;
                return;
            }
            base.OnMouseWheel(e);
        }
    }
}
