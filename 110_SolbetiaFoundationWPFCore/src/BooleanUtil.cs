/*
 * Exposes true and false as static readonly fields for static reference.
 */
namespace Solbetia.Foundation.WPF.Core{
    public class BooleanUtil {
        public static readonly bool TrueValue = true;
        public static readonly bool FalseValue = false;
    }
}
