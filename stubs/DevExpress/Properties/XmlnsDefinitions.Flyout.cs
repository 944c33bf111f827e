// Stands in for the DevExpress editors XAML namespace's mapping of its fly-out controls (dxe:FlyoutControl).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Flyout")]
