// Stands in for the native host's MFC containers as NreInternalConfigurationService lays them out
// (the 32-bit CList/CMap instances its thunks walk by offset: head at +4, tail at +8, count at +12,
// free list at +16, blocks at +20; a list node's next at +0, previous at +4, element at +8).
// Compiled into NreInternalConfigurationService.
public unsafe struct ListLayout
{
    public int m_vtbl;
    public int m_pNodeHead;
    public int m_pNodeTail;
    public int m_nCount;
    public int m_pNodeFree;
    public int m_pBlocks;
    public int m_nBlockSize;
}

public struct ListNode
{
    public int pNext;
    public int pPrev;
    public int data;
}

public struct MapAssoc
{
    public int pNext;
    public int key;
    public int value;
}

/// <summary>CList&lt;int&gt;.</summary>
public struct dd { public ListLayout layout; public struct CNode { public ListNode node; } }
/// <summary>CList&lt;int&gt; walked forward.</summary>
public struct du { public ListLayout layout; public struct CNode { public ListNode node; } }
/// <summary>CList&lt;ElterixDevice*&gt;.</summary>
public struct DeviceList { public ListLayout layout; public struct CNode { public ListNode node; } }
/// <summary>CList of the engine's actions.</summary>
public struct dy { public ListLayout layout; public struct CNode { public ListNode node; } }
/// <summary>CMap&lt;int,int&gt;.</summary>
public struct df { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
/// <summary>CMap&lt;ElterixDevice*, ea*&gt;.</summary>
public struct eb { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
/// <summary>CMap&lt;ElterixAction*, int&gt;.</summary>
public struct ec { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
/// <summary>Serializable holders of one int at +4.</summary>
public struct dg { public int m_vtbl; public int value; }
public struct dh { public int m_vtbl; public int value; }
public struct di { public int m_vtbl; public int value; }

public struct ActionList { public ListLayout layout; public struct CNode { public ListNode node; } }
public struct IntegerList { public ListLayout layout; public struct CNode { public ListNode node; } }
public struct NodeList { public ListLayout layout; public struct CNode { public ListNode node; } }
public struct PointerList { public ListLayout layout; public struct CNode { public ListNode node; } }
public struct SlotShapeList { public ListLayout layout; public struct CNode { public ListNode node; } }
public struct ActionMap { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
public struct IntegerMap { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
public struct IntegerListMap { public ListLayout layout; public struct CAssoc { public MapAssoc assoc; } public struct CPair { public int key; public int value; } }
public struct ProductTreeMap { public ListLayout layout; }
public struct NreLinkInfoMap { public ListLayout layout; }
