/*
 * Gives a hierarchy node read access to the root view source, item template and item template
 * selector, each paired with its own change event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	interface IHierarchyCollectionViewSourceNodeOwner {
		HierarchyCollectionViewSource Root { get; }
		event EventHandler RootChanged;
		DataTemplate ItemTemplate { get; }
		event EventHandler ItemTemplateChanged;
		DataTemplateSelector ItemTemplateSelector { get; }
		event EventHandler ItemTemplateSelectorChanged;
	}
}
