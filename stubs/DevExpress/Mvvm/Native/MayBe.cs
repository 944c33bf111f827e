// Stands in for DevExpress.Mvvm.Native.MayBe: null-safe Do, With and Return on any object.
using System;

namespace DevExpress.Mvvm.Native
{
    public static class MayBe
    {
        public static TI Do<TI>(this TI input, Action<TI> action) where TI : class
        {
            if (input != null) action(input);
            return input;
        }

        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class where TR : class
        {
            return input == null ? null : evaluator(input);
        }

        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback) where TI : class
        {
            // A null fallback throws here; the library then returns default(TR).
            return input != null ? evaluator(input) : fallback();
        }
    }
}
