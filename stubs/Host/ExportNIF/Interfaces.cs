// Stand-in for the host's COM type libraries NXDBIntfLib and NeteditLib as ExportNIF (050) calls them:
// the coclass interfaces, declared plainly (Mono has no COM) over the part's own embedded IDevice/IShape.
namespace NXDBIntfLib
{
    public interface IBaseObject { }
    public interface NObject : INObject { }
    public interface NDevice : IDevice { }
    public interface NShape : IShape { }
    public interface NPathShape : NShape { }
    public interface NTextShape : NShape { }
    public interface NDrawing : IBaseObject { }
    public interface NProject : IBaseObject { }
    public interface NDatabase : IBaseObject { }
    public interface NCollection { }
    public interface NLink : IBaseObject { }
    public interface NPicture : IBaseObject { }
    public interface NConstraint : IBaseObject { }
    public interface NRect { }
    public interface NPoint { }
}
namespace NeteditLib
{
    public interface NGUI { }
    public interface NApplication { }
}
