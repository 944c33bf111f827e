/*
 * Model-side view of a device that wraps an NreAPI Device. It exposes name and scope lookup, named
 * attribute access, and property access with checks for existence, readability and writability. It
 * can also attach a child device by type, find a device by name and remove itself, forcibly by
 * default.
 */
using NreAPI;

namespace Solbetia.CompositionHost
{
    public interface IDevice
    {
        Device SourceDevice { get; }

        string Name { get; }

        IDevice GetScopeDevice();
        object GetAttribute(string attributeName);

        void SetAttribute(string attributeName, object value);

        object GetProperty(string propertyName);

        void SetProperty(string propertyName, object value);

        bool IsPropertyExist(string propertyName);

        bool IsPropertyReadable(string propertyName);

        bool IsPropertyWriteable(string propertyName);

        IDevice Attach(string deviceType);

        IDevice Find(string name);

        void Remove(bool forceRemove = true);
    }
}
