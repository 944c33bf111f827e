// Stands in for DevExpress.Mvvm.Native.LinqExtensions: ForEach over any sequence.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) return;
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
