// Stands in for the native host's NreFailedStatementExt: the corrections a failed rule proposes
// (a list of Host.HostCorrection), and the flat functions that append to it.
using System;
using System.Collections.Generic;
using Host;

public unsafe struct NreFailedStatementExt
{
    private static List<HostCorrection> List(IntPtr ext)
    {
        return NativeHeap.Get<List<HostCorrection>>((void*)ext);
    }

    private static LibraryEntry Item(IntPtr libraryDevice)
    {
        HostDevice d = NativeHeap.Get<HostDevice>((void*)libraryDevice);
        return d == null ? null : d.Entry;
    }

    public static void AddToAddList(IntPtr ext, IntPtr device, IntPtr libraryDevice, int quantity, bool quantityReadOnly)
    {
        List<HostCorrection> list = List(ext);
        HostDevice d = NativeHeap.Get<HostDevice>((void*)device);
        LibraryEntry item = Item(libraryDevice);
        if (list == null || d == null || item == null) return;
        list.Add(new HostCorrection { Kind = HostCorrectionKind.Add, Device = d, Item = item, Quantity = quantity, QuantityReadOnly = quantityReadOnly });
    }

    public static void AddToRemoveList(IntPtr ext, IntPtr device, int quantity, bool quantityReadOnly)
    {
        List<HostCorrection> list = List(ext);
        HostDevice d = NativeHeap.Get<HostDevice>((void*)device);
        if (list == null || d == null) return;
        list.Add(new HostCorrection { Kind = HostCorrectionKind.Remove, Device = d, Quantity = quantity, QuantityReadOnly = quantityReadOnly });
    }

    public static void AddToReplaceList(IntPtr ext, IntPtr removed, IntPtr parent, IntPtr libraryDevice, int quantity, bool quantityReadOnly)
    {
        List<HostCorrection> list = List(ext);
        HostDevice r = NativeHeap.Get<HostDevice>((void*)removed), p = NativeHeap.Get<HostDevice>((void*)parent);
        LibraryEntry item = Item(libraryDevice);
        if (list == null || r == null || p == null || item == null) return;
        list.Add(new HostCorrection { Kind = HostCorrectionKind.Replace, Device = r, Parent = p, Item = item, Quantity = quantity, QuantityReadOnly = quantityReadOnly });
    }
}
