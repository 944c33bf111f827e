// Stands in for the ForEach extension of DevExpress.XtraPrinting.Native that 101 (Solbetia.WpfControls) calls on
// sequences: runs the action on each item in order.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraPrinting.Native
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }
    }
}
