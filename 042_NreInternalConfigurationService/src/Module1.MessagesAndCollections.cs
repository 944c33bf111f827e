/*
 * Static helpers that connect managed configuration objects with native structures reached through
 * raw pointers. The managed side appends numbered messages to responses and envelopes, searches
 * option groups and consolidated trees, and converts between device pointers and tree items
 * recursively. The native side reads and writes list, map and archive structures at fixed byte
 * offsets, treating every pointer as a 32-bit int. Managed objects stay reachable from native
 * memory through GCHandles whose integer value sits in the first word of a handle struct. Such a
 * handle must be allocated before it is set or read, and released last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

internal partial class Module1
{
    /// <summary>
    /// Key under which each message stores its 1-based sequence number in its OriginalItem
    /// identifier.
    /// </summary>
    const string IdentifierName_MsgID = "msgID";
    internal static ConfigurationMessage AddMessage(ConfigurationResponse response, string errorMsg, MessageType msgType)
    {
        // A null response yields null and records nothing.
        if (response == null)
            return null;
        if (response.ConfigurationMessages == null)
            response.ConfigurationMessages = new List<ConfigurationMessage>();
        var msg = new ConfigurationMessage() { Message = errorMsg, MessageType = msgType };
        var id = new ItemIdentifier();
        // The number is taken before the Add, so ids run 1, 2, 3 in insertion order. An existing
        // list of 4 messages gives the new one "5".
        id.SetValue(IdentifierName_MsgID, $"{response.ConfigurationMessages.Count + 1}", true);
        msg.OriginalItem = id;
        response.ConfigurationMessages.Add(msg);
        return msg;

    }
    internal static unsafe ConfigurationMessage AddMessage(ConfigurationEnvelop envelop, ATL.CString* errorMsg, MessageType msgType)
    {
        // Converts the native string and delegates to the managed-string overload below.
        return AddMessage(envelop, GetString(errorMsg), msgType);
    }
    internal static ConfigurationMessage AddMessage(ConfigurationEnvelop envelop, string errorMsg, MessageType msgType)
    {
        // Mirrors the response overload but numbers against ValidationMessages, so the two
        // sequences are independent.
        if (envelop == null)
            return null;
        if (envelop.ValidationMessages == null)
            envelop.ValidationMessages = new List<ConfigurationMessage>();
        var msg = new ConfigurationMessage() { Message = errorMsg, MessageType = msgType };
        var id = new ItemIdentifier();
        id.SetValue(IdentifierName_MsgID, $"{envelop.ValidationMessages.Count + 1}", true);
        msg.OriginalItem = id;
        envelop.ValidationMessages.Add(msg);
        return msg;
    }
    internal static Option FindOptionInGroups(ExtendedOptionalGroup group)
    {
        if (group == null)
            return null;
        // More than one option at this level counts as ambiguous: null is returned without looking
        // at child groups.
        if (group.Options.Count > 1)
            return null;
        if (group.Options.Count == 1)
            return group.Options[0];
        else
        {
            // Only a group with no options of its own is searched further. Children are tried in
            // order and the first non-null hit wins.
            foreach (var childGroup in group.Children)
            {
                var option = FindOptionInGroups(childGroup);
                if (option != null)
                    return option;
            }
        }
        return null;
    }
    /// <summary>
    /// Depth-first, pre-order walk driven by an explicit stack, so deep trees cannot overflow the
    /// call stack. The result is collected eagerly into a list.
    /// </summary>
    internal static IEnumerable<T> Traverse<T>(T root, Func<T, IEnumerable<T>> childrenSelector)
    {
        var stack = new Stack<T>();
        stack.Push(root);
        var items = new List<T>();
        while (stack.Count != 0)
        {
            var current = stack.Pop();
            items.Add(current);
            var children = childrenSelector(current);
            if (children != null)
            {
                // Children are pushed in order, so they pop in reverse. For root A with children B
                // and C, the order is A, C, all of C's subtree, then B.
                foreach (var child in children)
                    stack.Push(child);
            }
        }
        return items;
    }
    internal static IEnumerable<ConsolidatedTreeItem> GetConsolidatedTreeItemChildren(ConsolidatedTreeItem item)
    {
        return item.Children;
    }
    /// <summary>
    /// Returns the parent of the first child whose OriginalItem equals context, not the matching
    /// child. The root is only tested as a parent, so a context equal to the root finds nothing.
    /// </summary>
    internal static ConsolidatedTreeItem FindChildOf(ConsolidatedTreeItem root, ItemIdentifier context)
    {
        if (root == null || context == null)
            return null;
        foreach (var item in Traverse<ConsolidatedTreeItem>(root, GetConsolidatedTreeItemChildren))
        {
            foreach (var child in item.Children)
            {
                if (child.OriginalItem.EqualsTo(context))
                    return item;
            }
        }
        return null;

    }
    internal static unsafe ServiceBehavior GetServiceBehavior(NreDevice* pDevice)
    {
        if (pDevice == null)
            return null;
        var behavior = NreAPI.Device.GetServiceBehaviorPtr((void*)pDevice);
        // IsSubclassOf is false for ServiceBehavior itself, so only instances of derived types are
        // returned; anything else gives null.
        if (behavior != null && behavior.GetType().IsSubclassOf(typeof(ServiceBehavior)))
            return (ServiceBehavior)behavior;
        return null;
    }
    internal static unsafe int CheckElterixDevice(ServiceBehaviorCheckerMethod* pMethod, ElterixDevice* pDevice)
    {
        // The behavior handle is read from 4 bytes past the method pointer.
        var self = GetServiceBehavior((ServiceBehaviorHandle*)((byte*)pMethod + 4));
        return CheckElterixDeviceWithBehavior(self, pDevice);
    }
    internal static unsafe string PortKeyToString(NXIPortKey* key)
    {
        var info = new NPortKey();
        // Four fields are read from offsets 8, 12, 16 and 20 of the native key and returned as the
        // JSON form of NPortKey.
        info.FuncID = *(int*)((byte*)key + 8);
        info.InstName = GetString((ATL.CString*)((byte*)key + 12));
        info.SubProtID = *(int*)((byte*)key + 16);
        info.PortNum = *(int*)((byte*)key + 20);
        return info.ToJson();
    }
    [SecuritySafeCritical]
    internal static unsafe ServiceBehavior GetServiceBehavior(ServiceBehaviorHandle* self)
    {
        // The first word of the handle struct holds the GCHandle as a 32-bit int. It must have
        // come from AllocServiceBehavior.
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        return (ServiceBehavior)gch.Target;
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe ServiceBehaviorHandle* SetAndRetrieveServiceBehavior(ServiceBehaviorHandle* self, ServiceBehavior target)
    {
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        // Replaces the target of the existing handle instead of allocating a new one, so the
        // native word stays unchanged.
        gch.Target = target;
        return self;
    }
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void ReleaseServiceBehavior(ServiceBehaviorHandle* self)
    {
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        // Frees the handle and then zeroes the stored word. The struct must not be read again
        // until it is reallocated.
        gch.Free();
        *(int*)self = 0;
    }
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe ServiceBehaviorHandle* AllocServiceBehavior(ServiceBehaviorHandle* self)
    {
        var ptrToStrategy = IntPtr.Zero;
        // Allocates a normal handle with a null target. SetAndRetrieveServiceBehavior fills it in
        // later.
        GCHandle gch = GCHandle.Alloc(null);
        ptrToStrategy = (IntPtr)gch;
        *(int*)self = ptrToStrategy.ToInt32();
        return self;
    }
    internal static unsafe __POSITION* GetTailPosition(PointerList* self)
    {
        // Returns the word at offset 8 as the starting position for a backward walk.
        return (__POSITION*)*(int*)((byte*)self + 8);
    }
    internal static unsafe int* GetPrev(PointerList* self, __POSITION** rPosition)
    {
        // *rPosition is the current node. It moves to the word at node+4 and the node's data at
        // node+8 is returned, so each call steps one node back.
        var pNode = (PointerList.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)((byte*)pNode + 4);
        return (int*)((byte*)pNode + 8);
    }
    internal static unsafe int IsEmpty(NodeList* self)
    {
        // Returns 1 when the int at offset 12 is zero, otherwise 0.
        return *(int*)((byte*)self + 12) == 0 ? 1 : 0;
    }
    internal static unsafe void RemoveAll(NodeList* self)
    {
        var pNode = (NodeList.CNode*)*(int*)((byte*)self + 4);
        // The loop only follows each node's first word to the end; the fields are reset
        // afterwards.
        while (pNode != null)
        {
            pNode = (NodeList.CNode*)*(int*)pNode;
        }
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        // The chain at offset 20 is freed before its word is cleared.
        FreePlexChain(*(int*)((byte*)self + 20));
        *(int*)((byte*)self + 20) = 0;
    }
    internal static unsafe void FreeNode(NodeList* self, NodeList.CNode* node)
    {
        *(int*)node = *(int*)((byte*)self + 16);
        *(int*)((byte*)self + 16) = (int)node;
        *(int*)((byte*)self + 12) = *(int*)((byte*)self + 12) - 1;
        if (*(int*)((byte*)self + 12) == 0)
        {
            RemoveAll(self);
        }
    }
    internal static unsafe void SerializeElements(CArchive* ar, NreLibraryDevice** pElements, int nCount)
    {
        // A null array is accepted only when nCount is 0; in that case both loops are skipped and
        // nothing is transferred.
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();
        var remaining = (uint)nCount;
        var ptr = pElements;
        // Bit 1 of the int at offset 24 of the archive chooses the direction: clear means write,
        // set means read.
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            // write to archive
            while (remaining > 0U)
            {
                // Transfers at most 536870911 elements per pass, each 4 bytes. For nCount 10 there
                // is one pass of 40 bytes.
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                ArchiveWrite(ar, ptr, chunk * 4U);
                remaining -= chunk;
                ptr = (NreLibraryDevice**)((byte*)ptr + chunk * 4U);
            }
        }
        else
        {
            // read from archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                uint bytes = chunk * 4U;
                // A short read raises an archive exception with code 3 instead of leaving the rest
                // unfilled.
                if (ArchiveRead(ar, ptr, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, null);
                    break;
                }
                remaining -= chunk;
                ptr = (NreLibraryDevice**)((byte*)ptr + bytes);
            }
        }
    }
    internal static unsafe void delete(void* A_0, void* A_1, Crt.__clr_placement_new_t A_2)
    {
    }
    internal static unsafe ATL.CString* GetNext(CStringList* self, __POSITION** rPosition)
    {
        var pNode = (CStringList.CNode*)*(int*)rPosition;
        // A null position is rejected before it is dereferenced. The next position is the node's
        // first word and the string sits at node+8.
        if (pNode == null)
            AfxThrowInvalidArgException();
        *(int*)rPosition = *(int*)pNode;
        return (ATL.CString*)((byte*)pNode + 8);
    }
    internal static unsafe __POSITION* GetHeadPosition(CStringList* self)
    {
        return (__POSITION*)*(int*)((byte*)self + 4);
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, Crt.__clr_placement_new_t __unnamed002)
    {
        // Placement form: the storage the caller passes in is returned unchanged.
        return _Where;
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void ReleaseAttributeDictionary(AttributeDictionaryHandle* self)
    {
        // Same release steps as ReleaseServiceBehavior, applied to an attribute-dictionary handle.
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        gch.Free();
        *(int*)self = 0;
    }
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe AttributeDictionaryHandle* AllocAttributeDictionary(AttributeDictionaryHandle* self)
    {
        var ptrToStrategy = IntPtr.Zero;
        // Starts with a null target. GetAttributeDictionary casts the target, so until a
        // dictionary is assigned it returns null.
        GCHandle gch = GCHandle.Alloc(null);
        ptrToStrategy = (IntPtr)gch;
        *(int*)self = ptrToStrategy.ToInt32();
        return self;
    }
    internal static ImageCodecInfo GetEncoder(ImageFormat format)
    {
        // Searches the decoder list and returns the first codec whose FormatID equals the format's
        // Guid, or null when none matches.
        ImageCodecInfo[] allDecoders = ImageCodecInfo.GetImageDecoders();
        var index = 0;
        for (; index < allDecoders.Length; index++)
        {
            var codec = allDecoders[index];
            if (codec.FormatID == format.Guid)
                return codec;

        }
        return null;
    }
    internal static void SaveJPG(Bitmap bmp, Stream stream, long quality)
    {
        EncoderParameters encoderParameters = new EncoderParameters(1);
        // Only the quality parameter is set; its value is passed through without any range check.
        encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
        bmp.Save(stream, GetEncoder(ImageFormat.Jpeg), encoderParameters);
    }
    internal static unsafe LayoutResponse ProcessLayoutRequest(LayoutRequest request, NreDevice* pDevice, int bProductLayout)
    {
        // Uses the request's own DeviceView as the view argument.
        return ProcessLayoutRequest(request.DeviceView, request, pDevice, bProductLayout);
    }
    internal static unsafe int GetCount(IntegerList* self)
    {
        return *(int*)((byte*)self + 12);
    }
    internal static unsafe void SetAt(IntegerMap* self, int key, int newValue)
    {
        *NewMapping(self, key) = newValue;
    }
    internal static unsafe __POSITION* GetStartPosition(IntegerMap* self)
    {
        int num = 0;
        // Returns null for an empty map (int at offset 12 is zero); otherwise it returns a
        // non-null sentinel with every bit set.
        if (*(int*)((byte*)self + 12) != 0)
        {
            num = ~num;
        }
        return (__POSITION*)num;
    }
    internal static unsafe __POSITION* GetHeadPosition(ActionList* self)
    {
        return (__POSITION*)*(int*)((byte*)self + 4);
    }
    internal static unsafe ElterixAction** GetNext(ActionList* self, __POSITION** rPosition)
    {
        // The caller must pass a non-null position. It advances to the node's first word and
        // yields the element at node+8.
        var pNode = (ActionList.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)pNode;
        return (ElterixAction**)((byte*)pNode + 8);
    }
    internal static unsafe __POSITION* GetHeadPosition(SlotShapeList* self)
    {
        return (__POSITION*)*(int*)((byte*)self + 4);
    }
    internal static unsafe NgeSlotShape** GetNext(SlotShapeList* self, __POSITION** rPosition)
    {
        // Same stepping as the ActionList GetNext: next from the node's first word, element at
        // node+8.
        var pNode = (SlotShapeList.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)pNode;
        return (NgeSlotShape**)((byte*)pNode + 8);
    }
    internal static unsafe void SetAt(IntegerListMap* self, int key, IntegerList* newValue)
    {
        *(int*)NewMapping(self, key) = (int)newValue;
    }
    internal static unsafe __POSITION* GetStartPosition(IntegerListMap* self)
    {
        var num = 0;
        if (*(int*)((byte*)self + 12) != 0)
        {
            num = ~num;
        }
        return (__POSITION*)num;
    }
    internal static unsafe void RemoveAll(IntegerList* self)
    {
        // Same reset sequence as the NodeList RemoveAll, at the same offsets.
        var pNode = (IntegerList.CNode*)*(int*)((byte*)self + 4);
        while (pNode != null)
        {
            pNode = (IntegerList.CNode*)*(int*)pNode;
        }
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        FreePlexChain(*(int*)((byte*)self + 20));
        *(int*)((byte*)self + 20) = 0;
    }
    internal static unsafe void FreeNode(IntegerList* self, IntegerList.CNode* node)
    {
        *(int*)node = *(int*)((byte*)self + 16);
        *(int*)((byte*)self + 16) = (int)node;
        *(int*)((byte*)self + 12) = *(int*)((byte*)self + 12) - 1;
        if (*(int*)((byte*)self + 12) == 0)
        {
            RemoveAll(self);
        }
    }
    internal static unsafe void RemoveAll(SlotShapeList* self)
    {
        // Same reset sequence as the other RemoveAll overloads.
        var pNode = (SlotShapeList.CNode*)*(int*)((byte*)self + 4);
        while (pNode != null)
        {
            pNode = (SlotShapeList.CNode*)*(int*)pNode;
        }
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 4) = 0;
        FreePlexChain(*(int*)((byte*)self + 20));
        *(int*)((byte*)self + 20) = 0;
    }
    internal static unsafe void SetAt(ActionMap* self, ElterixAction* key, int newValue)
    {
        *NewMapping(self, key) = newValue;
    }
    /// <summary>
    /// Same chunked read/write as the device-pointer overload, here over plain ints.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();
        var remaining = (uint)nCount;
        var ptr = pElements;
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            // write to archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                ArchiveWrite(ar, ptr, chunk * 4U);
                remaining -= chunk;
                ptr = (int*)((byte*)ptr + chunk * 4U);
            }
        }
        else
        {
            // read from archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                uint bytes = chunk * 4U;
                if (ArchiveRead(ar, ptr, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, null);
                    break;
                }
                remaining -= chunk;
                ptr = (int*)((byte*)ptr + bytes);
            }
        }
    }
    /// <summary>
    /// Same chunked transfer over slot-shape pointers, each 4 bytes.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, NgeSlotShape** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();
        var remaining = (uint)nCount;
        var ptr = pElements;
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            // write to archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                ArchiveWrite(ar, ptr, chunk * 4U);
                remaining -= chunk;
                ptr = (NgeSlotShape**)((byte*)ptr + chunk * 4U);
            }
        }
        else
        {
            // read from archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                uint bytes = chunk * 4U;
                if (ArchiveRead(ar, ptr, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, null);
                    break;
                }
                remaining -= chunk;
                ptr = (NgeSlotShape**)((byte*)ptr + bytes);
            }
        }
    }
    /// <summary>
    /// Same chunked transfer over integer-list pointers.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, IntegerList** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();
        var remaining = (uint)nCount;
        var ptr = pElements;
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            // write to archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                ArchiveWrite(ar, ptr, chunk * 4U);
                remaining -= chunk;
                ptr = (IntegerList**)((byte*)ptr + chunk * 4U);
            }
        }
        else
        {
            // read from archive
            while (remaining > 0U)
            {
                uint chunk = remaining >= 536870911U ? 536870911U : remaining;
                uint bytes = chunk * 4U;
                if (ArchiveRead(ar, ptr, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, null);
                    break;
                }
                remaining -= chunk;
                ptr = (IntegerList**)((byte*)ptr + bytes);
            }
        }
    }
    /// <summary>
    /// Each ToPointer overload stores its key or value in the first word of the struct and returns
    /// the struct.
    /// </summary>
    internal static unsafe ActionMap.CAssoc* ToPointer(ActionMap.CAssoc* self, ElterixAction* key)
    {
        *(int*)self = (int)key;
        return self;
    }
    internal static unsafe ActionMap.CPair* ToPointer(ActionMap.CPair* self, ElterixAction* keyval)
    {
        *(int*)self = (int)keyval;
        return self;
    }
    internal static unsafe IntegerListMap.CAssoc* ToPointer(IntegerListMap.CAssoc* self, int key)
    {
        *(int*)self = key;
        return self;
    }
    internal static unsafe IntegerMap.CAssoc* ToPointer(IntegerMap.CAssoc* self, int key)
    {
        *(int*)self = key;
        return self;
    }
    internal static unsafe IntegerListMap.CPair* ToPointer(IntegerListMap.CPair* self, int keyval)
    {
        *(int*)self = keyval;
        return self;
    }
    internal static unsafe IntegerMap.CPair* ToPointer(IntegerMap.CPair* self, int keyval)
    {
        *(int*)self = keyval;
        return self;
    }
    internal static unsafe void delete(void* A_0, void* A_1, CrtLocal.__clr_placement_new_t A_2)
    {
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, CrtLocal.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    internal static unsafe CRect* ToPointer(CRect* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        return self;
    }
    internal static unsafe CSize* ToPointer(CSize* self, int initCX, int initCY)
    {
        *(int*)self = initCX;
        *(int*)((byte*)self + 4) = initCY;
        return self;
    }
    internal static unsafe NreContractTranslator* Get(NreContractTranslator* self)
    {
        return self;
    }
    internal static unsafe void _scalar_deleting_destructor_(NreContractTranslator* self)
    {
    }
    internal static unsafe ProductTreeItem _BuildTreeUncoditional(IDHandlerInfo handlerInfo, NreDevice* pDevice, ProductTreeMap* pPtrToProductTreeMap, NreLinkInfoMap* pLinkInfoMap)
    {
        if (pDevice == null)
            return null;
        // Device state is invalidated before conversion, so the tree is rebuilt from current data.
        // The root has no parent and 0 as its level argument.
        InvalidateFromDevice(pDevice);

        return ConvertDevice(handlerInfo, pDevice, null, 0, pPtrToProductTreeMap, pLinkInfoMap);
    }
    internal static unsafe ConsolidatedTreeItem _ConvertDeviceToConsolidatedTreeItem(NreDevice* pDevice, int showOptionClasses, int bIsUnifiedTreeItem, OptionsRetrievalMode retrievalMode, int bRetrieveOptionalGroupsOnly, int bRetrieveSlotOptions, int bForEnvelope, TreeDisplayMode tmd, CStringList* pAttributeList)
    {
        if (pDevice == null)
            return null;
        InvalidateFromDevice(pDevice);

        // Only TreeDisplayMode.CategoryTree turns on flat display. Every other mode is passed on as
        // non-flat.
        int bFlatDisplay = tmd == TreeDisplayMode.CategoryTree ? 1 : 0;
        var treeItem = ConvertDeviceToConsolidatedTreeItem(pDevice, showOptionClasses, bIsUnifiedTreeItem, retrievalMode, bRetrieveOptionalGroupsOnly, bRetrieveSlotOptions, bFlatDisplay, bForEnvelope, pAttributeList);
        // Trees built with option classes are tagged isOptClassTree=1 in Metadata, which is
        // created when missing. treeItem is assumed non-null here.
        if (showOptionClasses != 0)
        {
            if (treeItem.Metadata == null)
                treeItem.Metadata = new MetaInfo();
            treeItem.Metadata.SetValue("isOptClassTree", "1", true);
        }
        return treeItem;
    }
    internal static unsafe void GenerateDynPriceNodeIfNeed(NreDevice* pDevice, ConsolidatedTreeItem ret)
    {
    }
    internal static unsafe NreDevice* ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(ConsolidatedTreeItem treeItem)
    {
        return ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(treeItem, (ConfigurationEnvelopState)null);
    }
    internal static unsafe NreDevice* ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(ConsolidatedTreeItem treeItem, ConfigurationEnvelopState state)
    {
        // Links are applied only after the whole device tree is built, and only when the state
        // carries connected links.
        var device = ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(treeItem, null, false);
        if (state != null && state.ConnectedLinks != null)
        {
            SetLinks(device, (IEnumerable<NLink>)state.ConnectedLinks);
        }
        return device;
    }
    internal static unsafe NreDevice* ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(ConsolidatedTreeItem treeItem, NreDevice* pParent, bool bUseLightDevice)
    {
        // Items lacking Metadata or OriginalItem are skipped along with their whole subtree.
        if (treeItem != null && treeItem.Metadata != null && treeItem.OriginalItem != null)
        {
            var pDevice = ConvertConsolidatedToDeviceItem(treeItem, pParent, bUseLightDevice);
            if (pDevice == null)
                return null;
            List<ConsolidatedTreeItem> physical = new List<ConsolidatedTreeItem>();
            treeItem.CollectPhysicalChildren(physical);

            // Only physical children are converted, each under the new device and always with
            // bUseLightDevice false. A failed child is ignored and its siblings still convert.
            foreach (var item in physical)
                ConvertFromConsolidatedTreeItemInternalWithoutValidateEnvelop(item, pDevice, false);

            return pDevice;
        }
        return null;
    }
    internal static unsafe NativeHandle* Clone(NativeHandle* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe NreDevice* CreateNreDevice(IDHandlerInfo handlerInfo, ProductTreeItem treeItem, NreDevice* pParent)
    {
        if (treeItem == null)
            return null;
        // Builds the tree pre-order: each node is created before its children, which receive it as
        // their parent. A null result stops that branch.
        var result = CreateDeviceNode(handlerInfo, treeItem, pParent);
        if (result != null)
        {
            if (treeItem.Children != null)
            {
                foreach (var item in treeItem.Children)
                    CreateNreDevice(handlerInfo, item, result);
            }
            return result;
        }
        return null;
    }
    [SecuritySafeCritical]
    internal static unsafe Dictionary<int, Dictionary<string, IEnumerable<string>>> GetAttributeDictionary(AttributeDictionaryHandle* self)
    {
        // Casts the handle's target. GetAttributeDictionaryTarget below does exactly the same.
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        return (Dictionary<int, Dictionary<string, IEnumerable<string>>>)gch.Target;
    }
    [SecuritySafeCritical]
    internal static unsafe Dictionary<int, Dictionary<string, IEnumerable<string>>> GetAttributeDictionaryTarget(AttributeDictionaryHandle* self)
    {
        var pinnedSelf = new IntPtr(*(int*)self);
        var gch = (GCHandle)pinnedSelf;
        return (Dictionary<int, Dictionary<string, IEnumerable<string>>>)gch.Target;
    }
}
