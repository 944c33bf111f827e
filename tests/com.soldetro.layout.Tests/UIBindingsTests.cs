/*
 * Binds a button's enabled state to an empty-field condition and checks that it follows the
 * field's text as it changes.
 */
using com.soldetro.util.swing.ui;
using Xunit;

// Components whose enabled state follows a condition on other components.
public class UIBindingsTests
{
    [Fact]
    public void AComponentDisabledWhileAFieldIsEmptyIsEnabledOnceTheFieldHasText()
    {
        javax.swing.JTextField field = new javax.swing.JTextField();
        javax.swing.JButton button = new javax.swing.JButton("OK");
        // The condition is applied at once: the field starts empty, so the button is already
        // disabled before any text is set.
        TSUIBindings.disableIf(button, new EmptyFieldCondition(field));
        Assert.False(button.isEnabled());

        field.setText("name");
        Assert.True(button.isEnabled());

        field.setText("");
        Assert.False(button.isEnabled());
    }

    /// <summary>
    /// Disables while the field's text is empty, and names the field as the only trigger whose
    /// changes cause the condition to be checked again.
    /// </summary>
    private sealed class EmptyFieldCondition : TSUIBindings.IDisableCondition
    {
        private readonly javax.swing.JTextField field;

        public EmptyFieldCondition(javax.swing.JTextField field) => this.field = field;

        public bool ShouldDisable() => field.getText().Length == 0;

        public javax.swing.JComponent[] Triggers() => new javax.swing.JComponent[] { field };
    }
}
