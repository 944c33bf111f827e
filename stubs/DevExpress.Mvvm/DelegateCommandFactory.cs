// Stands in for DevExpress.Mvvm.Native.DelegateCommandFactory, as 063 (DevExpress.Xpf.Reports.UserDesigner) calls it:
// a typed command over an execute delegate and an optional can-execute one.
using System;

namespace DevExpress.Mvvm.Native
{
    public static class DelegateCommandFactory
    {
        public static DelegateCommand<T> Create<T>(Action<T> execute)
        {
            return new DelegateCommand<T>(execute);
        }

        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute)
        {
            return new DelegateCommand<T>(execute, canExecute);
        }
    }
}
