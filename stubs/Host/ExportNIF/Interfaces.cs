// Stand-in for the host's COM type libraries NXDBIntfLib and NeteditLib as ExportNIF (050) calls them:
// the coclass interfaces, declared plainly (Mono has no COM) over the part's own embedded IDevice/IShape.
// VB's parameterized properties (Shapes(layer), Angle(units), Picture(view), DeviceDefinition(bLib)) are
// Indexed<K,V> values here, so the converted calls Shapes[layer] bind as written.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace NXDBIntfLib
{
    public sealed class Indexed<K, V>
    {
        private readonly Func<K, V> get;
        public Indexed(Func<K, V> get) { this.get = get; }
        public V this[K key] { get { return get(key); } }
    }

    public interface IBaseObject { }
    public interface NObject : INObject
    {
        string Name { get; }
        new Indexed<viewID, NPicture> Picture { get; }
    }
    public interface NDevice : IDevice, NObject
    {
        new string Name { get; set; }
        new Indexed<int, NDevice> DeviceDefinition { get; }
    }
    public interface NShape : IShape
    {
        new Indexed<rotationUnits, double> Angle { get; }
    }
    public interface NPathShape : NShape
    {
        NShape Connect1 { get; }
        NShape Connect2 { get; }
        NCollection Points { get; }
        int Color { get; }
        int Style { get; }
        int Thickness { get; }
    }
    public interface NTextShape : NShape
    {
        string Text { get; }
    }
    public interface NDrawing : IBaseObject
    {
        string Name { get; }
        string FullName { get; }
        string UniqueID { get; }
        NSize PageSize { get; }
        double DrawingScale { get; }
        Indexed<layerType, NCollection> Shapes { get; }
        /// <summary>The drawing's sub-drawings (VB: Drawings(0)).</summary>
        NCollection this[int bRecursive] { get; }
        NCollection GetConstraints(constraintType type);
        void Open();
    }
    public interface NProject : IBaseObject
    {
        string Name { get; }
        NDrawing ActiveDrawing { get; }
        /// <summary>The project's top drawings (VB: Drawings(0)).</summary>
        NCollection this[int bRecursive] { get; }
    }
    public interface NDatabase : IBaseObject { }
    public interface NCollection : IEnumerable
    {
        int Count { get; }
        object Item(ref object index);
    }
    public interface NLink : IBaseObject { }
    public interface NPicture : IBaseObject
    {
        string Name { get; }
    }
    public interface NConstraint : IBaseObject
    {
        string Name { get; }
        int Active { get; }
        int Visible { get; }
        int Printable { get; }
        int ShapesCount { get; }
    }
    public interface NRect
    {
        double left { get; }
        double top { get; }
        double right { get; }
        double bottom { get; }
    }
    public interface NPoint
    {
        float x { get; }
        float y { get; }
    }
    public interface NSize
    {
        double cx { get; }
        double cy { get; }
    }
}
namespace NeteditLib
{
    public interface NGUI
    {
        void Enable(int bEnable);
        void PrintMessage(string message, int type);
        void PrintProgressMessage(string message);
        void StartProgressBar();
        void SetProgressRange(int lower, int upper, int step);
        void StepProgressBar();
        void EndProgressBar();
    }
    /// <summary>`new NApplication()` makes the stand-in application (the coclass) on the host's open project.</summary>
    [ComImport, Guid("6A1B0C51-2E7A-4E43-9F63-6E5D1A2B3C40"), CoClass(typeof(HostApplication))]
    public interface NApplication
    {
        NXDBIntfLib.NDatabase Database { get; }
        NGUI GUI { get; }
        NXDBIntfLib.NProject ActiveProject { get; }
        NXDBIntfLib.NCollection GetSelectedDevices();
        void ActionEnd();
    }
}
