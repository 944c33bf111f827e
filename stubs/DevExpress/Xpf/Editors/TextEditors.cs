// Stands in for the DevExpress.Xpf.Editors text-based editors (TextEdit, ButtonEdit, PopupBaseEdit, MemoEdit,
// PasswordBoxEdit, SpinEdit, DateEdit, PopupColorEdit): each keeps its value in EditValue and shows it typed.
using System;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class TextEditBase : BaseEdit
    {
    }

    public class TextEdit : TextEditBase
    {
        public string Text
        {
            get { return EditValue == null ? null : Convert.ToString(EditValue); }
            set { EditValue = value; }
        }
    }

    public class ButtonEdit : TextEdit
    {
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupBaseEdit));

        public bool IsPopupOpen { get { return (bool)GetValue(IsPopupOpenProperty); } set { SetValue(IsPopupOpenProperty, value); } }
    }

    public class MemoEdit : PopupBaseEdit
    {
    }

    public class PasswordBoxEdit : TextEdit
    {
        public string Password
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class SpinEdit : TextEdit
    {
        public decimal Value
        {
            get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue); }
            set { EditValue = value; }
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }
    }

    public class PopupColorEdit : PopupBaseEdit
    {
        public Color Color
        {
            get { return EditValue is Color ? (Color)EditValue : Colors.Transparent; }
            set { EditValue = value; }
        }
    }
}
