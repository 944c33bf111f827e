/*
 * Evaluate passes through (returns 1) for any event other than field exit. On field exit, a
 * subclass result of 1 records the current value as the old value. Any other result restores the
 * old value and is returned unchanged.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public abstract class FieldExitRule : Rule
    {
        public override int Evaluate()
        {
            Field = ThisDevice.AsField();

            if (!Field.IsFieldExit) return 1;

            int retVal = EvaluateFieldExit();
            if (retVal == 1)
            {
                Field.ResetOldValue();
                return retVal;
            }

            Field.RollBackValue();
            return retVal;
        }

        protected abstract int EvaluateFieldExit();

        protected Field Field { get; private set; }
    }
}
