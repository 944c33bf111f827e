/*
 * Declares an owner of TSLabel objects that can test for labels, count them, list them, and insert
 * or remove one.
 */
using System.Collections.Generic;

using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.graph;

namespace com.soldetro.drawing
{
public  interface TSLabelContainer
{
    bool hasLabels();       
    int numberOfLabels();        
    java.util.List getLabels();        
    void insertLabel(TSLabel tsl);       
    void removeLabel(TSLabel tsl);
}
}
