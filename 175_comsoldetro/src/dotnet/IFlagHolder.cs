/*
 * Declares a single boolean flag with a setter and getter, not tied to any node or edge.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface IFlagHolder
{
    void SetFlag(bool b);
    bool GetFlag();
}

}
