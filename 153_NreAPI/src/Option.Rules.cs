using ElterixAPI;
using System;
using System.Collections.Generic;

namespace NreAPI
{
	/// <summary>
	/// What a rule reads of an option (the library item offered, the device it would go in and
	/// the option classes leading there) and what it reports back when it turns the option down.
	/// </summary>
	public partial class Option
	{
		public unsafe Device OptionalDevice
		{
			get
			{
				NreLibraryDeviceBase* item = (m_pAction != null) ? NativeCatalog.Option_GetItem(m_pAction) : null;
				GC.KeepAlive(this);
				return (item != null) ? new Device((NXIBase*)item) : null;
			}
		}

		public unsafe Device ParentDevice
		{
			get
			{
				NreDevice* parent = (m_pAction != null) ? NativeCatalog.Option_GetParent(m_pAction) : null;
				GC.KeepAlive(this);
				return (parent != null) ? new Device((NXIBase*)parent) : null;
			}
		}

		public unsafe IEnumerable<int> ItemPath
		{
			get
			{
				List<int> path = (m_pAction != null) ? NativeCatalog.Option_GetItemPath(m_pAction) : null;
				GC.KeepAlive(this);
				return path;
			}
		}

		/// <summary>
		/// Names a rule that turned the option down; each rule is named once.
		/// </summary>
		public unsafe void AddFailedRuleDescriptor(string ruleName)
		{
			if (m_pAction != null)
			{
				NativeCatalog.Option_AddFailedRule(m_pAction, ruleName);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The messages shown for the option; null without error-prevention data.
		/// </summary>
		public unsafe List<string> ErrorMessages
		{
			get
			{
				List<string> errors = (m_pAction != null) ? NativeCatalog.Option_GetErrors(m_pAction) : null;
				GC.KeepAlive(this);
				return errors;
			}
			set
			{
				if (m_pAction != null)
				{
					NativeCatalog.Option_SetErrors(m_pAction, value);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Adds a message to those shown for the option, once.
		/// </summary>
		public void AddError(string message)
		{
			List<string> errors = this.ErrorMessages;
			if (errors != null && message != null && !errors.Contains(message))
			{
				errors.Add(message);
			}
		}
	}
}
