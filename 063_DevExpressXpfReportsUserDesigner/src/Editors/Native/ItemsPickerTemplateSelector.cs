/*
 * Chooses the item-picker data template for the expression editor. It compares a category node's
 * caption with the localized captions for fields, report items and values, and falls back to
 * functions. The template is looked up in the container's resources by a theme key built from the
 * chosen picker type. The markup extension lets XAML create a new selector instance.
 */
using DevExpress.DataAccess.Native.ExpressionEditor;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraReports.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Windows.Markup;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class ItemsPickerTemplateSelector : DataTemplateSelector {
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			// A null item gets the Functions template; a non-null item must be a CategoryNode and
			// the container a FrameworkElement, or the casts throw.
			if(item == null) {
				return ((FrameworkElement)container).TryFindResource(new ReportDesignerExpressionEditorThemeKeyExtension { ResourceKey = ItemPickerType.Functions }) as DataTemplate;
			}
			ItemPickerType actualPickerType = SetActualPickerType((CategoryNode)item);
			return ((FrameworkElement)container).TryFindResource(new ReportDesignerExpressionEditorThemeKeyExtension { ResourceKey = actualPickerType }) as DataTemplate;
		}
		ItemPickerType SetActualPickerType(CategoryNode item) {
			if(item.Category == ReportLocalizer.GetString(ReportStringId.ExpressionEditor_Fields_Caption)) {
				return ItemPickerType.Fields;
			}
			if(item.Category == ReportLocalizer.GetString(ReportStringId.ExpressionEditor_ReportItems_Caption)) {
				return ItemPickerType.ReportItems;
			}
			if(item.Category == ReportLocalizer.GetString(ReportStringId.ExpressionEditor_Values_Caption)) {
				return ItemPickerType.Values;
			}
			return ItemPickerType.Functions;
		}
	}
	public class ItemsPickerTemplateSelectorExtension: MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ItemsPickerTemplateSelector();
		}
	}
}
