// Stands in for DevExpress.Xpf.ExpressionEditor (the WPF expression editor): the editor's context and expression
// text with its caret, the documentation panel that lists operators and shows the selected one, checking the
// expression, and inserting a chosen element at the caret. It draws nothing of its own.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.ExpressionEditor.Native;

namespace DevExpress.Xpf.ExpressionEditor
{
    public class ExpressionEditorControl : Control
    {
        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.Register("Context", typeof(object), typeof(ExpressionEditorControl), new FrameworkPropertyMetadata(null));

        protected DocumentationControl documentationControl;

        public ExpressionEditorControl()
        {
            AutoCompleteListViewModel = new AutoCompleteListViewModel();
        }

        public object Context
        {
            get { return GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }

        public AutoCompleteListViewModel AutoCompleteListViewModel { get; private set; }

        public string Expression
        {
            get { return AutoCompleteListViewModel.GetText(); }
            set { AutoCompleteListViewModel.SetText(value); }
        }

        public virtual void AttachDocumentationControl(DocumentationControl documentationControl)
        {
            this.documentationControl = documentationControl;
        }

        /// <summary>Whether the expression text parses (empty text counts as valid).</summary>
        protected virtual bool ExpressionIsValid()
        {
            string text = AutoCompleteListViewModel.GetText();
            return string.IsNullOrWhiteSpace(text) || CriteriaOperator.TryParse(text) != null;
        }

        /// <summary>Inserts the chosen element's text at the caret.</summary>
        protected void OnDocumentationControlElementSelected(object sender, IntelliElementSelectedEventArgs e)
        {
            AutoCompleteListViewModel.Insert(e.Text);
        }
    }
}

namespace DevExpress.Xpf.ExpressionEditor.Native
{
    /// <summary>The expression text being typed and the caret within it.</summary>
    public class AutoCompleteListViewModel
    {
        private string text = string.Empty;
        private int caretPosition;

        public string GetText()
        {
            return text;
        }

        public int GetCaretPosition()
        {
            return caretPosition;
        }

        public void SetText(string value)
        {
            text = value ?? string.Empty;
            caretPosition = text.Length;
        }

        public void SetCaretPosition(int position)
        {
            caretPosition = System.Math.Max(0, System.Math.Min(position, text.Length));
        }

        public void Insert(string value)
        {
            value = value ?? string.Empty;
            text = text.Insert(caretPosition, value);
            caretPosition += value.Length;
        }
    }

    /// <summary>The panel listing the operators and functions, with the one selected described.</summary>
    public class DocumentationControl : Control
    {
        public DocumentationControl()
        {
            OperatorsInfo = new ObservableCollection<ItemInfoBase>();
        }

        public ObservableCollection<ItemInfoBase> OperatorsInfo { get; private set; }

        public ItemInfoBase SelectedOperatorInfo { get; set; }
    }
}
