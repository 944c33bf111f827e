/*
 * Extends ILayoutOption with IsSet, which answers per int index whether that index is set.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.graph;

namespace com.soldetro.common
{
public interface IIndexedLayoutOption : ILayoutOption
{
    bool IsSet(int i);
}
}
