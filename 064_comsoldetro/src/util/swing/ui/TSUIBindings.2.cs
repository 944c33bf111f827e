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
			int shouldBeEnabled = Owner.source.getText() == null || Owner.source.getText().Length == 0 ? 0 : 1;
			// The state is written only when it differs from the current one, which avoids a
			// redundant setEnabled call on every run.
			if (shouldBeEnabled != (Owner.target.isEnabled() ? 1 : 0))
			{
				Owner.target.setEnabled(shouldBeEnabled != 0);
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
			// The output field is editable only while the source is not in textual byte mode.
			Owner.outputText.setEnabled(!Owner.source.getTextualByteMode());
		}
	} // EnabledStateUpdater
} // com.soldetro.util.swing.ui
