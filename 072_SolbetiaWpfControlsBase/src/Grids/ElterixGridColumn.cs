/*
 * A grid column that, once loaded, can show its total summary bold and right-aligned and can pin
 * itself, at a fixed width, to the left or right edge. All setup runs in a Loaded handler that
 * unhooks itself, so it happens once; in design mode the handler is never attached.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixGridColumn : GridColumn
    {
        /// <summary>
        /// ElterixShowSummary, ElterixFixedRight and ElterixFixedLeft are read only once, in the
        /// Loaded handler; changing them afterwards has no effect.
        /// </summary>
        public bool ElterixShowSummary { get; set; }

        public bool ElterixFixedRight { get; set; }

        public bool ElterixFixedLeft { get; set; }

        public ElterixGridColumn()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded += ElterixGridColumn_Loaded;
        }

        private void ElterixGridColumn_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= ElterixGridColumn_Loaded;

            if (ElterixShowSummary)
            {
                Style summaryContentStyle = new Style(typeof(DataContentPresenter));
                summaryContentStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Bold));
                summaryContentStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right));
                summaryContentStyle.Setters.Add(new Setter(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center));
                TotalSummaryContentStyle = summaryContentStyle;
            }
            if (ElterixFixedRight || ElterixFixedLeft)
            {
                this.MinWidth = this.Width.Value;
                this.AllowResizing = DevExpress.Utils.DefaultBoolean.False;
                this.AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                this.FixedWidth = true;
                // When both fixed flags are set, the column is fixed to the left.
                this.Fixed = ElterixFixedLeft ? FixedStyle.Left : FixedStyle.Right;
            }
        }
    }
}
