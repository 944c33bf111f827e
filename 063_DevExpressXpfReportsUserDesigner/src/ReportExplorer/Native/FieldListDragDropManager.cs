/*
 * Handles dropping field-list nodes onto the report diagram. While dragging, UpdateDragStateCore
 * looks at the topmost item under the pointer. If the field list tool can bind to that control,
 * the control is selected and the effect is Link. Otherwise the root is selected and the effect is
 * Move, or None when no insert target exists. On drop, DoDropActionInternal repeats the same test.
 * A bindable target gets a data binding or an expression binding, depending on the report's
 * DataBindingMode, inside a diagram transaction. In every other case the dragged item is drawn at
 * a snapped location, after it receives expression bindings when the report does not use data
 * bindings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Data.Browsing;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public class FieldListDragDropManager : ReportDesignerDragDropManagerBase {
        /// <summary>
        /// Holds the dragged diagram item, the field-list tool and the dragged nodes, all fixed for
        /// the manager's lifetime.
        /// </summary>
        readonly FieldListDragDropData dragDropData;

        public FieldListDragDropManager(FieldListDragDropData dragDropData, XRDiagramControl diagram) : base(diagram) {
            this.dragDropData = dragDropData;
        }

        public override bool ShowPreview { get { return true; } }
        public override IDiagramItem DraggedItem { get { return dragDropData.Item; } }

        internal override void UpdateDragState(DragEventArgs e, ref bool hideAdorner) {
            // The position is turned into document coordinates, and the effect is passed as a
            // setter. This lets UpdateDragStateCore run from a plain point without any
            // DragEventArgs.
            UpdateDragStateCore(x => e.Effects = x, diagram.PointToDocument(e.GetPosition(diagram)), ref hideAdorner);
        }

        internal void UpdateDragStateCore(Action<DragDropEffects> setEffectAction, Point diagramMousePosition, ref bool hideAdorner) {
            // Only the first item found is used. With nothing under the pointer, FirstOrDefault
            // gives null, With passes the null on, and the else branch runs.
            IDiagramItem target = diagram.FindItemsAtPoint(diagramMousePosition).FirstOrDefault();
            var visitTarget = target.With(x => x.GetXRObject<XRControl>());
            if(visitTarget != null && dragDropData.FieldListTool.CanAssignBinding(visitTarget)) {
                // The insert adorner is hidden because the field binds to the existing control
                // rather than inserting a new item.
                hideAdorner = true;
                setEffectAction(DragDropEffects.Link);
                diagram.SelectItem(target, ModifySelectionMode.ReplaceSelection);
            } else {
                diagram.SelectItem(diagram.RootItem(), ModifySelectionMode.ReplaceSelection);
                // The zero offset tests the pointer position itself. The adorner is hidden, and
                // the effect becomes None, when the dragged item has no insert target there.
                hideAdorner = diagram.FindInsertTargetAtPoint(new OffSetData(new Point(), diagramMousePosition), dragDropData.Item.Yield(), dragDropData.Item.Yield()) == null;
                setEffectAction(hideAdorner ? DragDropEffects.None : DragDropEffects.Move);
            }
        }

        public override void DoDropAction(DragEventArgs e) {
            DoDropActionInternal(diagram.PointToDocument(e.GetPosition(diagram)));
        }

        SnapResult<Rect> GetSnapResult(Point mousePosition, IDiagramItem item) {
            // Holding Alt turns snapping off for this drop.
            bool snapEnabled = (Keyboard.Modifiers & ModifierKeys.Alt) == 0;
            var snapInfo = diagram.GetSnapInfo(item.Yield(), mousePosition, snapEnabled, true);
            var itemLocation = MathHelper.GetCenteredRect(mousePosition, item.Bounds().Size);
            if(!item.IsInDiagram())
                itemLocation = itemLocation.SetLeft(Math.Max(-diagram.LeftPadding, itemLocation.Left));
            var snapResult = snapInfo.SnapRectLocation(itemLocation);
            return snapResult;
        }

        internal override void DoDropActionInternal(Point diagramMousePosition) {
            // Uses the same hit test as the drag update, so the drop matches the effect that was
            // shown.
            IDiagramItem targetItem = diagram.FindItemsAtPoint(diagramMousePosition).FirstOrDefault();
            var visitTarget = targetItem.With(x => x.GetXRObject<XRControl>());
            XtraReportDiagramItem model = XtraReportDiagramItem.GetReportModel(diagram);
            if(visitTarget != null && dragDropData.FieldListTool.CanAssignBinding(visitTarget)) {
                // Binding to an existing control needs exactly one dragged node, because Single
                // throws when there are zero or several.
                ReportExtensions.BindingData draggedBindingData = dragDropData.FieldListNodes.Single().BindingData;
                if(model.DataBindingMode.HasBindings()) {
                    // The transaction gets the new value and two delegates. Each delegate applies
                    // a value and returns the one it replaced, so the change can be applied in
                    // either direction.
                    diagram.Execute(transaction => transaction.Execute(draggedBindingData,
                        newValue => UpdateBindingData(newValue, visitTarget),
                        oldValue => UpdateBindingData(oldValue, visitTarget)), TransactionContext.ModifyObject);
                } else {
                    string bindablePropertyName = visitTarget.GetDefaultBindablePropertyName();
                    // Expression bindings use the BeforePrint event and the control's default
                    // bindable property. The data member is normalized relative to the target
                    // control.
                    var currentExpression = new ExpressionBinding("BeforePrint", bindablePropertyName,
                        ExpressionBindingHelper.NormalizeDataMember(GetFullDataMember(dragDropData.FieldListNodes.GetDataPairs().Single()), visitTarget));
                    diagram.Execute(transaction => transaction.Execute(currentExpression,
                        newValue => UpdateExpressionBindingData(newValue, visitTarget, bindablePropertyName),
                        oldValue => UpdateExpressionBindingData(oldValue, visitTarget, bindablePropertyName)), TransactionContext.ModifyObject);
                }
            } else {
                // When the report uses data bindings, the new item is drawn with no binding
                // attached.
                if( !model.DataBindingMode.HasBindings()) {
                    var dataPairs = dragDropData.FieldListNodes.GetDataPairs();
                    // Several fields mean the dragged item is a table. Its cells are paired with
                    // the fields in order, and Zip stops at the shorter list: three cells and two
                    // fields bind only the first two cells.
                    if(dataPairs.Count > 1) {
                        var panel = dragDropData.Item.GetXRObject<XRTable>();
                        foreach (var pair in panel.AllControls<XRTableCell>().ToArray().Zip(dragDropData.FieldListNodes.GetDataPairs(), (control, field) => new { control, field }))
                            SetExpressionBinding(pair.control, visitTarget, pair.field);
                    } else {
                        XRControl panel = dragDropData.Item.GetXRObject<XRControl>();
                        SetExpressionBinding(panel, visitTarget, dataPairs.Single());
                    }
                }
                // Both binding modes reach this line, so the item is always placed at the snapped
                // rectangle.
                diagram.DrawItemAtPoint(dragDropData.Item, diagramMousePosition, GetSnapResult(diagramMousePosition, dragDropData.Item).Result);
            }
        }

        /// <summary>
        /// Adds an expression to the dropped control rather than replacing one, then invalidates
        /// the control's data bindings so the change shows. relatedControl is the hit-tested
        /// control and may be null.
        /// </summary>
        static void SetExpressionBinding(XRControl droppedControl, XRControl relatedControl, DataInfo dataPair) {
            var propertyName = droppedControl.GetDefaultBindablePropertyName();
            var currentExpression = new ExpressionBinding("BeforePrint", propertyName,
                ExpressionBindingHelper.NormalizeDataMember(GetFullDataMember(dataPair), relatedControl));
            droppedControl.ExpressionBindings.Add(currentExpression);
            ReportExtensions.XRControlInvalidator invalidator;
            ReportExtensions.XRControlInvalidator.GetInvalidator(droppedControl, out invalidator);
            invalidator.InvalidateDataBindings();
        }

        static string GetFullDataMember(DataInfo node) {
            var source = node.Source;
            string member = node.Member;
            // A member "Param1" from a ParametersDataSource becomes "Parameters.Param1". Members
            // from any other source pass through unchanged.
            return source is ParametersDataSource ? "Parameters." + member : member;
        }

        static ExpressionBinding UpdateExpressionBindingData(ExpressionBinding expressionBinding, XRControl xrControl, string propertyName) {
            // Copies the current BeforePrint binding for the property, or gets null when there is
            // none, before it is overwritten. The copy is returned so the transaction can apply it
            // again.
            var oldValue = xrControl.ExpressionBindings["BeforePrint", propertyName].With(y => new ExpressionBinding("BeforePrint", propertyName, y.Expression));
            SetExpression(expressionBinding, xrControl, propertyName);
            return oldValue;
        }

        static ReportExtensions.BindingData UpdateBindingData(ReportExtensions.BindingData bindingData, XRControl xrControl) {
            // Same pattern for data bindings: the previous binding of the default property is
            // copied, or is null, before SetBinding replaces it.
            var oldValue = xrControl.DataBindings[xrControl.GetDefaultBindablePropertyName()].With(y => new ReportExtensions.BindingData(y.DataSource, y.DataMember));
            SetBinding(bindingData, xrControl);
            return oldValue;
        }

        static void SetExpression(ExpressionBinding newExpressionBinding, XRControl xrControl, string propertyName) {
            // A null value, such as a previous value that did not exist, clears the property's
            // expression binding instead of setting one.
            if(newExpressionBinding == null) {
                DataBindingHelper.ClearExpressionBindingAndInvalidate(xrControl, propertyName);
                return;
            }
            DataBindingHelper.SetExpressionBindingAndInvalidate(xrControl, newExpressionBinding, propertyName);
        }

        static void SetBinding(ReportExtensions.BindingData data, XRControl xrControl) {
            // A null value clears the default property's data binding, which restores a control
            // that had no binding before.
            if(data == null) {
                DataBindingHelper.ClearBindingAndInvalidate(xrControl, xrControl.GetDefaultBindablePropertyName());
                return;
            }
            DataBindingHelper.SetDataBindingAndInvalidate(xrControl, data.GetXRBinding(xrControl.GetDefaultBindablePropertyName()));
        }
    }
}
