// Stands in for the XAML namespace mappings of the DevExpress assemblies: the schemas.devexpress.com URIs the
// parts' XAML uses, each mapped to the stand-in's CLR namespaces.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Settings")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Settings.Extension")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Popups")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.DataPager")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/ribbon", "DevExpress.Xpf.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]
