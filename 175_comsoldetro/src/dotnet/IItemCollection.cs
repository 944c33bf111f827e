/*
 * Declares read access to a collection: its items as a java.util.List, plus three separate int
 * figures (count, size and limit) whose meanings the implementers define.
 */
using System.Collections.Generic;

using com.soldetro.graph;

using com.soldetro.common;
using com.soldetro.util;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using java.util;

namespace com.soldetro.dotnet
{
public interface IItemCollection
{
    List GetItems();

    int GetCount();

    int GetSize();

    int GetLimit();
}

}
