/*
 * Provides typed pointer helpers over native container memory for material records. Most methods
 * reinterpret one holder as another at the same address, or read the pointer kept in a holder's
 * first eight bytes and add a fixed field offset to it. Allocators turn an element count into a
 * byte size that saturates instead of wrapping, then pick gam, new or null by size. The matching
 * frees hand delete the same per-node size. Iterator and range holders keep a single pointer in
 * their first field: the Init methods store it, the Clear and Zero methods reset it, and the
 * accessors read it back. Key comparers build on ifq, and no state is shared beyond the memory the
 * caller passes in.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns the same address typed as a 56-byte node allocator; nothing is read, copied or
    /// checked, so the caller must already know the buffer has that layout.
    /// </summary>
    internal static unsafe std.NodeAllocator56* CastToNodeAllocator(std.RawBuffer* a)
    {
        return (std.NodeAllocator56*)((IntPtr)a);
    }

    /// <summary>
    /// Overwrites the buffer's first eight bytes with the pointer fsv returns for it. Whatever
    /// pointer was stored there before is dropped without being freed here, so any cleanup of it
    /// must happen before this call.
    /// </summary>
    internal static unsafe void ResetHeadPointer(std.RawBuffer* a)
    {
        *(long*)a = (long)fsv(a);
    }

    /// <summary>
    /// Stores _Pnode as the iterator's only recorded field and returns a so the call can be
    /// chained. _Plist is accepted but never written, so the iterator holds no link back to its
    /// container.
    /// </summary>
    internal static unsafe std.TreeIteratorBase* InitTreeIteratorNode(std.TreeIteratorBase* a, std.TreeNode* _Pnode, std.TreeRootLink* _Plist)
    {
        *(IntPtr*)a = (IntPtr)((void*)_Pnode);
        return a;
    }

    /// <summary>
    /// The first eight bytes of a hold a node pointer, and the result is that pointer plus 32. For
    /// a node starting at byte 4096 this returns 4128. The stored pointer must be non-null, since
    /// the offset is added without a check.
    /// </summary>
    internal static unsafe std.Block32C* GetHeaderAddress(std.TreeIterator* a)
    {
        return (std.Block32C*)(*(long*)a + 32L);
    }

    /// <summary>
    /// Reads the pointer stored in a's first field and returns it retyped. A null stored pointer
    /// comes back as null.
    /// </summary>
    internal static unsafe std.TreeNode** GetRootLink(std.TreeRootLink* a)
    {
        return (std.TreeNode**)(*(long*)a);
    }

    /// <summary>
    /// Same-address cast from the list root holder to the 64-byte node allocator type; no bytes
    /// change.
    /// </summary>
    internal static unsafe std.NodeAllocator64* CastToListRootNode(std.ListRootHolder* a)
    {
        return (std.NodeAllocator64*)((IntPtr)a);
    }

    /// <summary>
    /// Same pattern as ResetHeadPointer, but the new first-field pointer comes from ftb. Any
    /// earlier value is overwritten without being released.
    /// </summary>
    internal static unsafe void ResetListRoot(std.ListRootHolder* a)
    {
        *(long*)a = (long)ftb(a);
    }

    /// <summary>
    /// Records _Pnode in the state's first field and ignores _Plist, like InitTreeIteratorNode.
    /// Returns a for chaining.
    /// </summary>
    internal static unsafe std.TreeIteratorState* InitTreeIteratorState(std.TreeIteratorState* a, std.LinkedNode* _Pnode, std.LinkedNodeLink* _Plist)
    {
        *(IntPtr*)a = (IntPtr)((void*)_Pnode);
        return a;
    }

    /// <summary>
    /// Two iterators count as equal when their first eight bytes, the node pointers, match; no
    /// other field is compared. The bool is marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualIterators(std.LinkedIterator* a, std.LinkedIterator* _Right)
    {
        // The ternary maps a match to 1, so the method returns true exactly when the two stored
        // pointers differ, including when only one of them is null.
        return (*(long*)a == *(long*)_Right ? 1 : 0) == 0;
    }

    /// <summary>
    /// Reads the node pointer stored at the start of the link and returns it retyped, without
    /// dereferencing it.
    /// </summary>
    internal static unsafe std.LinkedNode** GetNodeLinkRef(std.LinkedNodeLink* a)
    {
        return (std.LinkedNode**)(*(long*)a);
    }

    internal static unsafe std.NodeAllocator48* CastToLinkedNode(std.LinkedHolder* a)
    {
        return (std.NodeAllocator48*)((IntPtr)a);
    }

    /// <summary>
    /// Overwrites the holder's first field with the pointer fth produces for it; the previous head
    /// value is not freed here.
    /// </summary>
    internal static unsafe void ResetLinkedHead(std.LinkedHolder* a)
    {
        *(long*)a = (long)fth(a);
    }

    /// <summary>
    /// Returns the same address typed as CountHolderRef, identical to CastToCountHolderRef below.
    /// </summary>
    internal static unsafe std.CountHolderRef* CastToCountedNode(std.CountHolder* a)
    {
        return (std.CountHolderRef*)((IntPtr)a);
    }

    internal static unsafe std.CountHolderRef* CastToCountHolderRef(std.CountHolder* a)
    {
        return (std.CountHolderRef*)((IntPtr)a);
    }

    /// <summary>
    /// Reinterprets the count holder as the size-limit tag type used by GetMaxElementCount and
    /// CopyBinDataRange.
    /// </summary>
    internal static unsafe std.SizeLimitTag* CastToSizeHolder(std.CountHolder* a)
    {
        return (std.SizeLimitTag*)((IntPtr)a);
    }

    /// <summary>
    /// Returns 2^60 − 1, the largest count whose product with 16 still fits in a ulong. This is the
    /// same bound ClampByteCount16 checks. The argument is not read.
    /// </summary>
    internal static unsafe ulong GetMaxElementCount(std.SizeLimitTag* A_0)
    {
        return 1152921504606846975UL;
    }

    /// <summary>
    /// Stores the forward node in the state's first field; _Plist is not recorded. Returns a.
    /// </summary>
    internal static unsafe std.ForwardIteratorState* InitForwardIteratorState(std.ForwardIteratorState* a, std.ForwardNode* _Pnode, std.ForwardLink* _Plist)
    {
        *(IntPtr*)a = (IntPtr)((void*)_Pnode);
        return a;
    }

    /// <summary>
    /// Reads the forward node pointer held in the link's first eight bytes.
    /// </summary>
    internal static unsafe std.ForwardNode** GetForwardLinkRef(std.ForwardLink* a)
    {
        return (std.ForwardNode**)(*(long*)a);
    }

    internal static unsafe std.ForwardAllocator64* CastToForwardNode(std.ForwardHolder* a)
    {
        return (std.ForwardAllocator64*)((IntPtr)a);
    }

    /// <summary>
    /// Replaces the holder's first field with ftn's result for the same holder, overwriting the old
    /// value.
    /// </summary>
    internal static unsafe void ResetForwardHead(std.ForwardHolder* a)
    {
        *(long*)a = (long)ftn(a);
    }

    /// <summary>
    /// Both vector casts below return the same address under the VectorProxy type; CastToStringBase
    /// yields an ElementAllocator view of it.
    /// </summary>
    internal static unsafe std.VectorProxy* CastToVectorBase(std.VectorBase* a)
    {
        return (std.VectorProxy*)((IntPtr)a);
    }

    internal static unsafe std.VectorProxy* CastToVectorProxy(std.VectorBase* a)
    {
        return (std.VectorProxy*)((IntPtr)a);
    }

    internal static unsafe std.ElementAllocator* CastToStringBase(std.VectorBase* a)
    {
        return (std.ElementAllocator*)((IntPtr)a);
    }

    internal static unsafe std.NodeAllocator56* CastToNodeAllocatorAlt(std.NodeAllocatorRef* a)
    {
        return (std.NodeAllocator56*)((IntPtr)a);
    }

    /// <summary>
    /// Reinterprets the handle as an IteratorReset, lets ftp work on it in place, and returns the
    /// original pointer so callers can chain.
    /// </summary>
    internal static unsafe std.IteratorHandle* ClearIteratorHandle(std.IteratorHandle* a)
    {
        std.IteratorReset* src = (std.IteratorReset*)((IntPtr)a);
        ftp(src);
        return a;
    }

    /// <summary>
    /// Reads the head node pointer from a's first field and returns the address 16 bytes into that
    /// node. GetFirstLink uses offset 8. The head pointer must be valid, because the offset is
    /// applied before anything could check it.
    /// </summary>
    internal static unsafe std.NodeRef** GetLastLink(std.LinkRange* a)
    {
        return (std.NodeRef**)(*(long*)a + 16L);
    }

    internal static unsafe std.NodeRef** GetFirstLink(std.LinkRange* a)
    {
        return (std.NodeRef**)(*(long*)a + 8L);
    }

    /// <summary>
    /// Same-address cast from the map node holder to the 64-byte node allocator, the same target
    /// type as CastToListRootNode.
    /// </summary>
    internal static unsafe std.NodeAllocator64* CastToMapNode(std.MapNodeHolder* a)
    {
        return (std.NodeAllocator64*)((IntPtr)a);
    }

    /// <summary>
    /// Views the tree iterator as its base part, has ftw process that base in place, and returns
    /// the iterator itself.
    /// </summary>
    internal static unsafe std.TreeIterator* ClearTreeIterator(std.TreeIterator* a)
    {
        std.TreeIteratorBase* first = (std.TreeIteratorBase*)((IntPtr)a);
        ftw(first);
        return a;
    }

    /// <summary>
    /// Address of the pointer-sized field 16 bytes into the node whose address sits in a's first
    /// field. GetHeadLink below uses offset 8 on the same node.
    /// </summary>
    internal static unsafe std.TreeNode** GetSentinelLink(std.TreeRootLink* a)
    {
        return (std.TreeNode**)(*(long*)a + 16L);
    }

    internal static unsafe std.TreeNode** GetHeadLink(std.TreeRootLink* a)
    {
        return (std.TreeNode**)(*(long*)a + 8L);
    }

    internal static unsafe std.NodeAllocator48* CastToLinkedListNode(std.LinkedListNode* a)
    {
        return (std.NodeAllocator48*)((IntPtr)a);
    }

    /// <summary>
    /// Treats the linked iterator as a TreeIteratorState, passes it to fud and returns the
    /// iterator. The layouts must share the leading pointer field for this to address the right
    /// memory.
    /// </summary>
    internal static unsafe std.LinkedIterator* ClearLinkedIterator(std.LinkedIterator* a)
    {
        std.TreeIteratorState* first = (std.TreeIteratorState*)((IntPtr)a);
        fud(first);
        return a;
    }

    /// <summary>
    /// Reads the stored node pointer and adds 16; the head-node accessor below adds 8. Both require
    /// a non-null stored pointer.
    /// </summary>
    internal static unsafe std.LinkedNode** GetSentinelNodeLink(std.LinkedNodeLink* a)
    {
        return (std.LinkedNode**)(*(long*)a + 16L);
    }

    internal static unsafe std.LinkedNode** GetHeadNodeLink(std.LinkedNodeLink* a)
    {
        return (std.LinkedNode**)(*(long*)a + 8L);
    }

    internal static unsafe std.ForwardAllocator64* CastToListBase(std.ListBase* a)
    {
        return (std.ForwardAllocator64*)((IntPtr)a);
    }

    /// <summary>
    /// Casts the pair to the forward iterator state type, lets fuk handle it, then returns the
    /// pair.
    /// </summary>
    internal static unsafe std.PointerPair* ClearPointerPair(std.PointerPair* a)
    {
        std.ForwardIteratorState* first = (std.ForwardIteratorState*)((IntPtr)a);
        fuk(first);
        return a;
    }

    /// <summary>
    /// Offsets 16 and 8 into the forward node that a's first field points at, matching the tree and
    /// linked variants.
    /// </summary>
    internal static unsafe std.ForwardNode** GetForwardSentinel(std.ForwardLink* a)
    {
        return (std.ForwardNode**)(*(long*)a + 16L);
    }

    internal static unsafe std.ForwardNode** GetForwardHead(std.ForwardLink* a)
    {
        return (std.ForwardNode**)(*(long*)a + 8L);
    }

    /// <summary>
    /// Allocates storage for _Count nodes of 56 bytes each. The byte count saturates on overflow,
    /// and the request goes to gam or new depending on size. A count of zero yields null without
    /// any call.
    /// </summary>
    internal static unsafe std.NodeRef* AllocateNodeArray56(std.NodeAllocator56* a, ulong _Count)
    {
        // This multiplication can wrap for very large counts; the check below replaces a wrapped
        // result.
        ulong num = _Count * 56UL;
        void* result;
        // 329406144173384850 is ulong.MaxValue divided by 56, rounded down. Any larger count would
        // wrap, so the size becomes ulong.MaxValue instead of a small wrapped value.
        if (329406144173384850UL < _Count)
        {
            num = ulong.MaxValue;
        }
        // Requests of 4096 bytes or more go to gam, smaller nonzero ones to new. For example, 73
        // nodes is 4088 bytes and goes to new, while 74 nodes is 4144 bytes and goes to gam.
        if (num >= 4096UL)
        {
            result = gam(num);
        }
        else if (num != 0UL)
        {
            result = @new(num);
        }
        else
        {
            // Only a zero count reaches here, since 0 * 56 is 0; the caller receives null and must
            // not free it as a node.
            result = null;
        }
        return (std.NodeRef*)result;
    }

    /// <summary>
    /// Same scheme with 64-byte nodes. The bound 288230376151711743 is 2^58 − 1, ulong.MaxValue /
    /// 64. A count of 63 gives 4032 bytes and uses new; a count of 64 gives exactly 4096 bytes and
    /// uses gam.
    /// </summary>
    internal static unsafe std.TreeNode* AllocateNodeArray64(std.NodeAllocator64* a, ulong _Count)
    {
        ulong num = _Count * 64UL;
        void* result;
        if (288230376151711743UL < _Count)
        {
            num = ulong.MaxValue;
        }
        if (num >= 4096UL)
        {
            result = gam(num);
        }
        else if (num != 0UL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std.TreeNode*)result;
    }

    /// <summary>
    /// Same scheme with 48-byte nodes and the bound ulong.MaxValue / 48. A count of 85 gives 4080
    /// bytes and uses new; a count of 86 gives 4128 bytes and uses gam.
    /// </summary>
    internal static unsafe std.LinkedNode* AllocateNodeArray48(std.NodeAllocator48* a, ulong _Count)
    {
        ulong num = _Count * 48UL;
        void* result;
        if (384307168202282325UL < _Count)
        {
            num = ulong.MaxValue;
        }
        if (num >= 4096UL)
        {
            result = gam(num);
        }
        else if (num != 0UL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std.LinkedNode*)result;
    }

    /// <summary>
    /// Identical arithmetic to AllocateNodeArray64, only the pointer type differs: 64 bytes per
    /// forward node, saturation above 2^58 − 1, and a 4096-byte split between new and gam.
    /// </summary>
    internal static unsafe std.ForwardNode* AllocateForwardArray64(std.ForwardAllocator64* a, ulong _Count)
    {
        ulong num = _Count * 64UL;
        void* result;
        if (288230376151711743UL < _Count)
        {
            num = ulong.MaxValue;
        }
        if (num >= 4096UL)
        {
            result = gam(num);
        }
        else if (num != 0UL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std.ForwardNode*)result;
    }

    /// <summary>
    /// Saves the container pointer in the holder's first field. PushRangeElement later reads this
    /// same field to find where each value goes.
    /// </summary>
    internal static unsafe std.RangeHolder* InitRangeHolder(std.RangeHolder* a, std.Block24B* _Cont)
    {
        *(IntPtr*)a = (IntPtr)((void*)_Cont);
        return a;
    }

    /// <summary>
    /// Returns the element pointer stored in the iterator's first eight bytes.
    /// </summary>
    internal static unsafe ATL.ElementPointer* GetIteratorPointer(std.IteratorBase* _It)
    {
        return (ATL.ElementPointer*)(*(long*)_It);
    }

    /// <summary>
    /// Both arguments point at stored addresses. The byte distance between those two addresses is
    /// shifted right by 3, dividing by the 8-byte element size, so a distance of 40 bytes gives 5.
    /// The shift acts on a signed long, so a _Last that sits before _First yields a negative count.
    /// </summary>
    internal static unsafe long CountElementsBetween(ATL.ElementPointer** _First, ATL.ElementPointer** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static unsafe std.LinkRange* IdentityLinkRange(std.LinkRange* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes the holder, the result slot b and the key to fzs, then returns b so the caller reads
    /// the outcome from its own buffer.
    /// </summary>
    internal static unsafe std.Block16E* InsertKeyValue(std.InsertHolder* a, std.Block16E* b, ATL.ElementPointer* _Keyval)
    {
        fzs(a, b, _Keyval);
        return b;
    }

    internal static unsafe std.TreeRootLink* IdentityRootLink(std.TreeRootLink* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same shape as InsertKeyValue but keyed by a material-type enum through fzt; b carries the
    /// result back.
    /// </summary>
    internal static unsafe std.Block16H* InsertEnumKey(std.EnumInsertHolder* a, std.Block16H* b, EN_MATL_TYPE* _Keyval)
    {
        fzt(a, b, _Keyval);
        return b;
    }

    internal static unsafe std.LinkedNodeLink* IdentityNodeLinkRef(std.LinkedNodeLink* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Key-only insert through fzu; the outcome is written into b, which is returned.
    /// </summary>
    internal static unsafe std.Block16D* InsertKeyIntoSet(std.KeySetInsertHolder* a, std.Block16D* b, ATL.ElementPointer* _Keyval)
    {
        fzu(a, b, _Keyval);
        return b;
    }

    internal static unsafe std.BucketHolder* IdentityBucketRef(std.BucketHolder* _Val)
    {
        return _Val;
    }

    internal static unsafe std.BucketHolder* IdentityBucketHead(std.BucketHolder* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets a as the size-limit tag that fzx expects and returns fzx's result, which the
    /// caller uses as the destination position after the copy.
    /// </summary>
    internal static unsafe T_MATL_BIN_DATA_INFO* CopyBinDataRange(std.Block24C* a, T_MATL_BIN_DATA_INFO* _First, T_MATL_BIN_DATA_INFO* _Last, T_MATL_BIN_DATA_INFO* _Dest)
    {
        return fzx(_First, _Last, _Dest, (std.SizeLimitTag*)((IntPtr)a));
    }

    internal static unsafe std.ForwardLink* IdentityForwardLinkRef(std.ForwardLink* _Val)
    {
        return _Val;
    }

    internal static unsafe std.OrderNode* IdentityOrderNode(std.OrderNode* _Val)
    {
        return _Val;
    }

    internal static unsafe std.GcHandle* IdentityGcHandle(std.GcHandle* _Val)
    {
        return _Val;
    }

    internal static unsafe ATL.ElementPointer* IdentityElementRef(ATL.ElementPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the element at _Ptr from a through the two-argument iey; the allocator parameter is
    /// not read.
    /// </summary>
    internal static unsafe void ConstructElementAt(std.ElementAllocatorRef* __unnamed000, ATL.ElementPointer* _Ptr, ATL.ElementPointer* a)
    {
        iey(_Ptr, a);
    }

    internal static unsafe std.Block32B* IdentityStdInfoHolder(std.Block32B* _Val)
    {
        return _Val;
    }

    internal static unsafe std.Block32A* IdentityElementHandleHz(std.Block32A* _Val)
    {
        return _Val;
    }

    internal static unsafe std.Block16C* IdentityElementHandleHw(std.Block16C* _Val)
    {
        return _Val;
    }

    internal static unsafe std.Block24A* IdentityElementHandle(std.Block24A* _Val)
    {
        return _Val;
    }

    internal static unsafe std.Block24A* IdentityElementHandleAlt(std.Block24A* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty body: a range of doubles gets no per-element work here, and the memory is left exactly
    /// as it was.
    /// </summary>
    internal static unsafe void FillDoubleRangeNoop(double* _First, double* _Last, std.ElementAllocator* _Al)
    {
    }

    internal static unsafe std.Block16C* IdentityHwPointer(std.Block16C* _Val)
    {
        return _Val;
    }

    internal static unsafe std.Block32C* IdentityNodeLinkRef2(std.Block32C* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Frees one node with size 56, matching the per-node size AllocateNodeArray56 multiplies by.
    /// _Al is not consulted.
    /// </summary>
    internal static unsafe void FreeNode56(std.NodeAllocator56* _Al, std.NodeRef* _Ptr)
    {
        delete((void*)_Ptr, 56UL);
    }

    internal static unsafe ATL.ElementPointer* CastToElementRef(std.Block24A* _Val)
    {
        return (ATL.ElementPointer*)((IntPtr)_Val);
    }

    /// <summary>
    /// Releases a single 64-byte tree node; the size must match the 64 used in AllocateNodeArray64.
    /// </summary>
    internal static unsafe void FreeNode64(std.NodeAllocator64* _Al, std.TreeNode* _Ptr)
    {
        delete((void*)_Ptr, 64UL);
    }

    internal static unsafe EN_MATL_TYPE* CastToEnumRef(std.Block32C* _Val)
    {
        return (EN_MATL_TYPE*)((IntPtr)_Val);
    }

    /// <summary>
    /// Releases a single 48-byte linked node, the per-node size of AllocateNodeArray48.
    /// </summary>
    internal static unsafe void FreeNode48(std.NodeAllocator48* _Al, std.LinkedNode* _Ptr)
    {
        delete((void*)_Ptr, 48UL);
    }

    internal static unsafe ATL.ElementPointer* CastToElementRefHw(std.Block16C* _Val)
    {
        return (ATL.ElementPointer*)((IntPtr)_Val);
    }

    internal static unsafe ATL.ElementPointer* CastToElementRefHz(std.Block32A* _Val)
    {
        return (ATL.ElementPointer*)((IntPtr)_Val);
    }

    /// <summary>
    /// Returns _Left when *_Right ≥ *_Left and _Right otherwise, so the result points at the
    /// smaller of the two values, with ties going to _Left. Given values 5 and 9, the pointer to 5
    /// comes back. Both pointers are dereferenced and must be valid.
    /// </summary>
    internal static unsafe ulong* PickLargerSize(ulong* _Left, ulong* _Right)
    {
        return (*_Right >= *_Left) ? _Left : _Right;
    }

    /// <summary>
    /// Byte size for _Count 16-byte items, with the same saturation the allocators use. A count of
    /// 3 gives 48; any count above 2^60 − 1 gives ulong.MaxValue.
    /// </summary>
    internal static ulong ClampByteCount16(ulong _Count)
    {
        ulong num = _Count * 16UL;
        if (1152921504606846975UL < _Count)
        {
            num = ulong.MaxValue;
        }
        return num;
    }

    /// <summary>
    /// Applies the allocators' size split to a byte count that is already computed, such as the
    /// result of a Clamp method. For example, 4096 goes to gam, 100 goes to new, and 0 returns
    /// null.
    /// </summary>
    internal static unsafe void* AllocateBytes2(ulong _Bytes)
    {
        if (_Bytes >= 4096UL)
        {
            return gam(_Bytes);
        }
        if (_Bytes != 0UL)
        {
            return @new(_Bytes);
        }
        return null;
    }

    /// <summary>
    /// Frees one 64-byte forward node, mirroring AllocateForwardArray64.
    /// </summary>
    internal static unsafe void FreeForwardNode64(std.ForwardAllocator64* _Al, std.ForwardNode* _Ptr)
    {
        delete((void*)_Ptr, 64UL);
    }

    /// <summary>
    /// Same-address view of the 32-byte block as a T_MATL_STD_INFO record.
    /// </summary>
    internal static unsafe T_MATL_STD_INFO* CastToStdInfo(std.Block32B* _Val)
    {
        return (T_MATL_STD_INFO*)((IntPtr)_Val);
    }

    /// <summary>
    /// Runs fxn on the element in place; the memory itself stays allocated, unlike
    /// DeleteElementHandle with its low bit set.
    /// </summary>
    internal static unsafe void DestroyElementHandle(std.NodeAllocator56* __unnamed000, std.Block24A* _Ptr)
    {
        fxn(_Ptr);
    }

    internal static unsafe std.Block32B* IdentityStdInfoHandle(std.Block32B* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Swaps through a temporary, so passing the same address twice leaves the byte unchanged.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    internal static unsafe std.NodeRef** IdentityNodeRefPtr(std.NodeRef** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies only the pointer value from a into _Ptr; the node it refers to is neither duplicated
    /// nor released. The three methods below follow the same pattern for the other node types.
    /// </summary>
    internal static unsafe void CopyNodeLink(std.NodeAllocator56* __unnamed000, std.NodeRef** _Ptr, std.NodeRef** a)
    {
        *_Ptr = *a;
    }

    internal static unsafe std.TreeNode** IdentityTreeNodeRefPtr(std.TreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void CopyTreeNodeLink(std.NodeAllocator64* __unnamed000, std.TreeNode** _Ptr, std.TreeNode** a)
    {
        *_Ptr = *a;
    }

    internal static unsafe std.LinkedNode** IdentityLinkedNodeRefPtr(std.LinkedNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void CopyLinkedNodeLink(std.NodeAllocator48* __unnamed000, std.LinkedNode** _Ptr, std.LinkedNode** a)
    {
        *_Ptr = *a;
    }

    internal static unsafe std.ForwardNode** IdentityForwardNodeRefPtr(std.ForwardNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void CopyForwardNodeLink(std.ForwardAllocator64* __unnamed000, std.ForwardNode** _Ptr, std.ForwardNode** a)
    {
        *_Ptr = *a;
    }

    /// <summary>
    /// Byte size for 56-byte nodes, saturating above ulong.MaxValue / 56, exactly as
    /// AllocateNodeArray56 computes it before allocating.
    /// </summary>
    internal static ulong ClampByteCount56(ulong _Count)
    {
        ulong num = _Count * 56UL;
        if (329406144173384850UL < _Count)
        {
            num = ulong.MaxValue;
        }
        return num;
    }

    /// <summary>
    /// Byte size for 64-byte nodes; counts above 2^58 − 1 give ulong.MaxValue.
    /// </summary>
    internal static ulong ClampByteCount64(ulong _Count)
    {
        ulong num = _Count * 64UL;
        if (288230376151711743UL < _Count)
        {
            num = ulong.MaxValue;
        }
        return num;
    }

    /// <summary>
    /// Byte size for 48-byte nodes. A count of 10 gives 480; counts above ulong.MaxValue / 48
    /// saturate.
    /// </summary>
    internal static ulong ClampByteCount48(ulong _Count)
    {
        ulong num = _Count * 48UL;
        if (384307168202282325UL < _Count)
        {
            num = ulong.MaxValue;
        }
        return num;
    }

    /// <summary>
    /// Always runs fxn on the 24-byte object. Bit 0 of A_0 then decides whether its memory is also
    /// released, so one routine covers both destroy-in-place and destroy-and-free. Returns a either
    /// way, and after a free that pointer must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteElementHandle(std.Block24A* a, uint A_0)
    {
        fxn(a);
        // Only the lowest bit matters: a flag of 3 frees the memory, while 2 does not.
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 24UL);
        }
        return (void*)a;
    }

    /// <summary>
    /// Same effect as InitRangeHolder: the container pointer becomes the holder's first field.
    /// </summary>
    internal static unsafe std.RangeHolder* InitRangeHolderCopy(std.RangeHolder* a, std.Block24B* _Cont)
    {
        *(IntPtr*)a = (IntPtr)((void*)_Cont);
        return a;
    }

    /// <summary>
    /// Reinterprets the raw buffer as a LinkRange, the type GetFirstLink and GetLastLink read
    /// through.
    /// </summary>
    internal static unsafe std.LinkRange* CastToLinkNode(std.RawBuffer* a)
    {
        return (std.LinkRange*)((IntPtr)a);
    }

    /// <summary>
    /// ifk first converts _Right, then ifq compares _Left with it. A negative result means _Left
    /// orders strictly before _Right, so equal keys give false in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessElementKey(std.ComparerLimit* a, ATL.ElementPointer* _Left, ATL.ElementPointer* _Right)
    {
        return 0 > ifq(_Left, ifk((ATL.ElementPointerRef*)_Right));
    }

    internal static unsafe std.TreeRootLink* CastToListRootRef(std.ListRootHolder* a)
    {
        return (std.TreeRootLink*)((IntPtr)a);
    }

    /// <summary>
    /// Orders material types by their numeric enum value, so a lower underlying number sorts first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessEnumValue(std.EnumComparer* a, EN_MATL_TYPE* _Left, EN_MATL_TYPE* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe std.LinkedNodeLink* CastToLinkedNodeLink(std.LinkedHolder* a)
    {
        return (std.LinkedNodeLink*)((IntPtr)a);
    }

    /// <summary>
    /// Same ordering rule as LessElementKey, reached through a different comparer type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessElementKeyHx(std.ElementComparerHx* a, ATL.ElementPointer* _Left, ATL.ElementPointer* _Right)
    {
        return 0 > ifq(_Left, ifk((ATL.ElementPointerRef*)_Right));
    }

    /// <summary>
    /// Identical comparison again: true only when ifq reports a negative result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessElementKeyIa(std.ElementKeyComparer* a, ATL.ElementPointer* _Left, ATL.ElementPointer* _Right)
    {
        return 0 > ifq(_Left, ifk((ATL.ElementPointerRef*)_Right));
    }

    internal static unsafe std.ForwardLink* CastToForwardLinkRef(std.ForwardHolder* a)
    {
        return (std.ForwardLink*)((IntPtr)a);
    }

    /// <summary>
    /// Reinterprets both standard-info records at their own addresses as element pointers and
    /// applies the same ifq ordering, so the records must begin with data ifq can compare.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessStdInfo(std.StdInfoComparer* a, T_MATL_STD_INFO* _Left, T_MATL_STD_INFO* _Right)
    {
        return 0 > ifq((ATL.ElementPointer*)_Left, ifk((ATL.ElementPointerRef*)_Right));
    }

    /// <summary>
    /// Hands the 24-byte bin-info holder to fyr; nothing else is touched.
    /// </summary>
    internal static unsafe void ClearBinInfoHolder(std.Block24D* a)
    {
        fyr(a);
    }

    internal static unsafe std.ElementAllocator* IdentityElementAllocator(std.ElementAllocator* a)
    {
        return a;
    }

    /// <summary>
    /// Reads the element pointer stored at the start of the iterator, the same as
    /// GetIteratorPointer.
    /// </summary>
    internal static unsafe ATL.ElementPointer* GetIteratorValue(std.IteratorBase* a)
    {
        return (ATL.ElementPointer*)(*(long*)a);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest through gaz, using a as the allocator view; no end position
    /// is returned.
    /// </summary>
    internal static unsafe void CopyElementRange(std.Block24B* a, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest)
    {
        gaz(_First, _Last, _Dest, (std.ElementAllocatorRef*)((IntPtr)a));
    }

    /// <summary>
    /// Like CopyElementRange but goes through gaw and returns its result, the destination position
    /// after the moved elements.
    /// </summary>
    internal static unsafe ATL.ElementPointer* MoveElementRange(std.Block24B* a, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest)
    {
        return gaw(_First, _Last, _Dest, (std.ElementAllocatorRef*)((IntPtr)a));
    }

    /// <summary>
    /// Returns 2^61 − 1, the largest count of 8-byte elements whose byte size fits in a ulong; the
    /// argument is unused.
    /// </summary>
    internal static unsafe ulong GetMaxRangeCount(std.Block24B* a)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Allocates _Count 8-byte element slots, saturating above 2^61 − 1. A count of 511 gives 4088
    /// bytes and uses new; a count of 512 gives 4096 bytes and uses gam; a count of 0 gives null.
    /// </summary>
    internal static unsafe ATL.ElementPointer* AllocateElementArray(std.ElementAllocatorRef* a, ulong _Count)
    {
        ulong num = _Count * 8UL;
        void* result;
        if (2305843009213693951UL < _Count)
        {
            num = ulong.MaxValue;
        }
        if (num >= 4096UL)
        {
            result = gam(num);
        }
        else if (num != 0UL)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (ATL.ElementPointer*)result;
    }

    internal static unsafe std.NodeAllocatorRef* CastToNodeAllocatorHolder(std.NodeAllocatorHolder* a)
    {
        return (std.NodeAllocatorRef*)((IntPtr)a);
    }

    internal static unsafe std.LinkRange* CastToLinkRange(std.NodeAllocatorRef* a)
    {
        return (std.LinkRange*)((IntPtr)a);
    }

    internal static unsafe std.IteratorRef2* CastToIteratorRef(std.RawBuffer* a)
    {
        return (std.IteratorRef2*)((IntPtr)a);
    }

    internal static unsafe std.MapNodeHolder* CastToListNodeHolder(std.ListNodeHolder* a)
    {
        return (std.MapNodeHolder*)((IntPtr)a);
    }

    internal static unsafe std.TreeRootLink* CastToRootLinkFromMap(std.MapNodeHolder* a)
    {
        return (std.TreeRootLink*)((IntPtr)a);
    }

    internal static unsafe std.LinkedIterator2* CastToLinkedIterator2(std.ListRootHolder* a)
    {
        return (std.LinkedIterator2*)((IntPtr)a);
    }

    internal static unsafe std.LinkedListNode* CastToLinkedListNodeFromRef(std.LinkedListNodeRef* a)
    {
        return (std.LinkedListNode*)((IntPtr)a);
    }

    internal static unsafe std.LinkedNodeLink* CastToLinkedNodeLinkFromList(std.LinkedListNode* a)
    {
        return (std.LinkedNodeLink*)((IntPtr)a);
    }

    internal static unsafe std.IteratorRef2* CastToIteratorRefFromHolder(std.LinkedHolder* a)
    {
        return (std.IteratorRef2*)((IntPtr)a);
    }

    /// <summary>
    /// Takes the node pointer from a's first field and frees it as a 64-byte block. The field is
    /// not cleared afterwards, so it still holds the freed address.
    /// </summary>
    internal static unsafe void DestroyLeOwner(std.LeOwner* a)
    {
        FreeLinkedNodeAllocator((std.LinkedNodeAllocator*)((IntPtr)a), (std.LinkedNodeRef*)(*(long*)a));
    }

    internal static unsafe std.ListBase* CastToListBaseRef(std.ListBaseRef* a)
    {
        return (std.ListBase*)((IntPtr)a);
    }

    internal static unsafe std.ForwardLink* CastToForwardLinkFromList(std.ListBase* a)
    {
        return (std.ForwardLink*)((IntPtr)a);
    }

    internal static unsafe std.ForwardRef* CastToForwardRef(std.ForwardHolder* a)
    {
        return (std.ForwardRef*)((IntPtr)a);
    }

    /// <summary>
    /// Same 2^61 − 1 bound as GetMaxRangeCount, for the element allocator.
    /// </summary>
    internal static unsafe ulong GetMaxElementCountFw(std.ElementAllocatorRef* A_0)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// The copy tag only selects this overload; the work is the same gaz call as CopyElementRange.
    /// </summary>
    internal static unsafe void CopyElementRangeTagged(std.Block24B* a, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest, std.CopyTag __unnamed003)
    {
        gaz(_First, _Last, _Dest, (std.ElementAllocatorRef*)((IntPtr)a));
    }

    internal static unsafe std.IteratorRef2* CastToIteratorRefFromNodeHolder(std.NodeAllocatorHolder* a)
    {
        return (std.IteratorRef2*)((IntPtr)a);
    }

    internal static unsafe std.LinkedIterator2* CastToLinkedIterator2FromList(std.ListNodeHolder* a)
    {
        return (std.LinkedIterator2*)((IntPtr)a);
    }

    internal static unsafe std.IteratorRef2* CastToIteratorRefFromRef(std.LinkedListNodeRef* a)
    {
        return (std.IteratorRef2*)((IntPtr)a);
    }

    /// <summary>
    /// Frees the given node rather than the stored one, with the same 64-byte size as
    /// DestroyLeOwner.
    /// </summary>
    internal static unsafe void DestroyLeNode(std.LeOwner* a, std.LinkedNodeRef* _Pnode)
    {
        FreeLinkedNodeAllocator((std.LinkedNodeAllocator*)((IntPtr)a), _Pnode);
    }

    internal static unsafe std.ForwardRef* CastToForwardRefFromBase(std.ListBaseRef* a)
    {
        return (std.ForwardRef*)((IntPtr)a);
    }

    /// <summary>
    /// Views the holder's first field as a pointer to T_MATL_DB_INFO records.
    /// </summary>
    internal static unsafe T_MATL_DB_INFO** CastToDbInfoPtrPtr(std.DbInfoHolder* a)
    {
        return (T_MATL_DB_INFO**)((IntPtr)a);
    }

    internal static unsafe std.DbInfoAllocator* CastToDbInfoAllocator(std.DbInfoHolder* a)
    {
        return (std.DbInfoAllocator*)((IntPtr)a);
    }

    internal static unsafe void NoopDbInfoHolder(std.DbInfoHolder* a)
    {
    }

    /// <summary>
    /// Passes the record range and the holder, viewed as its allocator, to gbb.
    /// </summary>
    internal static unsafe void CopyDbInfoRange(std.Block24D* a, T_MATL_DB_INFO* _First, T_MATL_DB_INFO* _Last)
    {
        gbb(_First, _Last, (std.DbInfoAllocator*)((IntPtr)a));
    }

    internal static unsafe std.LinkedNodeAllocator* CastToLinkedNodeAllocator(std.LeOwner* a)
    {
        return (std.LinkedNodeAllocator*)((IntPtr)a);
    }

    internal static unsafe std.DbInfoAllocator* CastToDbInfoAllocatorFromNode(std.DbInfoNodeHolder* a)
    {
        return (std.DbInfoAllocator*)((IntPtr)a);
    }

    internal static unsafe std.OrderNode* CastToOrderNode(std.DbInfoHolder* a)
    {
        return (std.OrderNode*)((IntPtr)a);
    }

    internal static unsafe std.LinkedNodeAllocator* CastToLinkedNodeAllocatorFromHolder(std.LeHolder* a)
    {
        return (std.LinkedNodeAllocator*)((IntPtr)a);
    }

    /// <summary>
    /// For the bucket holder, reads the stored node pointer and returns the field 16 bytes into it;
    /// GetBucketHead uses offset 8.
    /// </summary>
    internal static unsafe std.LinkedNodeRef** GetBucketSentinel(std.BucketHolder* a)
    {
        return (std.LinkedNodeRef**)(*(long*)a + 16L);
    }

    internal static unsafe std.LinkedNodeRef** GetBucketHead(std.BucketHolder* a)
    {
        return (std.LinkedNodeRef**)(*(long*)a + 8L);
    }

    internal static unsafe std.OrderNode* CastToOrderNodeFromHolder(std.DbInfoNodeHolder* a)
    {
        return (std.OrderNode*)((IntPtr)a);
    }

    internal static unsafe void NoopIteratorRange(std.IteratorBase* _First, std.IteratorBase* _Last)
    {
    }

    /// <summary>
    /// Same pointer-distance count as CountElementsBetween; the random-access tag is ignored.
    /// </summary>
    internal static unsafe long CountPointerRange(ATL.ElementPointer** _First, ATL.ElementPointer** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static unsafe std.RangeHolder* AdvanceRangeHolder(std.RangeHolder* _It, long __unnamed001)
    {
        return _It;
    }

    internal static unsafe std.SizeLimitTag* IdentitySizeLimitTag(std.SizeLimitTag* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Divides the byte distance by 16 via a shift of 4, matching the 16-byte record size
    /// DeleteBinInfo frees. A distance of 48 bytes gives 3.
    /// </summary>
    internal static unsafe long CountBinDataRange(T_MATL_BIN_DATA_INFO** _First, T_MATL_BIN_DATA_INFO** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 4;
    }

    internal static unsafe ATL.ElementPointer* IdentityElementPointer(ATL.ElementPointer* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// No statements: the double range and allocator are left untouched.
    /// </summary>
    internal static unsafe void FillDoubleRange(double* A_0, double* A_1, std.ElementAllocator* A_2, std.AllocTag A_3)
    {
    }

    internal static unsafe void NoopNodeAllocate(std.NodeAllocator56* __unnamed000, std.NodeRef** _Ptr)
    {
    }

    internal static unsafe std.IteratorRef2* IdentityIteratorRef2(std.IteratorRef2* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Zero_then_variadic_args_t* IdentityZeroArgsTag(std._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoopTreeAllocate(std.NodeAllocator64* __unnamed000, std.TreeNode** _Ptr)
    {
    }

    internal static unsafe std.LinkedIterator2* IdentityLinkedIterator2(std.LinkedIterator2* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoopLinkAllocate(std.NodeAllocator48* __unnamed000, std.LinkedNode** _Ptr)
    {
    }

    internal static unsafe void NoopForwardAllocate(std.ForwardAllocator64* __unnamed000, std.ForwardNode** _Ptr)
    {
    }

    internal static unsafe std.ForwardRef* IdentityForwardRef(std.ForwardRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* IdentitySbytePointer(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.NodeRef** IdentityNodeRefPointer(std.NodeRef** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.TreeNode** IdentityTreeNodeRefPointer(std.TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.LinkedNode** IdentityLinkedNodeRefPointer(std.LinkedNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ForwardNode** IdentityForwardNodeRefPointer(std.ForwardNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.Block24B* IdentityRangeAllocator(std.Block24B* _Val)
    {
        return _Val;
    }

    internal static unsafe long CountElementPointers(ATL.ElementPointer** _First, ATL.ElementPointer** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// Byte size for 8-byte elements with saturation above 2^61 − 1, the same computation
    /// AllocateElementArray uses.
    /// </summary>
    internal static ulong ClampElementBytes(ulong _Count)
    {
        ulong num = _Count * 8UL;
        if (2305843009213693951UL < _Count)
        {
            num = ulong.MaxValue;
        }
        return num;
    }

    /// <summary>
    /// Frees one linked node with size 64; both DestroyLeOwner and DestroyLeNode end here. The
    /// allocator argument is unused.
    /// </summary>
    internal static unsafe void FreeLinkedNodeAllocator(std.LinkedNodeAllocator* _Al, std.LinkedNodeRef* _Ptr)
    {
        delete((void*)_Ptr, 64UL);
    }

    internal static unsafe std.Block32A* IdentityElementHandleHzAlt(std.Block32A* _Val)
    {
        return _Val;
    }

    internal static unsafe std.NodeAllocator56* IdentityNodeAllocator56(std.NodeAllocator56* a)
    {
        return a;
    }

    internal static unsafe std.NodeAllocator64* IdentityNodeAllocator64(std.NodeAllocator64* a)
    {
        return a;
    }

    internal static unsafe std.NodeAllocator48* IdentityNodeAllocator48(std.NodeAllocator48* a)
    {
        return a;
    }

    internal static unsafe std.ForwardAllocator64* IdentityForwardAllocator64(std.ForwardAllocator64* a)
    {
        return a;
    }

    internal static unsafe void NoopIteratorCopy(std.IteratorBase* A_0, std.IteratorBase* A_1, std.CopyTag A_2)
    {
    }

    /// <summary>
    /// Stores b in the pair holder's first field and returns the holder; InitElementPairThisArg and
    /// InitElementPairExactArgs do the same.
    /// </summary>
    internal static unsafe std.Block8A* InitElementPairHolder(std.Block8A* a, ATL.ElementPointer* b)
    {
        *(IntPtr*)a = (IntPtr)((void*)b);
        return a;
    }

    internal static unsafe std.FunctionTag* IdentityFunctionTag(std.FunctionTag* a)
    {
        return a;
    }

    internal static unsafe EN_MATL_TYPE* IdentityEnumPointer(EN_MATL_TYPE* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same single-field store for an enum-keyed pair holder.
    /// </summary>
    internal static unsafe std.Block8C* InitEnumPairHolder(std.Block8C* a, EN_MATL_TYPE* b)
    {
        *(IntPtr*)a = (IntPtr)((void*)b);
        return a;
    }

    internal static unsafe T_MATL_BIN_DATA_INFO* IdentityBinInfoPointer(T_MATL_BIN_DATA_INFO* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Counts 16-byte bin-info records between the two stored addresses; the iterator tag is not
    /// read.
    /// </summary>
    internal static unsafe long CountBinInfoPointers(T_MATL_BIN_DATA_INFO** _First, T_MATL_BIN_DATA_INFO** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (*(long*)_Last - *(long*)_First) >> 4;
    }

    internal static unsafe T_MATL_BIN_DATA_INFO* AdvanceBinInfo(T_MATL_BIN_DATA_INFO* _Src, long __unnamed001)
    {
        return _Src;
    }

    internal static unsafe T_MATL_BIN_DATA_INFO* IdentityBinInfoCursor(T_MATL_BIN_DATA_INFO* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std._Unused_parameter* IdentityUnusedParameter(std._Unused_parameter* a, std.AllocTag* A_0)
    {
        return a;
    }

    /// <summary>
    /// Writes the new cursor position into the caller's pointer variable.
    /// </summary>
    internal static unsafe void AssignBinInfoCursor(T_MATL_BIN_DATA_INFO** _It, T_MATL_BIN_DATA_INFO* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Runs ifn on the bin-info record without freeing it; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void DestroyBinInfo(std.SizeLimitTag* __unnamed000, T_MATL_BIN_DATA_INFO* _Ptr)
    {
        ifn((ATL.ElementPointer*)_Ptr);
    }

    internal static unsafe long CountElementPointersTagged(ATL.ElementPointer** _First, ATL.ElementPointer** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static unsafe ATL.ElementPointer* AdvanceElement(ATL.ElementPointer* _Src, long __unnamed001)
    {
        return _Src;
    }

    internal static unsafe void AssignElementCursor(ATL.ElementPointer** _It, ATL.ElementPointer* _UIt)
    {
        *_It = _UIt;
    }

    internal static unsafe std.LinkedNodeRef** IdentityLinkedNodeRefPtr2(std.LinkedNodeRef** _Val)
    {
        return _Val;
    }

    internal static unsafe void NoopLinkedNodeAllocate(std.LinkedNodeAllocator* __unnamed000, std.LinkedNodeRef** _Ptr)
    {
    }

    /// <summary>
    /// Runs ifn, then frees the 16-byte record only when bit 0 of A_0 is set. The pointer is
    /// returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteBinInfo(T_MATL_BIN_DATA_INFO* a, uint A_0)
    {
        ifn((ATL.ElementPointer*)a);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 16UL);
        }
        return (void*)a;
    }

    internal static unsafe std.RangeHolder* IdentityRangeHolder(std.RangeHolder* a)
    {
        return a;
    }

    internal static unsafe std.RangeHolder* IdentityRangeHolderAlt(std.RangeHolder* a)
    {
        return a;
    }

    /// <summary>
    /// The first field holds the container pointer saved by InitRangeHolder; flz receives that
    /// container and _Val. Returning a lets several pushes be chained on one holder.
    /// </summary>
    internal static unsafe std.RangeHolder* PushRangeElement(std.RangeHolder* a, ATL.ElementPointer* _Val)
    {
        flz((std.Block24B*)(*(long*)a), _Val);
        return a;
    }

    internal static unsafe ATL.ElementPointer* IdentityElementPointerAlt(ATL.ElementPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Records _This_arg as the holder's single pointer field.
    /// </summary>
    internal static unsafe std.Block8A* InitElementPairThisArg(std.Block8A* a, ATL.ElementPointer* _This_arg)
    {
        *(IntPtr*)a = (IntPtr)((void*)_This_arg);
        return a;
    }

    internal static unsafe std.piecewise_construct_t* IdentityPiecewiseTag(std.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.Block8A* IdentityElementPairHolder(std.Block8A* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.FunctionTag* IdentityFunctionTagAlt(std.FunctionTag* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimplePairHolder* IdentitySimplePairRef(std.SimplePairHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* IdentityBoolPointer(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimplePairHolder* IdentitySimplePairRefAlt(std.SimplePairHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.Block8C* InitEnumPairThisArg(std.Block8C* a, EN_MATL_TYPE* _This_arg)
    {
        *(IntPtr*)a = (IntPtr)((void*)_This_arg);
        return a;
    }

    internal static unsafe std.Block8C* IdentityEnumPairHolder(std.Block8C* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimpleHandleHu* IdentitySimpleHandleHu(std.SimpleHandleHu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimpleHandleHu* IdentitySimpleHandleHuAlt(std.SimpleHandleHu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimpleHandleHy* IdentitySimpleHandleHy(std.SimpleHandleHy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SimpleHandleHy* IdentitySimpleHandleHyAlt(std.SimpleHandleHy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Runs the one-argument iey on the element; no memory is released and the allocator is not
    /// read.
    /// </summary>
    internal static unsafe void DestroyElement(std.ElementAllocatorRef* __unnamed000, ATL.ElementPointer* _Ptr)
    {
        iey(_Ptr);
    }

    internal static unsafe T_MATL_DB_INFO* IdentityDbInfoPointer(T_MATL_DB_INFO* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Runs gel on the database record in place, without freeing it.
    /// </summary>
    internal static unsafe void DestroyDbInfo(std.DbInfoAllocator* __unnamed000, T_MATL_DB_INFO* _Ptr)
    {
        gel(_Ptr);
    }

    /// <summary>
    /// Runs gel, then frees 112 bytes only when bit 0 of A_0 is set, following the same flag rule
    /// as the other Delete methods.
    /// </summary>
    internal static unsafe void* DeleteDbInfo(T_MATL_DB_INFO* a, uint A_0)
    {
        gel(a);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*)a, 112UL);
        }
        return (void*)a;
    }

    /// <summary>
    /// Passes the handle, viewed as an IteratorReset, to gfc and returns it unchanged for chaining.
    /// </summary>
    internal static unsafe std.IteratorHandle* ClearIteratorHandleAndReturn(std.IteratorHandle* a)
    {
        gfc((std.IteratorReset*)((IntPtr)a));
        return a;
    }

    /// <summary>
    /// Clears the handle's pointer field to null without touching anything it pointed to.
    /// </summary>
    internal static unsafe std.IteratorHandle* ZeroIteratorHandle(std.IteratorHandle* a)
    {
        *(IntPtr*)a = IntPtr.Zero;
        return a;
    }

    /// <summary>
    /// Uses the buffer's own address as the 56-byte allocator and frees one node through
    /// FreeNode56.
    /// </summary>
    internal static unsafe void FreeNodeRaw(std.RawBuffer* a, std.NodeRef* _Pnode)
    {
        FreeNode56((std.NodeAllocator56*)((IntPtr)a), _Pnode);
    }

    /// <summary>
    /// Same as ClearTreeIterator in shape, but the base part goes to gfd.
    /// </summary>
    internal static unsafe std.TreeIterator* ClearTreeIteratorAndReturn(std.TreeIterator* a)
    {
        gfd((std.TreeIteratorBase*)((IntPtr)a));
        return a;
    }

    /// <summary>
    /// Frees one 64-byte tree node, using the holder's address as the allocator argument.
    /// </summary>
    internal static unsafe void FreeTreeNodeRaw(std.ListRootHolder* a, std.TreeNode* _Pnode)
    {
        FreeNode64((std.NodeAllocator64*)((IntPtr)a), _Pnode);
    }

    /// <summary>
    /// Reinterprets the linked iterator as a TreeIteratorState for gfe, then returns it.
    /// </summary>
    internal static unsafe std.LinkedIterator* ClearLinkedIteratorAndReturn(std.LinkedIterator* a)
    {
        gfe((std.TreeIteratorState*)((IntPtr)a));
        return a;
    }

    /// <summary>
    /// Sets the iterator's node pointer to null; the node is not freed.
    /// </summary>
    internal static unsafe std.LinkedIterator* ZeroLinkedIterator(std.LinkedIterator* a)
    {
        *(IntPtr*)a = IntPtr.Zero;
        return a;
    }

    /// <summary>
    /// Frees one 48-byte linked node, using the holder as the allocator argument.
    /// </summary>
    internal static unsafe void FreeLinkedNodeRaw(std.LinkedHolder* a, std.LinkedNode* _Pnode)
    {
        FreeNode48((std.NodeAllocator48*)((IntPtr)a), _Pnode);
    }

    /// <summary>
    /// Nulls the first field; the next two methods do the same for other holder types.
    /// </summary>
    internal static unsafe std.IteratorReset* ZeroIteratorReset(std.IteratorReset* a)
    {
        *(IntPtr*)a = IntPtr.Zero;
        return a;
    }

    internal static unsafe std.TreeIteratorState* ZeroTreeIteratorState(std.TreeIteratorState* a)
    {
        *(IntPtr*)a = IntPtr.Zero;
        return a;
    }

    /// <summary>
    /// The _Exact_args_t tag only picks this overload and is never read; _This_arg becomes the
    /// first field.
    /// </summary>
    internal static unsafe std.Block8A* InitElementPairExactArgs(std.Block8A* a, std._Exact_args_t __unnamed000, ATL.ElementPointer* _This_arg)
    {
        *(IntPtr*)a = (IntPtr)((void*)_This_arg);
        return a;
    }

    internal static unsafe std.Block24A* IdentityElementHandleCopy(std.Block24A* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Enum-keyed counterpart: stores _This_arg in the holder's first field and ignores the tag.
    /// </summary>
    internal static unsafe std.Block8C* InitEnumPairExactArgs(std.Block8C* a, std._Exact_args_t __unnamed000, EN_MATL_TYPE* _This_arg)
    {
        *(IntPtr*)a = (IntPtr)((void*)_This_arg);
        return a;
    }

    internal static unsafe std.Block32C* IdentityNodeLinkCopy(std.Block32C* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.Block16C* IdentityElementHandleHwCopy(std.Block16C* _Arg)
    {
        return _Arg;
    }

    internal static unsafe T_MATL_BIN_DATA_INFO* IdentityBinInfoCopy(T_MATL_BIN_DATA_INFO* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ATL.ElementPointer* IdentityElementCopy(ATL.ElementPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Both copy and move construction call the same two-argument iey, so here they have identical
    /// effects.
    /// </summary>
    internal static unsafe void ConstructElementCopy(std.ElementAllocatorRef* __unnamed000, ATL.ElementPointer* _Ptr, ATL.ElementPointer* a)
    {
        iey(_Ptr, a);
    }

    internal static unsafe ATL.ElementPointer* IdentityElementRefCopy(ATL.ElementPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same call as ConstructElementCopy; the source a is handed to iey exactly as in the copy
    /// case.
    /// </summary>
    internal static unsafe void ConstructElementMove(std.ElementAllocatorRef* __unnamed000, ATL.ElementPointer* _Ptr, ATL.ElementPointer* a)
    {
        iey(_Ptr, a);
    }

    /// <summary>
    /// Shares gfc with ClearIteratorHandleAndReturn, applied to the simple pair viewed as an
    /// IteratorReset.
    /// </summary>
    internal static unsafe std.SimplePairHolder* ClearSimplePairAndReturn(std.SimplePairHolder* a)
    {
        gfc((std.IteratorReset*)((IntPtr)a));
        return a;
    }

    /// <summary>
    /// Returns ulong.MaxValue / 56, the same count limit AllocateNodeArray56 and ClampByteCount56
    /// enforce.
    /// </summary>
    internal static unsafe ulong GetComparerSizeLimit(std.ComparerLimit* a)
    {
        return 329406144173384850UL;
    }

    /// <summary>
    /// Passes the handle, viewed as a tree iterator base, to gfd and returns it unchanged.
    /// </summary>
    internal static unsafe std.SimpleHandleHu* ClearSimpleHandleAndReturn(std.SimpleHandleHu* a)
    {
        gfd((std.TreeIteratorBase*)((IntPtr)a));
        return a;
    }
}
