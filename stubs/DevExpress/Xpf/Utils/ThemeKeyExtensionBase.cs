// Stands in for DevExpress.Xpf.Utils.Themes.ThemeKeyExtensionBase<T>: a resource key made of a typed key and a theme
// name; two keys with the same type, key and theme find the same resource.
using System;
using System.Reflection;
using System.Windows;

namespace DevExpress.Xpf.Utils.Themes
{
    public abstract class ThemeKeyExtensionBase<T> : ResourceKey
    {
        public T ResourceKey { get; set; }

        public string ThemeName { get; set; }

        public override Assembly Assembly
        {
            get { return GetType().Assembly; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ThemeKeyExtensionBase<T>;
            return other != null && other.GetType() == GetType() && Equals(other.ResourceKey, ResourceKey) && other.ThemeName == ThemeName;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ (ResourceKey == null ? 0 : ResourceKey.GetHashCode()) ^ (ThemeName ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return GetType().Name + "." + ResourceKey;
        }
    }
}
