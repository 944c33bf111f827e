namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    /// <summary>
    /// When the field is left, the double text box validation runs first. A rejected value returns
    /// -1, so the base rule rolls the field back. Otherwise the subclass check decides the result.
    /// </summary>
    public abstract class FieldExitDoubleTextBox : FieldExitRule
    {
        protected override int EvaluateFieldExit()
        {
            DoubleTextBox = ThisDevice.AsDoubleTextBox();

            if (!DoubleTextBox.OnTextChanged())
            {
                return -1;
            }

            return EvaluateFieldExitDoubleTextBox();
        }

        protected abstract int EvaluateFieldExitDoubleTextBox();

        protected DoubleTextBox DoubleTextBox { get; set; }
    }
}
