internal partial class Module1
{
    /// <summary>
    /// Assigns through op_Assign on the slot that op_Subscript returns for key. The slot's own
    /// assignment logic therefore runs, instead of a raw pointer write.
    /// </summary>
    internal static unsafe void SetAt(abh* e, int key, ATL.eh* newValue)
    {
        op_Assign(op_Subscript(e, key), newValue);
    }

    /// <summary>
    /// Writes the int straight into the 4-byte slot that op_Subscript returns for this key.
    /// </summary>
    internal static unsafe void SetAt(il* e, char* key, int newValue)
    {
        *op_Subscript(e, key) = newValue;
    }

    /// <summary>
    /// The device pointer is stored as a 32-bit value, because the value slots of these maps are 4
    /// bytes wide.
    /// </summary>
    internal static unsafe void SetAt(hb* e, NreDevice* key, NreDevice* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    internal static unsafe __POSITION* GetHeadPosition(yg* e)
    {
        // The head node pointer sits at offset 4 of the list. It is null when the list is empty,
        // and that null is what ends a GetNext walk.
        return (__POSITION*)*(int*)((nint)e + 4);
    }

    internal static unsafe ATL.eh* GetNext(yg* e, __POSITION** rPosition)
    {
        // The position is the address of the current node. The node's first field is its next
        // link, so writing that field back through rPosition advances the caller. The element
        // lives 8 bytes into the node: a node at address N yields the element at N+8.
        yg.CNode* h = (yg.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)h;
        return (ATL.eh*)((nint)h + 8);
    }

    internal static unsafe int IsEmpty(dq* e)
    {
        // The element count sits at offset 12. The result follows the BOOL convention: 1 for a
        // zero count, 0 otherwise.
        return (*(int*)((nint)e + 12) != 0 ? 0 : 1);
    }

    internal static unsafe NreLinkData** GetHead(dq* e)
    {
        // Reads the head node pointer at offset 4 as unsigned. An empty list throws an
        // invalid-argument exception here, instead of returning the bogus address 8.
        uint h = (uint)(*(int*)((nint)e + 4));
        if (h == 0)
        {
            AfxThrowInvalidArgException();
        }
        // The element follows the node's 8-byte header, whose first field is the next link.
        return (NreLinkData**)(h + 8);
    }

    internal static unsafe void SetAt(abz* e, int key, ElterixDevice* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    /// <summary>
    /// Reads the count at offset 12. A non-empty map yields ~0 (all bits set) and an empty one
    /// yields null. Callers only learn from the null test whether there is anything to walk,
    /// because ~0 is not a node address.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(abz* e)
    {
        int h = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            h = ~0;
        }
        return (__POSITION*)h;
    }

    /// <summary>
    /// Same start-position rule as the abz overload: ~0 when the count at offset 12 is nonzero,
    /// null otherwise.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(aca* e)
    {
        int h = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            h = ~0;
        }
        return (__POSITION*)h;
    }

    /// <summary>
    /// The map pointer is stored as a 32-bit value in the slot op_Subscript returns.
    /// </summary>
    internal static unsafe void SetAt(abb* e, int key, CMapStringToString* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    internal static unsafe void RemoveAll(abc* e)
    {
        // Walks the node chain from the head through the next links without touching any element.
        // It then resets the fields shown: count (12), free list (16), tail (8) and head (4).
        abc.CNode* h = (abc.CNode*)*(int*)((nint)e + 4);
        if (h != null)
        {
            do
            {
                h = (abc.CNode*)*(int*)h;
            }
            while (h != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        // All nodes live in blocks chained at offset 20, so they are released together rather than
        // one by one. The field is zeroed afterwards so a second RemoveAll does not pass the same
        // chain again.
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Returns a node to the free list. The node's next field takes the old free-list head at
    /// offset 16, the node becomes the new free-list head, and the count at offset 12 drops by one.
    /// </summary>
    internal static unsafe void FreeNode(abc* e, abc.CNode* @this)
    {
        *(int*)@this = *(int*)((nint)e + 16);
        *(int*)((nint)e + 16) = (int)@this;
        *(int*)((nint)e + 12) = *(int*)((nint)e + 12) - 1;
        // When the last node goes (count 1 becomes 0), RemoveAll releases every block. An emptied
        // list therefore keeps no node memory.
        if (*(int*)((nint)e + 12) == 0)
        {
            RemoveAll(e);
        }
    }

    /// <summary>
    /// Same layout as the abc list, but each node carries a VARIANT.
    /// </summary>
    internal static unsafe void RemoveAll(abd* e)
    {
        abd.CNode* h = (abd.CNode*)*(int*)((nint)e + 4);
        if (h != null)
        {
            do
            {
                // Each node's VARIANT at offset 8 is cleared while the node is still reachable, so
                // strings or interfaces it holds are released. This must happen before
                // FreeDataChain hands the blocks back.
                VariantClear((tagVARIANT*)((nint)h + 8));
                h = (abd.CNode*)*(int*)h;
            }
            while (h != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        // Frees the whole block chain only after every VARIANT in it has been cleared, then zeroes
        // the field.
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// The device pointer is written as a 32-bit value into the slot found by the string key.
    /// </summary>
    internal static unsafe void SetAt(abf* e, char* key, NreDevice* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    /// <summary>
    /// Same reset sequence as RemoveAll for abc: walk the chain, zero count, free list, tail and
    /// head, then free the block chain at offset 20.
    /// </summary>
    internal static unsafe void RemoveAll(dq* e)
    {
        dq.CNode* h = (dq.CNode*)*(int*)((nint)e + 4);
        if (h != null)
        {
            do
            {
                h = (dq.CNode*)*(int*)h;
            }
            while (h != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// Copies nCount 4-byte elements as raw bytes between the array and the archive. Bit 1 of the
    /// archive's mode word at offset 24 picks the direction: clear stores through Write, set loads
    /// through Read. Pointer values themselves are written, not the objects they point to.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, CMapStringToString** pElements, int nCount)
    {
        // A zero count with a null array is allowed and does nothing. A nonzero count with a null
        // array throws.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            // Store branch. Elements go out in chunks so each Write call gets a byte count that
            // fits in 32 bits.
            uint remaining = (uint)nCount;
            CMapStringToString** ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    // The chunk cap of 536870911 elements keeps chunk*4 at 2147483644, just under
                    // int.MaxValue, so the (int) cast used to advance the pointer stays positive.
                    // For example, 600,000,000 elements go out as 536870911 and then 63129089.
                    if (remaining >= 536870911)
                    {
                        chunkCount = 536870911;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint chunk = (uint)chunkCount;
                    Write(ar, ptr, chunk * 4);
                    remaining -= chunk;
                    // Moves the pointer forward by exactly the bytes just written.
                    ptr = (CMapStringToString**)((int)(chunk * 4) + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            // Load branch. A count of zero returns at once, without touching the archive.
            uint remaining = (uint)nCount;
            CMapStringToString** ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 536870911)
                {
                    chunkCount = 536870911;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 4;
                // A short read (fewer bytes than asked for) stops the loop early and leaves
                // remaining above zero.
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (CMapStringToString**)((int)(chunk * 4) + (nint)ptr2);
            }
            while (remaining > 0);
            // If any elements are still unread, the method throws an archive exception with cause
            // 3. Elements already read stay in the array.
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    /// <summary>
    /// Same raw 4-byte chunked store and load as the CMapStringToString overload, here for device
    /// pointers.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ElterixDevice** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            ElterixDevice** ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (remaining >= 536870911)
                    {
                        chunkCount = 536870911;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint chunk = (uint)chunkCount;
                    Write(ar, ptr, chunk * 4);
                    remaining -= chunk;
                    ptr = (ElterixDevice**)((int)(chunk * 4) + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            ElterixDevice** ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 536870911)
                {
                    chunkCount = 536870911;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 4;
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (ElterixDevice**)((int)(chunk * 4) + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    /// <summary>
    /// Same scheme with 16-byte elements. The raw VARIANT bytes are copied, so loaded variants hold
    /// whatever type tags and pointer values were stored.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ATL.CComVariant* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            ATL.CComVariant* ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    // The cap of 134217727 elements gives 134217727*16 = 2147483632 bytes, which
                    // still fits in an int.
                    if (remaining >= 134217727)
                    {
                        chunkCount = 134217727;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint byteCount = (uint)chunkCount * 16;
                    Write(ar, ptr, byteCount);
                    remaining -= (uint)chunkCount;
                    ptr = (ATL.CComVariant*)((int)byteCount + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            ATL.CComVariant* ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 134217727)
                {
                    chunkCount = 134217727;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 16;
                // A read that returns fewer than byteCount bytes ends the loop, and the check
                // after the loop turns this into an archive exception.
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (ATL.CComVariant*)((int)byteCount + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    /// <summary>
    /// Raw 4-byte chunked serialization of link-data pointers, with the same null-argument check
    /// and short-read handling as above.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, NreLinkData** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            NreLinkData** ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (remaining >= 536870911)
                    {
                        chunkCount = 536870911;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint chunk = (uint)chunkCount;
                    Write(ar, ptr, chunk * 4);
                    remaining -= chunk;
                    ptr = (NreLinkData**)((int)(chunk * 4) + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            NreLinkData** ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 536870911)
                {
                    chunkCount = 536870911;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 4;
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (NreLinkData**)((int)(chunk * 4) + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    /// <summary>
    /// Raw 16-byte chunked serialization, with the same 134217727-element cap as the CComVariant
    /// overload.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, SyncCCWNode* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            SyncCCWNode* ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (remaining >= 134217727)
                    {
                        chunkCount = 134217727;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint byteCount = (uint)chunkCount * 16;
                    Write(ar, ptr, byteCount);
                    remaining -= (uint)chunkCount;
                    ptr = (SyncCCWNode*)((int)byteCount + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            SyncCCWNode* ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 134217727)
                {
                    chunkCount = 134217727;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 16;
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (SyncCCWNode*)((int)byteCount + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    /// <summary>
    /// Clears the variant's contents, then frees its 16 bytes only when bit 1 of flags is set. With
    /// that bit clear, the storage stays with the caller. The pointer is returned in both cases.
    /// </summary>
    internal static unsafe void* __delDtor(ATL.CComVariant* ptr, uint flags)
    {
        VariantClear((tagVARIANT*)ptr);
        if ((flags & 1) != 0)
        {
            delete(ptr, 16u);
        }
        return ptr;
    }

    internal static unsafe void DestructElement(abf.CAssoc* e)
    {
        // Destroys the eh at offset 0, which ConstructAssocKey(abf) built from the key characters.
        Destruct((ATL.eh*)e);
    }

    internal static unsafe void DestructElement(abh.CAssoc* e)
    {
        // The abh key is a plain int at offset 0, so the eh to destroy is at offset 4. This
        // matches where ConstructAssocKey(abh) builds it.
        Destruct((ATL.eh*)((nint)e + 4));
    }

    internal static unsafe void DestructElement(aca.CAssoc* e)
    {
        // Destroys the eh at the start of the aca association.
        Destruct((ATL.eh*)e);
    }

    internal static unsafe void DestructElement(abf.CPair* e)
    {
        // The pair layout matches the association layout, so the eh at offset 0 is destroyed.
        Destruct((ATL.eh*)e);
    }

    internal static unsafe void DestructElement(abh.CPair* e)
    {
        // As with the abh association, the eh sits after the 4-byte int key.
        Destruct((ATL.eh*)((nint)e + 4));
    }

    internal static unsafe void DestructElement(il.CPair* e)
    {
        Destruct((ATL.eh*)e);
    }

    internal static unsafe void DestructElement(zj.CPair* e)
    {
        Destruct((ATL.eh*)e);
    }

    internal static unsafe void DestructElement(aca.CPair* e)
    {
        Destruct((ATL.eh*)e);
    }

    /// <summary>
    /// Builds the key in place by calling ejt on the start of the node with the characters. It
    /// returns the same pointer so calls can chain.
    /// </summary>
    internal static unsafe zj.CAssoc* ConstructAssocKey(zj.CAssoc* e, char* key)
    {
        ejt((ATL.eh*)e, key);
        return e;
    }

    /// <summary>
    /// The hb key is a raw device pointer, so storing its 32-bit value is the whole construction.
    /// </summary>
    internal static unsafe hb.CAssoc* ConstructAssocKey(hb.CAssoc* e, NreDevice* key)
    {
        *(int*)e = (int)key;
        return e;
    }

    internal static unsafe zj.CPair* ConstructPairKey(zj.CPair* e, char* keyval)
    {
        ejt((ATL.eh*)e, keyval);
        return e;
    }

    internal static unsafe hb.CPair* ConstructPairKey(hb.CPair* e, NreDevice* keyval)
    {
        *(int*)e = (int)keyval;
        return e;
    }

    /// <summary>
    /// Compares the two stored pointer values, not the devices they refer to. Null arguments throw.
    /// The result is 1 when equal and 0 otherwise.
    /// </summary>
    internal static unsafe int CompareElements(NreDevice** pElement1, NreDevice** pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }
        return ((*(int*)pElement1 != *(int*)pElement2) ? 0 : 1);
    }

    /// <summary>
    /// An int key needs no construction beyond writing it at offset 0.
    /// </summary>
    internal static unsafe abz.CAssoc* ConstructAssocKey(abz.CAssoc* e, int key)
    {
        *(int*)e = key;
        return e;
    }

    internal static unsafe il.CAssoc* ConstructAssocKey(il.CAssoc* e, char* key)
    {
        ejt((ATL.eh*)e, key);
        return e;
    }

    /// <summary>
    /// Stores the int key at offset 0, then calls ejt with no source on offset 4. That eh is the
    /// one DestructElement(abh) later destroys.
    /// </summary>
    internal static unsafe abh.CAssoc* ConstructAssocKey(abh.CAssoc* e, int key)
    {
        *(int*)e = key;
        ejt((ATL.eh*)((nint)e + 4));
        return e;
    }

    internal static unsafe abz.CPair* ConstructPairKey(abz.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        return e;
    }

    internal static unsafe il.CPair* ConstructPairKey(il.CPair* e, char* keyval)
    {
        ejt((ATL.eh*)e, keyval);
        return e;
    }

    /// <summary>
    /// The pair form of the abh layout: int key first, then an eh built by ejt at offset 4.
    /// </summary>
    internal static unsafe abh.CPair* ConstructPairKey(abh.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        ejt((ATL.eh*)((nint)e + 4));
        return e;
    }

    internal static unsafe abf.CAssoc* ConstructAssocKey(abf.CAssoc* e, char* key)
    {
        ejt((ATL.eh*)e, key);
        return e;
    }

    internal static unsafe abb.CAssoc* ConstructAssocKey(abb.CAssoc* e, int key)
    {
        *(int*)e = key;
        return e;
    }

    internal static unsafe abf.CPair* ConstructPairKey(abf.CPair* e, char* keyval)
    {
        ejt((ATL.eh*)e, keyval);
        return e;
    }

    internal static unsafe abb.CPair* ConstructPairKey(abb.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        return e;
    }

    /// <summary>
    /// Same null check as the other comparers. Equality itself is left to op_Equality.
    /// </summary>
    internal static unsafe int CompareElements(NXISafePtr* pElement1, NXISafePtr* pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }
        return op_Equality(pElement1, pElement2);
    }

    /// <summary>
    /// Returns the VariantCopy HRESULT to the caller. InternalCopy and op_Assign throw on failure
    /// instead.
    /// </summary>
    internal static unsafe int Copy(ATL.CComVariant* e, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)e, pSrc);
    }

    internal static unsafe void InternalCopy(ATL.CComVariant* e, tagVARIANT* pSrc)
    {
        // On failure the variant is set to the error tag 10 with hr in its value field at offset 8
        // before throwing. This leaves it in a defined state.
        int hr = VariantCopy((tagVARIANT*)e, pSrc);
        if (hr < 0)
        {
            *(short*)e = 10;
            *(int*)((nint)e + 8) = hr;
            AtlThrow(hr);
        }
    }

    internal static unsafe ATL.CComVariant* op_Assign(ATL.CComVariant* e, ATL.CComVariant* varSrc)
    {
        // Skips self-assignment, since VariantCopy clears the destination first and would destroy
        // the source before reading it.
        if (e != varSrc)
        {
            int hr = VariantCopy((tagVARIANT*)e, (tagVARIANT*)varSrc);
            if (hr < 0)
            {
                *(short*)e = 10;
                *(int*)((nint)e + 8) = hr;
                AtlThrow(hr);
            }
        }
        return e;
    }

    /// <summary>
    /// Raw 16-byte chunked serialization of NXISafePtr values, the same as the CComVariant
    /// overload.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, NXISafePtr* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            NXISafePtr* ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (remaining >= 134217727)
                    {
                        chunkCount = 134217727;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint byteCount = (uint)chunkCount * 16;
                    Write(ar, ptr, byteCount);
                    remaining -= (uint)chunkCount;
                    ptr = (NXISafePtr*)((int)byteCount + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            NXISafePtr* ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 134217727)
                {
                    chunkCount = 134217727;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 16;
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (NXISafePtr*)((int)byteCount + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    internal static unsafe zk.CPair* ConstructPairKey(zk.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        return e;
    }

    internal static unsafe zk.CAssoc* ConstructAssocKey(zk.CAssoc* e, int key)
    {
        *(int*)e = key;
        return e;
    }

    internal static unsafe void SetAt(zk* e, int key, int newValue)
    {
        *(int*)op_Subscript(e, key) = newValue;
    }

    /// <summary>
    /// Raw chunked serialization of plain ints, 4 bytes each, with the same 536870911-element cap
    /// and short-read exception as the pointer overloads.
    /// </summary>
    internal static unsafe void dkc(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            int* ptr = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int chunkCount;
                    if (remaining >= 536870911)
                    {
                        chunkCount = 536870911;
                    }
                    else
                    {
                        chunkCount = (int)remaining;
                    }
                    uint chunk = (uint)chunkCount;
                    Write(ar, ptr, chunk * 4);
                    remaining -= chunk;
                    ptr = (int*)((int)(chunk * 4) + (nint)ptr);
                }
                while (remaining > 0);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            int* ptr2 = pElements;
            if ((uint)nCount <= 0)
            {
                return;
            }
            do
            {
                int chunkCount;
                if (remaining >= 536870911)
                {
                    chunkCount = 536870911;
                }
                else
                {
                    chunkCount = (int)remaining;
                }
                uint chunk = (uint)chunkCount;
                uint byteCount = chunk * 4;
                if (Read(ar, ptr2, byteCount) != byteCount)
                {
                    break;
                }
                remaining -= chunk;
                ptr2 = (int*)((int)(chunk * 4) + (nint)ptr2);
            }
            while (remaining > 0);
            if (remaining > 0)
            {
                AfxThrowArchiveException(3, null);
            }
        }
    }

    internal static unsafe int dke(int* pElement1, int* pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }
        // Compares the int values. The result is 1 when equal and 0 otherwise, and a null argument
        // throws.
        return ((*pElement1 != *pElement2) ? 0 : 1);
    }

    internal static unsafe zi.CPair* ConstructPairKey(zi.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        return e;
    }

    internal static unsafe zi.CAssoc* ConstructAssocKey(zi.CAssoc* e, int key)
    {
        *(int*)e = key;
        return e;
    }

    /// <summary>
    /// The int value is written into the slot op_Subscript returns for key.
    /// </summary>
    internal static unsafe void SetAt(zi* e, int key, int newValue)
    {
        *(int*)op_Subscript(e, key) = newValue;
    }

    /// <summary>
    /// Zeroes the 64-bit time value so the object starts at a defined state.
    /// </summary>
    internal static unsafe ATL.CTime* ConstructTime(ATL.CTime* e)
    {
        *(long*)e = 0L;
        return e;
    }

    /// <summary>
    /// A failed clear is turned into an exception, while Destruct ignores the result and Clear returns it.
    /// </summary>
    internal static unsafe void ClearThrow(ATL.CComVariant* e)
    {
        int hr = VariantClear((tagVARIANT*)e);
        if (hr < 0)
        {
            AtlThrow(hr);
        }
    }

    internal static unsafe ATL.CComVariant* op_Assign(ATL.CComVariant* e, char* lpszSrc)
    {
        // If the variant already holds a BSTR (tag 8) whose pointer equals lpszSrc, nothing is
        // done. Only pointer identity is tested, not string contents.
        if (*(ushort*)e != 8 || *(int*)((nint)e + 8) != (nint)lpszSrc)
        {
            // The old contents are released before the new string is allocated. A failing clear
            // throws before the type tag changes.
            int hr = VariantClear((tagVARIANT*)e);
            if (hr < 0)
            {
                AtlThrow(hr);
            }
            *(short*)e = 8;
            // SysAllocString makes a new copy of the source. A null source yields a null BSTR,
            // which is accepted, because the failure test below also requires lpszSrc to be
            // non-null.
            char* h = SysAllocString(lpszSrc);
            *(int*)((nint)e + 8) = (int)h;
            // If the allocation failed for a real string, the variant becomes an error variant
            // (tag 10) holding the out-of-memory code. AtlThrow then maps that code to a memory
            // exception.
            if (h == null && lpszSrc != null)
            {
                *(short*)e = 10;
                *(int*)((nint)e + 8) = -2147024882;
                AtlThrow(-2147024882);
            }
        }
        return e;
    }

    /// <summary>
    /// Setting the type tag to 0 first makes the VariantClear inside op_Assign see an empty variant
    /// instead of uninitialized bytes.
    /// </summary>
    internal static unsafe ATL.CComVariant* ConstructVariant(ATL.CComVariant* e, char* lpszSrc)
    {
        *(short*)e = 0;
        op_Assign(e, lpszSrc);
        return e;
    }

    /// <summary>
    /// The same ~0-or-null start position as the other maps, based on the count at offset 12.
    /// </summary>
    internal static unsafe __POSITION* GetStartPosition(CMapStringToOb* e)
    {
        int h = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            h = ~0;
        }
        return (__POSITION*)h;
    }

    /// <summary>
    /// The count field sits at offset 12, the same place IsEmpty reads.
    /// </summary>
    internal static unsafe int GetCount(CPtrList* e)
    {
        return *(int*)((nint)e + 12);
    }

    internal static unsafe void** GetHead(CPtrList* e)
    {
        // Returns the address of the element inside the head node. There is no empty check, so
        // callers must test IsEmpty or GetCount first: an empty list's head of 0 gives address 8.
        return (void**)(*(int*)((nint)e + 4) + 8);
    }

    internal static unsafe int IsEmpty(CPtrList* e)
    {
        return (*(int*)((nint)e + 12) != 0 ? 0 : 1);
    }

    internal static unsafe CWinApp* AfxGetApp()
    {
        // The application pointer is read from offset 4 of the current module state.
        return (CWinApp*)*(int*)((nint)AfxGetModuleState() + 4);
    }

    internal static unsafe int Clear(ATL.CComVariant* e)
    {
        return VariantClear((tagVARIANT*)e);
    }

    internal static unsafe void Destruct(ATL.CComVariant* e)
    {
        VariantClear((tagVARIANT*)e);
    }

    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint hr;
        // Zero, and codes whose top bit is set (negative as int), pass through unchanged.
        if ((int)x <= 0)
        {
            hr = x;
        }
        else
        {
            // A positive code keeps its low 16 bits and gains the failure bit and facility 7. For
            // example, 5 becomes 0x80070005, which is -2147024891 as an int.
            hr = ((x & 0xFFFFu) | 0x80070000u);
        }
        return (int)hr;
    }

    internal static unsafe int GetCount(CStringList* e)
    {
        return *(int*)((nint)e + 12);
    }

    internal static unsafe void delete(void* pointer, void* where, d.__clr_placement_new_t placement)
    {
    }

    /// <summary>
    /// Placement new allocates nothing and hands back the given address. The matching delete above
    /// is empty because this memory is not owned here.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where, d.__clr_placement_new_t placement)
    {
        return _Where;
    }

    internal static unsafe HWND__* GetSafeHwnd(CWnd* e)
    {
        // Accepts a null window and returns a null handle. Otherwise it returns the handle stored
        // at offset 32.
        return (HWND__*)((e != null) ? *(int*)((nint)e + 32) : 0);
    }

    internal static void AtlThrow(int hr)
    {
        // The out-of-memory code becomes an MFC memory exception. Every other code becomes an OLE
        // exception carrying hr.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe CRuntimeClass* _GetBaseClass()
    {
        return GetThisClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(NreDxClrHelperWpfImpl* e)
    {
        return GetThisMessageMap();
    }

    internal static unsafe void MoveFocusToControl(NreDxClrHelperWpfImpl* e)
    {
        // Asks WPF to move keyboard focus to the next element in tab order, starting from the
        // hosted user control whose handle slot is at offset 136.
        System.Windows.FrameworkElement control = GetUserControl((UserControlRoot*)((nint)e + 136));
        control.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
    }

    internal static unsafe void dln(NreDxClrHelperWpfImpl* e)
    {
        GetUserControlConst((UserControlRoot*)((nint)e + 136));
    }

    internal static unsafe void ClearHostedObject(NreDxClrHelperWpfImpl* e)
    {
        HostedObjectRoot* handle = (HostedObjectRoot*)((nint)e + 152);
        // Looks up a public method named Clear on the hosted object's runtime type. If none
        // exists, nothing happens. GetMethod by name throws if Clear is overloaded.
        System.Reflection.MethodInfo clearMethod = GetHostedObject(handle).GetType().GetMethod("Clear");
        if (clearMethod != null)
        {
            // Reads the same handle slot through the Const getter, so the target is the same
            // object. The call passes no arguments.
            clearMethod.Invoke(GetHostedObjectConst(handle), null);
        }
    }

    internal static unsafe void RefreshHostedObject(NreDxClrHelperWpfImpl* e, ATL.eh* catalogNum, int productID, int graphicsID)
    {
        HostedObjectRoot* handle = (HostedObjectRoot*)((nint)e + 152);
        // Finds a public method named Refresh on the hosted object's runtime type and skips the
        // call if there is none.
        System.Reflection.MethodInfo refreshMethod = GetHostedObject(handle).GetType().GetMethod("Refresh");
        if (refreshMethod != null)
        {
            object[] args = new object[3];
            // Copies the native catalog string into a managed string. The argument order (string,
            // product id, graphics id) must match Refresh's parameters, or Invoke throws.
            args[0] = new string(GetString((ATL.gh*)catalogNum));
            args[1] = productID;
            args[2] = graphicsID;
            refreshMethod.Invoke(GetHostedObjectConst(handle), args);
        }
    }

    internal static unsafe void OnShowWindow(NreDxClrHelperWpfImpl* e, int bShow, uint nStatus)
    {
        // Default runs first so the window's own show handling happens. The WPF control then
        // follows: Visible when shown, Hidden (which keeps its layout space) when hidden.
        Default((CWnd*)e);
        if (bShow != 0)
        {
            GetUserControl((UserControlRoot*)((nint)e + 136)).Visibility = System.Windows.Visibility.Visible;
        }
        else
        {
            GetUserControl((UserControlRoot*)((nint)e + 136)).Visibility = System.Windows.Visibility.Hidden;
        }
    }

    internal static unsafe void OnSize(NreDxClrHelperWpfImpl* e, uint nType, int cx, int cy)
    {
        // The hosted child window handle is at offset 128. Zero means no child exists, and only
        // Default runs.
        uint h = (uint)(*(int*)((nint)e + 128));
        if (h != 0)
        {
            // Insert-after -2 and flags 6 (no move, no z-order change) leave only the size to
            // change. The child is resized to the new client size cx by cy.
            SetWindowPos(h, -2, 0, 0, cx, cy, 6u);
        }
        Default((CWnd*)e);
    }

    internal static unsafe void OnMove(NreDxClrHelperWpfImpl* e, int x, int y)
    {
        // Default runs before the repaint, so the move itself is handled first.
        Default((CWnd*)e);
        uint h = (uint)(*(int*)((nint)e + 128));
        if (h != 0)
        {
            // Invalidates the whole child (null rect, erase on), then sends message 15 (WM_PAINT)
            // synchronously so the child repaints at once instead of waiting for the queue.
            InvalidateRect(h, 0, 1);
            SendMessageW(*(int*)((nint)e + 128), 15u, 0u, 0);
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe object GetHostedObject(HostedObjectRoot* e)
    {
        // The handle is stored as a 32-bit int in the root's first field. A zero slot, never
        // allocated or already freed, makes the conversion to GCHandle throw. The target can be
        // null if nothing was set after allocation.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        return gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe object GetHostedObjectConst(HostedObjectRoot* e)
    {
        // Reads the same slot the same way as GetHostedObject.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        return gCHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe HostedObjectRoot* SetHostedObject(HostedObjectRoot* e, object t)
    {
        // Replaces the target of the existing handle without allocating one, so
        // AllocHostedObjectHandle must have run first.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Target = t;
        return e;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeHostedObjectHandle(HostedObjectRoot* e)
    {
        // Releases the handle and zeroes the slot, so later getters fail on the zero value instead
        // of reusing a freed handle.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Free();
        *(int*)e = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe HostedObjectRoot* AllocHostedObjectHandle(HostedObjectRoot* e)
    {
        // Allocates a normal (strong) handle with no target. Once SetHostedObject assigns one, the
        // object stays alive until FreeHostedObjectHandle.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)e = (int)(void*)intPtr;
        return e;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Interop.HwndSource GetHwndSource(HwndSourceRoot* e)
    {
        // The same handle-in-first-field scheme as the hosted object, cast to HwndSource. The
        // target must be an HwndSource or null, or the cast throws.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        return (System.Windows.Interop.HwndSource)gCHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe HwndSourceRoot* SetHwndSource(HwndSourceRoot* e, System.Windows.Interop.HwndSource t)
    {
        // Retargets the existing handle. It must already be allocated.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Target = t;
        return e;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeHwndSourceHandle(HwndSourceRoot* e)
    {
        // Frees the handle and zeroes the slot.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Free();
        *(int*)e = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe HwndSourceRoot* AllocHwndSourceHandle(HwndSourceRoot* e)
    {
        // Creates the empty strong handle that SetHwndSource later fills.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)e = (int)(void*)intPtr;
        return e;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Controls.UserControl GetUserControl(UserControlRoot* e)
    {
        // Same scheme for the user control. A target of another type makes the cast throw.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        return (System.Windows.Controls.UserControl)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Controls.UserControl GetUserControlConst(UserControlRoot* e)
    {
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        return (System.Windows.Controls.UserControl)gCHandle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe UserControlRoot* SetUserControl(UserControlRoot* e, System.Windows.Controls.UserControl t)
    {
        // Retargets the existing user-control handle, which must already be allocated.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Target = t;
        return e;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeUserControlHandle(UserControlRoot* e)
    {
        // Frees the user-control handle and zeroes the slot.
        System.IntPtr intPtr = new System.IntPtr(*(int*)e);
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
        gCHandle.Free();
        *(int*)e = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe UserControlRoot* AllocUserControlHandle(UserControlRoot* e)
    {
        // Creates the empty strong handle that SetUserControl later fills.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)e = (int)(void*)intPtr;
        return e;
    }

    internal static unsafe void Enable(CWnd* e)
    {
        // Passes 1 to enable the window, and Disable passes 0. Unlike GetSafeHwnd there is no null
        // check, so e must be non-null.
        EnableWindow(*(int*)((nint)e + 32), 1);
    }

    internal static unsafe void Disable(CWnd* e)
    {
        EnableWindow(*(int*)((nint)e + 32), 0);
    }

    internal static unsafe void DoDataExchange(CWnd* e, CDataExchange* pDX)
    {
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        // Forwards to the wide-character SendMessageW, unchanged.
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    internal static unsafe void OnMove(CWnd* e, int x, int y)
    {
        // The base move handler only defers to Default. The NreDxClrHelperWpfImpl overload adds
        // the child repaint.
        Default(e);
    }

    internal static unsafe void OnSize(CWnd* e, uint nType, int cx, int cy)
    {
        Default(e);
    }

    internal static unsafe void OnShowWindow(CWnd* e, int bShow, uint nStatus)
    {
        Default(e);
    }

    internal static unsafe int Width(CRect* e)
    {
        // right (offset 8) minus left (offset 0). For left 10 and right 110 this gives 100. An
        // inverted rect gives a negative width.
        return *(int*)((nint)e + 8) - *(int*)e;
    }

    internal static unsafe int Height(CRect* e)
    {
        // bottom (offset 12) minus top (offset 4). For top 20 and bottom 70 this gives 50.
        return *(int*)((nint)e + 12) - *(int*)((nint)e + 4);
    }

    internal static unsafe void GetClientRect(CWnd* e, tagRECT* lpRect)
    {
        // Fills lpRect from the window handle stored at offset 32.
        GetClientRect(*(int*)((nint)e + 32), lpRect);
    }

    internal static unsafe int OnCreate(CWnd* e, tagCREATESTRUCTW* lpCreateStruct)
    {
        // Returns Default's result. In Win32, 0 lets creation continue and -1 aborts it.
        return Default(e);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.aeg* op_Assign(std.aeg* e, std.aeg* other)
    {
        return e;
    }

    internal static unsafe void AttachMACAddresses(NDEngine.General.Device device, NDEngine.Output.Device child, System.Collections.Generic.Dictionary<object, NDEngine.General.INode> nodeMaps, NreDevice* pDevice)
    {
        // Collects the device's MAC addresses through GetMACAddressesEx, using the node map. The
        // resulting sequence is handed unchanged to SetMACAddresses for the native device.
        System.Collections.Generic.IEnumerable<string> macAddresses = NDEngine.Utils.NDSerializeHelper.GetMACAddressesEx(device, child, nodeMaps, true);
        SetMACAddresses(pDevice, macAddresses);
    }

    internal static unsafe void ReleaseDevice(DevicePtr* e)
    {
        // Releases by running Destruct on the same pointer viewed as its root type.
        Destruct((DeviceRoot*)e);
    }

    internal static unsafe void ReleaseCloudManagedDevice(CloudManagedDevicePtr* e)
    {
        // Same release pattern, through the cloud-managed root.
        Destruct((CloudManagedDeviceRoot*)e);
    }

    internal static unsafe void ReleaseOutputDevice(OutputDevicePtr* e)
    {
        // Same release pattern, through the output-device root.
        Destruct((OutputDeviceRoot*)e);
    }
}
