namespace com.soldetro.util.swing.ui
{
	/// <summary>
	/// Enables the target button if the source field is not empty.
	/// </summary>
	internal class TextFieldEnabledUpdater : java.lang.Runnable
	{
		internal TextFieldEnabledUpdater(TextBindingContext owner)
		{
			this.Owner = owner;
		}
		internal TextBindingContext Owner;
		/// <summary>
		/// (non-Javadoc)
		/// </summary>
		/// <seealso cref= java.lang.Runnable#run() </seealso>
		public virtual void run()
		{
			// Null and empty text both count as empty, so the button is enabled only when the
			// field holds at least one character.
			int shouldBeEnabled = Owner.textField.getText() == null || Owner.textField.getText().Length == 0 ? 0 : 1;
			// The state is written only when it differs from the current one, which avoids a
			// redundant setEnabled call on every run.
			if (shouldBeEnabled != (Owner.component.isEnabled() ? 1 : 0))
			{
				Owner.component.setEnabled(shouldBeEnabled != 0);
			}
		}
	} // TextFieldEnabledUpdater

	internal class EnabledStateUpdater : java.lang.Runnable
	{
		internal EnabledStateUpdater(ToggleBindingContext owner)
		{
			this.Owner = owner;
		}
		internal ToggleBindingContext Owner;
		/// <summary>
		/// (non-Javadoc)
		/// </summary>
		/// <seealso cref= java.lang.Runnable#run() </seealso>
		public virtual void run()
		{
			// The component is enabled only while the condition does not ask to disable it.
			Owner.component.setEnabled(!Owner.condition.ShouldDisable());
		}
	} // EnabledStateUpdater
} // com.soldetro.util.swing.ui
