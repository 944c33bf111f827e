/*
 * Static helpers that connect native structures to the managed configuration contract. Option
 * objects are kept in GCHandle slots stored as 32-bit ints: one AllocOption overload fills a slot,
 * SetAndRetrieveOption and GetOption then write or read its target, and ReleaseOption frees it and
 * zeroes the slot. List-shaped structures are read at fixed offsets: first node at 4, count at 12,
 * free-node chain at 16 and block chain at 20, with each node's next pointer at 0 and its data at
 * 8. The SerializeElements overloads and the Serialize methods pick store or load from bit 0 of
 * the archive's int at offset 24. Other helpers turn native character buffers into strings,
 * convert between decimal and double, and map configuration responses to envelopes and error
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.CommunicationServiceContract;

internal partial class Module1
{
    /// <summary>
    /// Frees the GCHandle in the slot at offset 4 through ReleaseOption and leaves the first 4
    /// bytes as they are. Because ReleaseOption zeroes the slot, a second call on the same pair
    /// casts IntPtr.Zero to GCHandle and throws InvalidOperationException.
    /// </summary>
    internal static unsafe void ReleaseActionOptionPair(ActionOptionPair* self)
    {
        ReleaseOption((OptionHandle*)((nint)self + 4));
    }

    /// <summary>
    /// Returns the same slot pointer it was given, so the call can be chained.
    /// GetOption(OptionHandle*) reads back the value stored here.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe OptionHandle* SetAndRetrieveOption(OptionHandle* self, Option value)
    {
        // The slot holds the GCHandle as a 32-bit int. This replaces the target of the existing
        // handle and allocates no new one, so the slot must already hold a live handle, as
        // AllocOption(OptionHandle*) sets up.
        System.IntPtr handlePtr = new System.IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        // Setting Target on this local GCHandle copy changes the shared handle. A GCHandle only
        // refers to an entry in the runtime's handle table, so every copy sees the new target.
        handle.Target = value;
        return self;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot, so the slot no longer names a handle. A later
    /// GetOption, SetAndRetrieveOption or ReleaseOption on the same slot would cast IntPtr.Zero to
    /// GCHandle, which throws InvalidOperationException. Each AllocOption overload needs exactly
    /// one matching call to this method.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void ReleaseOption(OptionHandle* self)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// The slot's previous contents are never read, so it must not already hold a handle that still
    /// needs ReleaseOption.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical()]
    internal static unsafe OptionHandle* AllocOption(OptionHandle* self)
    {
        // Allocates a handle with no target, so later SetAndRetrieveOption calls can set the Target without
        // allocating. Each call must be paired with one ReleaseOption, or the handle leaks.
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Passes the native exception_ptr storage to __ExceptionPtrDestroy. The struct's own memory is
    /// not freed here.
    /// </summary>
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* self)
    {
        __ExceptionPtrDestroy((void*)self);
    }

    /// <summary>
    /// Copies _Rhs into self through __ExceptionPtrCopy and returns self, so the result can be used
    /// in chained copies.
    /// </summary>
    [SpecialName()]
    internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }

    /// <summary>
    /// Copies the first int of _Parent into the first int of self, or writes 0 when _Parent is
    /// null. No other field of either structure is touched.
    /// </summary>
    internal static unsafe void Adopt(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)self = *(int*)_Parent;
        }
        else
        {
            *(int*)self = 0;
        }
    }

    /// <summary>
    /// Copies exactly _count chars from _src whether or not a terminating zero appears among them.
    /// A count above int.MaxValue, such as 2147483648, throws before any memory is read, because
    /// the string constructor takes an int length.
    /// </summary>
    internal static unsafe string CharsToString(char* _src, uint _count)
    {
        // Check parameters

        if (_count > (uint)(int.MaxValue))
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");

        return (new string(_src, 0, (int)(_count)));
    }

    /// <summary>
    /// The length is checked before the string is built, with the same INT_MAX limit as CharsToString.
    /// </summary>
    internal static unsafe string CStringToString(ATL.ca* _from_obj)
    {
        // GetLength's int result is cast to uint, so a negative length becomes large. For example,
        // -1 becomes 4294967295, which fails the INT_MAX check below instead of reaching the
        // string constructor.
        uint length = (uint)GetLength((ATL.dq*)_from_obj);
        char* chars = GetString((ATL.dq*)_from_obj);
        if (length > ((uint)(int.MaxValue)))
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        return new string(chars, 0, ((int)(length)));
    }

    /// <summary>
    /// The body is empty, so the item is ignored and nothing is returned or changed.
    /// </summary>
    internal static void HandleItemInitiator(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConsolidatedTreeItem item)
    {
    }

    /// <summary>
    /// Builds the envelope sent back to callers. Fields are copied only when both the layout
    /// response and its Image bytes exist. Otherwise the envelope carries only a new ErrorInfo that
    /// names the requested device view.
    /// </summary>
    internal static Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutEnvelopResponse GenerateFromLayoutResponse(Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutResponse layoutResponse, Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutRequest request)
    {
        Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutEnvelopResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutEnvelopResponse();
        if (!object.ReferenceEquals(layoutResponse, null) && (layoutResponse.Image != null))
        {
            // The layout's own OperationError is passed through unchanged, even on this success
            // path.
            response.OperationError = layoutResponse.OperationError;
            response.GraphicalSlots = layoutResponse.GraphicalSlots;
            // An empty Image array still counts as present and gives an empty Base64 string.
            response.ImageB64 = System.Convert.ToBase64String(layoutResponse.Image);
            response.AspectRatio = layoutResponse.AspectRatio;
            response.DeviceView = layoutResponse.DeviceView;
        }
        else
        {
            // Casting to DeviceViewID makes ToString give the enum member name, or the plain
            // number when no member matches. On this path request must not be null. Both error
            // texts receive the same message.
            string errTxt = string.Concat("Cannot load image,  Device View = ", ((Solbetia.Foundation.Configurator.ConfigurationServiceContract.DeviceViewID)(request.DeviceView)).ToString());
            response.OperationError = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.ErrorInfo();
            response.OperationError.ShortErrorText = errTxt;
            response.OperationError.LongErrorText = errTxt;
        }
        return response;
    }

    /// <summary>
    /// Always runs DestroyAutoProvisioningParams first. Only when bit 0 of flags is set is the
    /// storage also released with delete, which is given a size of 96. The pointer is returned
    /// either way: with flags 0 the memory is still owned by the caller, and with flags 1 the
    /// returned pointer no longer refers to live memory.
    /// </summary>
    internal static unsafe void* _scalar_deleting_destructor_(ElterixAutoProvisioningParams* self, uint flags)
    {
        DestroyAutoProvisioningParams(self);
        if ((flags & 1) != 0)
        {
            delete((void*)self, 96);
        }

        return (void*)self;
    }

    // helper function for recursive walk-through of the node tree
    // this function adds all product ids to the hashmap.
    internal static unsafe void CollectProdIds(df* map, Solbetia.Foundation.Configurator.ConfigurationServiceContract.ProductTreeItem pti)
    {
        Solbetia.Foundation.Configurator.ConfigurationServiceContract.ProductTreeItem item;
        int key;

        // Key and value are both the ProductID, so a repeated ID writes the same value again and
        // leaves the stored value unchanged.
        int value = pti.ProductID;
        key = pti.ProductID;
        *NewMapping(map, key) = value;
        // The walk is depth-first, visiting the parent before its children. A null Children list
        // ends that branch. Depth is limited only by the call stack.
        if (pti.Children != null)
        {
            // The List enumerator is used directly, so changing Children during the walk makes
            // MoveNext throw InvalidOperationException.
            List<Solbetia.Foundation.Configurator.ConfigurationServiceContract.ProductTreeItem>.Enumerator enumerator = pti.Children.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    item = enumerator.Current;
                    CollectProdIds(map, item);
                }
                while (enumerator.MoveNext());
            }
        }
    }

    /// <summary>
    /// Detaches the buffer and clears the holder, so the caller now owns the memory and FreeCharBuffer will no
    /// longer see it.
    /// </summary>
    internal static unsafe sbyte* DetachCharBuffer(msclr.interop.details.dj* self)
    {
        int buffer = *(int*)self;
        *(int*)self = 0;
        // Returns null when nothing was allocated or the buffer was already detached, because the
        // slot then holds 0.
        return (sbyte*)(void*)buffer;
    }

    /// <summary>
    /// Returns the stored buffer without changing ownership. The holder still frees it in
    /// FreeCharBuffer.
    /// </summary>
    internal static unsafe sbyte* GetCharBuffer(msclr.interop.details.dj* self)
    {
        return (sbyte*)(*(int*)self);
    }

    /// <summary>
    /// Releases the buffer still held. After DetachCharBuffer has run, the stored pointer is 0.
    /// </summary>
    internal static unsafe void FreeCharBuffer(msclr.interop.details.dj* self)
    {
        // When the slot holds 0, as after DetachCharBuffer, the C runtime free does nothing with a
        // null pointer.
        free((void*)(*(int*)self));
    }

    /// <summary>
    /// Stores the buffer from malloc without freeing any previous one.
    /// </summary>
    internal static unsafe msclr.interop.details.dj* AllocCharBuffer(msclr.interop.details.dj* self, uint _size)
    {
        // malloc's result is kept as a 32-bit int. A failed allocation stores 0, which
        // GetCharBuffer then returns as null.
        int buffer = malloc(_size);
        *(int*)self = buffer;
        return self;
    }

    /// <summary>
    /// True only when Compare returns 0, meaning the contents compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(ATL.ca* str1, ATL.ca* str2)
    {
        // Compare runs on str1 against the raw character buffer of str2 taken through GetString.
        // The sign of the result is ignored; only zero matters.
        int result = Compare(str1, GetString((ATL.dq*)str2));
        return (byte)((result == 0) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns 1 when the count at offset 12 is 0, else 0. FreeNode(dd*) lowers this same count.
    /// </summary>
    internal static unsafe int IsEmpty(dd* self)
    {
        return (*(int*)((nint)self + 12) == 0) ? 1 : 0;
    }

    /// <summary>
    /// Reads the first node pointer at offset 4 and returns the address of its data at node + 8.
    /// For example, a first node at 4096 gives 4104. When that pointer is 0,
    /// AfxThrowInvalidArgException is raised instead.
    /// </summary>
    internal static unsafe int* GetHead(dd* self)
    {
        uint head = (uint)(*(int*)((nint)self + 4));
        if (head == 0)
            AfxThrowInvalidArgException();

        return (int*)(head + 8);
    }

    /// <summary>
    /// A linear search that compares the int at each node's offset 8 with searchValue. It returns
    /// the matching node as a position, or null when no node matches. For example, with values 5,
    /// 7, 5, Find(5, null) returns the first node, and passing that node as startAfter returns the
    /// third.
    /// </summary>
    internal static unsafe __POSITION* Find(dd* self, int searchValue, __POSITION* startAfter)
    {
        dd.CNode* node;
        if (startAfter == null)
        {
            // With no start position, the search begins at the first node, read from offset 4.
            node = (dd.CNode*)(*(int*)((nint)self + 4));
        }
        else
        {
            // Reads the next pointer at offset 0 of the startAfter node, so the search resumes
            // just past that node rather than at it.
            node = (dd.CNode*)(*(int*)startAfter);
        }

        while (node != null)
        {
            int* data = (int*)((nint)node + 8);
            if (data == null)
            {
                AfxThrowInvalidArgException();
                break;
            }

            if (*data == searchValue)
            {
                return (__POSITION*)node;
            }

            // Follows the next pointer at offset 0. A value of 0 ends the loop, and the method
            // then returns null.
            node = (dd.CNode*)(*(int*)node);
        }

        return null;
    }

    /// <summary>
    /// Returns the first node's address as a position, or null when there are no nodes. That
    /// position is what GetNext(du*) steps from.
    /// </summary>
    internal static unsafe __POSITION* GetHeadPosition(du* self)
    {
        return (__POSITION*)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Returns the data address (node + 8) of the node at *rPosition and moves *rPosition to that
    /// node's next pointer at offset 0. After the last node it becomes null, which ends a caller's
    /// loop. *rPosition must not be null on entry, because the node is read without a check.
    /// </summary>
    internal static unsafe int* GetNext(du* self, __POSITION** rPosition)
    {
        du.CNode* node = (du.CNode*)(*(int*)rPosition);
        *(int*)rPosition = *(int*)node;
        return (int*)((nint)node + 8);
    }

    /// <summary>
    /// Returns the node at offset 4 as the starting position for GetNext(de*), or null when there
    /// is none.
    /// </summary>
    internal static unsafe __POSITION* GetHeadPosition(de* self)
    {
        return (__POSITION*)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Reads the node at offset 8, which GetPrev(de*) walks backwards from. RemoveAll(de*) clears
    /// this field to 0.
    /// </summary>
    internal static unsafe __POSITION* GetTailPosition(de* self)
    {
        return (__POSITION*)(*(int*)((nint)self + 8));
    }

    /// <summary>
    /// Steps forward like GetNext(du*), but returns the address of the NXIBaseObject pointer held
    /// at node + 8.
    /// </summary>
    internal static unsafe NXIBaseObject** GetNext(de* self, __POSITION** rPosition)
    {
        de.CNode* node = (de.CNode*)(*(int*)rPosition);
        *(int*)rPosition = *(int*)node;
        return (NXIBaseObject**)((nint)node + 8);
    }

    /// <summary>
    /// Like GetNext(de*) but steps backwards through the previous pointer at offset 4, for tail-to-head
    /// walks started from GetTailPosition.
    /// </summary>
    internal static unsafe NXIBaseObject** GetPrev(de* self, __POSITION** rPosition)
    {
        de.CNode* node = (de.CNode*)(*(int*)rPosition);
        *(int*)rPosition = *(int*)((nint)node + 4);
        return (NXIBaseObject**)((nint)node + 8);
    }

    /// <summary>
    /// Uses the same count test at offset 12 as IsEmpty(dd*).
    /// </summary>
    internal static unsafe int IsEmpty(DeviceList* self)
    {
        return (*(int*)((nint)self + 12) == 0) ? 1 : 0;
    }

    /// <summary>
    /// Returns the first DeviceList node at offset 4 as a position, or null when the list is empty.
    /// </summary>
    internal static unsafe __POSITION* GetHeadPosition(DeviceList* self)
    {
        return (__POSITION*)(*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Steps forward like GetNext(du*), returning the address of the ElterixDevice pointer at node
    /// + 8. The position must be non-null on entry.
    /// </summary>
    internal static unsafe ElterixDevice** GetNext(DeviceList* self, __POSITION** rPosition)
    {
        DeviceList.CNode* node = (DeviceList.CNode*)(*(int*)rPosition);
        *(int*)rPosition = *(int*)node;
        return (ElterixDevice**)((nint)node + 8);
    }

    /// <summary>
    /// Writes newValue into the value slot that NewMapping returns for key. CollectProdIds performs
    /// the same write directly.
    /// </summary>
    internal static unsafe void SetAt(df* self, int key, int newValue)
    {
        *NewMapping(self, key) = newValue;
    }

    /// <summary>
    /// Returns ~0, which is -1, when the count at offset 12 is nonzero, and null when it is 0. The
    /// -1 is not the address of any entry.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(df* self)
    {
        int value = 0;
        if (*(int*)((nint)self + 12) != 0)
        {
            value = ~(value);
        }
        return (__POSITION*)value;
    }

    /// <summary>
    /// Uses the same count test at offset 12 as IsEmpty(dd*).
    /// </summary>
    internal static unsafe int IsEmpty(dy* self)
    {
        return (*(int*)((nint)self + 12) == 0) ? 1 : 0;
    }

    /// <summary>
    /// The same int field is both the source when storing and the target when loading, so a store
    /// followed by a load of the same data restores it.
    /// </summary>
    internal static unsafe void Serialize(di* self, CArchive* ar)
    {
        // Writes the int at offset 4 with WriteInt when the direction bit is clear. When it is set, ReadInt
        // reads into that same field.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            WriteInt(ar, *(int*)((nint)self + 4));
        }
        else
        {
            ReadInt(ar, (int*)((nint)self + 4));
        }
    }

    /// <summary>
    /// Stores or loads the int at offset 4 exactly as Serialize(di*) does.
    /// </summary>
    internal static unsafe void Serialize(dh* self, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            WriteInt(ar, *(int*)((nint)self + 4));
        }
        else
        {
            ReadInt(ar, (int*)((nint)self + 4));
        }
    }

    /// <summary>
    /// Stores or loads the int at offset 4 exactly as Serialize(di*) does.
    /// </summary>
    internal static unsafe void Serialize(dg* self, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            WriteInt(ar, *(int*)((nint)self + 4));
        }
        else
        {
            ReadInt(ar, (int*)((nint)self + 4));
        }
    }

    /// <summary>
    /// Allocates a second, independent handle whose target is the Option that other holds. other
    /// must hold a live handle. The two slots then share the object, but each must be released by
    /// its own ReleaseOption call.
    /// </summary>
    [SpecialName()]
    internal static unsafe OptionHandle* AllocOption(OptionHandle* self, OptionHandle* other)
    {
        System.IntPtr sourcePtr = new System.IntPtr(*(int*)other);
        System.IntPtr handlePtr;
        GCHandle source = (GCHandle)sourcePtr;
        handlePtr = (System.IntPtr)GCHandle.Alloc(source.Target);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Pushes node onto the free chain at offset 16: the old chain head goes into node's first int,
    /// and node becomes the new head. The count at offset 12 is then reduced by one. The node is
    /// not unlinked from its neighbours here. When the count reaches 0, RemoveAll(dd*) resets every
    /// field and releases the block chain, so node's memory is released too.
    /// </summary>
    internal static unsafe void FreeNode(dd* self, dd.CNode* node)
    {
        *(int*)node = *(int*)((nint)self + 16);
        *(int*)((nint)self + 16) = (int)node;
        *(int*)((nint)self + 12) = *(int*)((nint)self + 12) + -1;
        if (*(int*)((nint)self + 12) == 0)
        {
            RemoveAll(self);
        }
    }

    /// <summary>
    /// Same reset as RemoveAll(dd*) for de. The pointers held in the nodes are not released here.
    /// </summary>
    internal static unsafe void RemoveAll(de* self)
    {
        de.CNode* node = default;
        node = (de.CNode*)(*(int*)((nint)self + 4));
        if (node != null)
        {
            do
            {
                node = (de.CNode*)(*(int*)node);
            }
            while (node != null);
        }

        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        FreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same reset as RemoveAll(dd*) for DeviceList.
    /// </summary>
    internal static unsafe void RemoveAll(DeviceList* self)
    {
        DeviceList.CNode* node = default;
        node = (DeviceList.CNode*)(*(int*)((nint)self + 4));
        if (node != null)
        {
            do
            {
                node = (DeviceList.CNode*)(*(int*)node);
            }
            while (node != null);
        }

        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        FreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same as FreeNode(dd*), for DeviceList nodes. Dropping the last element releases all memory via RemoveAll(DeviceList*).
    /// </summary>
    internal static unsafe void FreeNode(DeviceList* self, DeviceList.CNode* node)
    {
        *(int*)node = *(int*)((nint)self + 16);
        *(int*)((nint)self + 16) = (int)node;
        *(int*)((nint)self + 12) = *(int*)((nint)self + 12) + -1;
        if (*(int*)((nint)self + 12) == 0)
        {
            RemoveAll(self);
        }
    }

    /// <summary>
    /// Same reset as RemoveAll(dd*) for dy.
    /// </summary>
    internal static unsafe void RemoveAll(dy* self)
    {
        dy.CNode* node = default;
        node = (dy.CNode*)(*(int*)((nint)self + 4));
        if (node != null)
        {
            do
            {
                node = (dy.CNode*)(*(int*)node);
            }
            while (node != null);
        }

        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        FreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same as FreeNode(dd*), for dy nodes. Dropping the last element releases all memory via RemoveAll(dy*).
    /// </summary>
    internal static unsafe void FreeNode(dy* self, dy.CNode* node)
    {
        *(int*)node = *(int*)((nint)self + 16);
        *(int*)((nint)self + 16) = (int)node;
        *(int*)((nint)self + 12) = *(int*)((nint)self + 12) + -1;
        if (*(int*)((nint)self + 12) == 0)
        {
            RemoveAll(self);
        }
    }

    /// <summary>
    /// Transfers nCount 4-byte pointer values as raw bytes between the archive and the array. A
    /// null array is rejected only when nCount is nonzero, and nCount 0 skips both loops.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ElterixDevice** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        // Bit 1 of the int at offset 24 selects direction. When it is clear, the elements are
        // written with Write. When it is set, they are read with Read.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                // Chunks are capped at 536870911 elements, so count * 4 = 2147483644 still fits in
                // the int used to advance the pointer. For example, nCount 600000000 is sent as
                // 536870911 elements and then 63129089.
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (ElterixDevice**)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                // A short read raises AfxThrowArchiveException(3, 0). The break runs only if that
                // call returns.
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (ElterixDevice**)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Same chunked 4-byte-per-element transfer as SerializeElements(ElterixDevice**), for NreDevice pointers. Only the raw
    /// pointer values are moved, not the objects they point to.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, NreDevice** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (NreDevice**)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (NreDevice**)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Writes key into the first int of the entry and returns the entry. No value is set here.
    /// </summary>
    internal static unsafe df.CAssoc* ToPointer(df.CAssoc* self, int key)
    {
        *(int*)self = key;
        return self;
    }

    /// <summary>
    /// Writes keyval into the first int of the pair and returns the pair. No value is set here.
    /// </summary>
    internal static unsafe df.CPair* ToPointer(df.CPair* self, int keyval)
    {
        *(int*)self = keyval;
        return self;
    }

    /// <summary>
    /// Returns 1 when bit 0 of the int at offset 24 is set, the condition under which the
    /// SerializeElements overloads read. Otherwise it returns 0.
    /// </summary>
    internal static unsafe int IsLoading(CArchive* self)
    {
        return *(int*)((nint)self + 24) & 1;
    }

    /// <summary>
    /// Same chunked transfer as SerializeElements(ElterixDevice**), for NXIBaseObject pointers. Only the pointer values are stored
    /// or loaded.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, NXIBaseObject** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (NXIBaseObject**)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (NXIBaseObject**)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Returns 1 when the two ints are equal and 0 otherwise, so this is an equality test, not an
    /// ordering. A null argument raises AfxThrowInvalidArgException before the values are compared.
    /// </summary>
    internal static unsafe int CompareElements(int* pElement1, int* pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }

        return (byte)((*(int*)pElement1 == *(int*)pElement2) ? 1 : 0);
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe CObject* ToPointer(CObject* self)
    {
        return self;
    }

    /// <summary>
    /// Uses the same count test at offset 12 as the other IsEmpty overloads.
    /// </summary>
    internal static unsafe int IsEmpty(CStringList* self)
    {
        return (*(int*)((nint)self + 12) == 0) ? 1 : 0;
    }

    internal static unsafe void delete(void* A_0, void* A_1, c.__clr_placement_new_t A_2)
    {
    }

    /// <summary>
    /// Forwards p to the single-argument delete overload.
    /// </summary>
    internal static unsafe void DeleteObject(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// The body is empty, so the archive is left untouched in both directions.
    /// </summary>
    internal static unsafe void Serialize(CObject* self, CArchive* ar)
    {
    }

    /// <summary>
    /// Inverse of IsLoading. Returns 1 when the direction bit is clear, which is the writing branch.
    /// </summary>
    internal static unsafe int IsStoring(CArchive* self)
    {
        return ~(*(int*)((nint)self + 24)) & 1;
    }

    /// <summary>
    /// Reads exactly nCount bytes or fails. Any shorter result from Read raises
    /// AfxThrowArchiveException(3, 0), the same failure used by the SerializeElements read loops.
    /// </summary>
    internal static unsafe void EnsureRead(CArchive* self, void* lpBuf, uint nCount)
    {
        if (Read(self, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, 0);
        }
    }

    /// <summary>
    /// Same chunked transfer as SerializeElements(ElterixDevice**), for plain ints.
    /// </summary>
    internal static unsafe void bbw(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (int*)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (int*)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// The body is empty; calling it has no effect.
    /// </summary>
    internal static unsafe void bby(CObject* self)
    {
    }

    /// <summary>
    /// The body is empty; nothing is written to dc.
    /// </summary>
    internal static unsafe void Dump(CObject* self, CDumpContext* dc)
    {
    }

    /// <summary>
    /// The body is empty; calling it has no effect.
    /// </summary>
    internal static unsafe void bca(CObject* self)
    {
    }

    /// <summary>
    /// Walks the list without touching the elements, so nothing is destroyed per node. It then
    /// clears head, tail, count and free list, and releases the block chain at offset 20 through
    /// FreeDataChain.
    /// </summary>
    internal static unsafe void RemoveAll(dd* self)
    {
        dd.CNode* node = default;
        node = (dd.CNode*)(*(int*)((nint)self + 4));
        if (node != null)
        {
            do
            {
                node = (dd.CNode*)(*(int*)node);
            }
            while (node != null);
        }

        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        // The block chain pointer is passed to FreeDataChain before offset 20 is zeroed, so a
        // second RemoveAll passes 0. Any node or data pointer taken before the call points into
        // released memory afterwards.
        FreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Returns the address 8 bytes past the block header, where its data begins. For example, a
    /// block at 4096 gives 4104.
    /// </summary>
    internal static unsafe void* GetPlexData(CPlex* self)
    {
        return (void*)((nint)self + 8);
    }

    /// <summary>
    /// This placement form returns _Where unchanged and allocates nothing, so _Size is not used.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe void* @new(uint __unnamed000, void* _Where, c.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Forwards to AfxGetStringManager and returns its result.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Reinterprets the same address as eb*. No conversion or copy takes place.
    /// </summary>
    internal static unsafe eb* bcj(ErrorPreventionHelperData* self)
    {
        return (eb*)(void*)self;
    }

    /// <summary>
    /// Returns the target of the handle in the slot. The cast throws InvalidCastException if the
    /// target is some other type. A slot holding 0 throws InvalidOperationException when it is cast
    /// to GCHandle.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Solbetia.Foundation.Configurator.ConfigurationServiceContract.Option GetOption(OptionHandle* self)
    {
        System.IntPtr handlePtr = new System.IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (Option)handle.Target;
    }

    /// <summary>
    /// Reads other's Option and sets it as the target of self's existing handle. Both slots must
    /// already hold handles. Afterwards they refer to the same object but remain separate handles
    /// that are released separately.
    /// </summary>
    internal static unsafe OptionHandle* SetAndRetrieveOption(OptionHandle* self, OptionHandle* other)
    {
        Option option;
        System.IntPtr handlePtr;
        GCHandle handle;
        option = GetOption(other);
        handlePtr = new System.IntPtr(*(int*)self);
        handle = (GCHandle)handlePtr;
        handle.Target = option;
        return self;
    }

    /// <summary>
    /// Allocates a new handle whose target is value and stores it in the slot. Like the other
    /// AllocOption overloads, it must be balanced by exactly one ReleaseOption.
    /// </summary>
    internal static unsafe OptionHandle* AllocOption(OptionHandle* self, Option value)
    {
        System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(value);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Same start-position rule as GetStartPosition(df*). -1 means entries exist, and null means empty.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(eb* self)
    {
        int value = 0;
        if (*(int*)((nint)self + 12) != 0)
        {
            value = ~(value);
        }
        return (__POSITION*)value;
    }

    /// <summary>
    /// Same reset as RemoveAll(dd*) for ea.
    /// </summary>
    internal static unsafe void RemoveAll(ea* self)
    {
        ea.CNode* node = default;
        node = (ea.CNode*)(*(int*)((nint)self + 4));
        if (node != null)
        {
            do
            {
                node = (ea.CNode*)(*(int*)node);
            }
            while (node != null);
        }

        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        FreeDataChain(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Stores the ea pointer as a 32-bit int in the value slot that NewMapping returns for key.
    /// Only the pointer value is written.
    /// </summary>
    internal static unsafe void SetAt(eb* self, ElterixDevice* key, ea* newValue)
    {
        *(int*)NewMapping(self, key) = (int)newValue;
    }

    /// <summary>
    /// Same chunked transfer as SerializeElements(ElterixDevice**), for ElterixAction pointers.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ElterixAction** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (ElterixAction**)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (ElterixAction**)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Same chunked transfer as SerializeElements(ElterixDevice**), for ea pointers.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ea** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (ea**)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (ea**)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Same chunked transfer as SerializeElements(ElterixDevice**), but over GCHandle slots. The raw handle ints are written or
    /// read, not the managed objects they refer to.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, OptionHandle* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                Write(ar, pElements, unchecked(count * 4u));
                remaining = remaining - count;
                pElements = (OptionHandle*)((int)((count) * 4u) + (nint)pElements);
            }
        }
        else
        {
            uint remaining = (uint)(nCount);
            while (remaining > 0u)
            {
                int chunk;
                if (remaining >= 536870911u)
                {
                    chunk = 536870911;
                }
                else
                {
                    chunk = (int)remaining;
                }

                uint count = (uint)(chunk);
                uint bytes = unchecked(count * 4u);
                if (Read(ar, pElements, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, 0);
                    break;
                }

                remaining = remaining - count;
                pElements = (OptionHandle*)((int)(count * 4) + (nint)pElements);
            }
        }
    }

    /// <summary>
    /// Frees the handle in the value slot at offset 4 that ToPointer(ec.CAssoc*, ElterixAction*)
    /// allocated. The key at offset 0 is left as it is.
    /// </summary>
    internal static unsafe void DestroyAssoc(ec.CAssoc* self)
    {
        ReleaseOption((OptionHandle*)((nint)self + 4));
    }

    /// <summary>
    /// Frees the handle at offset 4 that ToPointer(ec.CPair*, ElterixAction*) allocated. The key is
    /// left as it is.
    /// </summary>
    internal static unsafe void DestroyPair(ec.CPair* self)
    {
        ReleaseOption((OptionHandle*)((nint)self + 4));
    }

    /// <summary>
    /// Sets the key, then gives the value slot an empty GCHandle that DestroyAssoc must free later.
    /// </summary>
    internal static unsafe ec.CAssoc* ToPointer(ec.CAssoc* self, ElterixAction* key)
    {
        *(int*)self = (int)key;
        AllocOption((OptionHandle*)((nint)self + 4));
        return self;
    }

    /// <summary>
    /// Only the key is written. Unlike the ec forms, no handle is allocated, so there is nothing to
    /// free later.
    /// </summary>
    internal static unsafe eb.CAssoc* ToPointer(eb.CAssoc* self, ElterixDevice* key)
    {
        *(int*)self = (int)key;
        return self;
    }

    /// <summary>
    /// Same as ToPointer(ec.CAssoc*, ElterixAction*), for the pair form. DestroyPair releases the handle.
    /// </summary>
    internal static unsafe ec.CPair* ToPointer(ec.CPair* self, ElterixAction* keyval)
    {
        *(int*)self = (int)keyval;
        AllocOption((OptionHandle*)((nint)self + 4));
        return self;
    }

    /// <summary>
    /// Only the key is written. No handle is allocated, unlike ToPointer(ec.CPair*,
    /// ElterixAction*).
    /// </summary>
    internal static unsafe eb.CPair* ToPointer(eb.CPair* self, ElterixDevice* keyval)
    {
        *(int*)self = (int)keyval;
        return self;
    }

    /// <summary>
    /// Compares the stored pointer values, not the devices they point to. Returns 1 when they are
    /// equal and 0 otherwise. Null arguments raise AfxThrowInvalidArgException first.
    /// </summary>
    internal static unsafe int CompareElements(ElterixDevice** pElement1, ElterixDevice** pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }

        return (byte)((*(int*)pElement1 == *(int*)pElement2) ? 1 : 0);
    }

    /// <summary>
    /// Uses the same pointer-value equality test as the ElterixDevice** overload.
    /// </summary>
    internal static unsafe int CompareElements(ElterixAction** pElement1, ElterixAction** pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }

        return (byte)((*(int*)pElement1 == *(int*)pElement2) ? 1 : 0);
    }

    internal static unsafe void delete(void* A_0, void* A_1, e.__clr_placement_new_t A_2)
    {
    }

    /// <summary>
    /// Returns _Where without allocating. The size argument is not used.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, e.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void* Allocate(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe NreInternalConfigurationService.GeneralUtils* ToPointer(NreInternalConfigurationService.GeneralUtils* self)
    {
        return self;
    }

    /// <summary>
    /// Forwards to CStringToString, so the same INT_MAX check applies.
    /// </summary>
    internal static unsafe string bej(ATL.ca* str)
    {
        return CStringToString(str);
    }

    /// <summary>
    /// Forwards to CStringToString, exactly as bej does.
    /// </summary>
    internal static unsafe string cnt(ATL.ca* str)
    {
        return CStringToString(str);
    }

    /// <summary>
    /// Convert.ToDecimal keeps at most 15 significant digits of the double. It throws
    /// OverflowException for NaN, infinity, or magnitudes beyond decimal's range.
    /// </summary>
    internal static Decimal ToDecimal(Double dbl)
    {
        return System.Convert.ToDecimal(dbl);
    }

    /// <summary>
    /// Exact conversion, because every int value fits in a decimal.
    /// </summary>
    internal static Decimal ToDecimal(int integer)
    {
        return System.Convert.ToDecimal(integer);
    }

    /// <summary>
    /// Can lose precision. For example, 0.1m becomes the nearest double, 0.1.
    /// </summary>
    internal static Double ToDouble(Decimal dbl)
    {
        return System.Convert.ToDouble(dbl);
    }

    /// <summary>
    /// True when any message is an error (RegularError or ViolationError). A null response or a
    /// null message list gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static Boolean HasErrors(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse removeResponse)
    {
        System.Boolean response = false;
        if (!object.ReferenceEquals(removeResponse, null))
        {
            if (removeResponse.ConfigurationMessages != null)
            {
                System.Boolean found;
                // List.Find returns the first message for which IsError is true, or null. A null
                // entry in the list would make IsError throw when it reads MessageType.
                if (removeResponse.ConfigurationMessages.Find(IsError) != null)
                {
                    found = true;
                }
                else
                {
                    found = response;
                }

                response = found;
            }
        }
        return response;
    }

    /// <summary>
    /// Only RegularError and ViolationError count as errors. Every other MessageType value returns
    /// false. errMsg must not be null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static Boolean IsError(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationMessage errMsg)
    {
        if ((errMsg.MessageType != MessageType.RegularError) && (errMsg.MessageType != MessageType.ViolationError))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Converts the native text with CStringToString, so an over-long text throws before the string
    /// overload of beo is called. Returns whatever that overload returns for the same response and
    /// message type.
    /// </summary>
    internal static unsafe Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationMessage beo(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse response, ATL.ca* errorMsg, Solbetia.Foundation.Configurator.ConfigurationServiceContract.MessageType msgType)
    {
        System.String msgText = CStringToString(errorMsg);
        return beo(response, msgText, msgType);
    }

}
