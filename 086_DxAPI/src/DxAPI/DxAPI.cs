/*
 * Wraps native objects held as raw pointers in managed types and lets a separate helper validate
 * devices through native calls. PersistentObject holds one native pointer, bases equality and
 * hashing on LookupKey, and releases the pointer through DropSource on Dispose or finalization.
 * Constraint and its creator wrap a constraint pointer in that base. ValidateAllItem holds one
 * validation row, and ValidateAllHelper keeps a list of such rows plus a scope used to rebuild
 * them.
 */
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;



namespace DxAPI
{
	public partial class PersistentObject : IEquatable<PersistentObject>, IDisposable
	{
		/// <summary>
		/// The wrapped native pointer, null when nothing was created; subclasses read it through
		/// GetDBSourceObject or their own typed getter.
		/// </summary>
		protected unsafe NXIBase* m_pSource;

		public unsafe PersistentObject()
		{
			m_pSource = null;
			// CreateObject is virtual, so the most derived override runs here, before the derived
			// constructor body; the base version returns null, which leaves m_pSource null.
			NXIBase* createObject = CreateObject();
			if (createObject != null)
			{
				m_pSource = createObject;
			}
		}

		/// <summary>
		/// The finalizer passes false, so only DropSource runs; Dispose() suppresses this finalizer
		/// once cleanup is done.
		/// </summary>
		~PersistentObject()
		{
			Dispose(false);
		}

		private void ReleaseManaged()
		{
			DropSource();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}
			Type type = other.GetType();
			if (type == null)
			{
				return false;
			}
			// Accepts PersistentObject or any subclass; any other type is never equal, even if it
			// exposes a matching key.
			Type type2 = Type.GetType("DxAPI.PersistentObject");
			if (type != type2 && !type.IsSubclassOf(type2))
			{
				return false;
			}
			return Equals((PersistentObject)other);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Equals(PersistentObject other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}
			string lookupKey = LookupKey;
			string lookupKey2 = other.LookupKey;
			// Equality needs both keys to be non-null and equal under ordinal string comparison,
			// so an object whose key is null is not Equal even to itself.
			if (lookupKey != null && lookupKey2 != null)
			{
				return lookupKey.Equals(lookupKey2);
			}
			return false;
		}

		public override int GetHashCode()
		{
			string lookupKey = LookupKey;
			if (lookupKey == null)
			{
				// Without a key, the hash falls back to the reference hash, because such objects
				// only match by reference.
				return base.GetHashCode();
			}
			return lookupKey.GetHashCode();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(PersistentObject a, PersistentObject b)
		{
			// Two null operands are equal here; one null operand fails the is checks below and
			// gives false.
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			if (a is PersistentObject && b is PersistentObject)
			{
				return a.Equals(b);
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(PersistentObject a, PersistentObject b)
		{
			if (object.ReferenceEquals(a, b))
			{
				return false;
			}
			if (a is PersistentObject && b is PersistentObject)
			{
				return !a.Equals(b);
			}
			return true;
		}

		protected unsafe NXIBase* GetDBSourceObject()
		{
			return m_pSource;
		}

		protected virtual unsafe NXIBase* CreateObject()
		{
			return null;
		}

		protected virtual unsafe void PostDeleteFromProject(NXISafePtr* sptr)
		{
			// The base version ignores sptr; GC.KeepAlive keeps this object reachable until the
			// native call returns.
			Module1.drh(4u, 0);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in DropSource; disposing only routes through ReleaseManaged first.
			if (disposing)
			{
				ReleaseManaged();
				return;
			}
			DropSource();
		}

		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer from running DropSource a second time.
			GC.SuppressFinalize(this);
		}
	}


	internal class IConstraintCreator : IObjectCreator
	{
		public override unsafe object Create(void* pSorceObj)
		{
			// Casts the untyped native pointer to a constraint pointer and wraps it without
			// checking for null.
			return new Constraint((NXIConstraint*)pSorceObj);
		}
	}
	public class Constraint : PersistentObject
	{
		public unsafe Constraint(NXIConstraint* pSource)
			: base((NXIBase*)pSource)
		{
		}

		private void ReleaseConstraint()
		{
		}

		internal unsafe NXIConstraint* GetSource()
		{
			return (NXIConstraint*)m_pSource;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseConstraint();
				}
				finally
				{
					// The finally block runs base disposal even if ReleaseConstraint throws, so
					// the native source is still dropped.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}

}





public partial class ValidateAllItem
{
	protected string _Name;
	protected string _ConfigurationHashCode;
	protected string _DeviceName;
	protected string _VendorName;
	protected string _ValidationStatus;
	protected string _SafePtrHash;
	protected string _LastValidationDate;
	protected int _Quantity;

	public ValidateAllItem(string strName, string strConfigurationHashCode, string strDeviceName, string strVendorName, string strValidationStatus, string strSafePtrHash, string lastValidationDate, int Quantity)
	{
		// Fill the properties
		Fill(strName, strConfigurationHashCode, strDeviceName, strVendorName, strValidationStatus, strSafePtrHash, lastValidationDate, Quantity);
	}

	#region Properties

	public string Name
	{
		get { return _Name; }
		set { _Name = value; }
	}
	public string ConfigurationHashCode
	{
		get { return _ConfigurationHashCode; }
		set { _ConfigurationHashCode = value; }
	}
	public string DeviceName
	{
		get { return _DeviceName; }
		set { _DeviceName = value; }
	}
	public string VendorName
	{
		get { return _VendorName; }
		set { _VendorName = value; }
	}
	public string ValidationStatus
	{
		get { return _ValidationStatus; }
		set { _ValidationStatus = value; }
	}
	public string LastValidationDate
	{
		get { return _LastValidationDate; }
		set { _LastValidationDate = value; }
	}
	public int Quantity
	{
		get { return _Quantity; }
		set { _Quantity = value; }
	}
	#endregion

	public void ReFill()
	{
	}

	// Fill the properties
	protected void Fill(string strName, string strConfigurationHashCode, string strDeviceName, string strVendorName, string strValidationStatus, string strSafePtrHash, string lastValidationDate, int Quantity)
	{
		// _SafePtrHash has no public property and is only set through Fill.
		_SafePtrHash = strSafePtrHash;
		_Name = strName;
		_ConfigurationHashCode = strConfigurationHashCode;
		_DeviceName = strDeviceName;
		_VendorName = strVendorName;
		_ValidationStatus = strValidationStatus;
		_LastValidationDate = lastValidationDate;
		_Quantity = Quantity;
	}

}

public partial class ValidateAllHelper
{
	/// <summary>
	/// The upper-case names are aliases for the same values as the lower-case ones, so comparisons
	/// treat each pair as identical.
	/// </summary>
	public enum ValidationResults { validFailed = 0, validSucceded = 1, validSuccededExpand = 2, validCancelled = 3, VALID = validSucceded, VALID_WITH_WARNING = validSuccededExpand, UNABLE_TO_OPEN_PROJECT = validCancelled }
	protected bool m_bUseSMD;
	/// <summary>
	/// A value of -1 means no scope is recorded, and ReCreateValidationItems then refuses to
	/// rebuild the items.
	/// </summary>
	private int m_scope;
	private List<ValidateAllItem> m_validationItems; // Must call for CreateValidationItems() before access it

	public ValidateAllHelper([MarshalAs(UnmanagedType.U1)] bool bUseSMD)
	{
		m_bUseSMD = bUseSMD;
	}
	public ValidateAllHelper()
	{
		m_bUseSMD = false;
		m_validationItems = new List<ValidateAllItem>();
		// Only this constructor creates the list and sets the -1 scope.
		m_scope = -1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool ReCreateValidationItems()
	{
		int value = this.m_scope;
		if (value == -1)
		{
			return false;
		}
		else
		{
			// Passes the stored scope to CreateValidationItems and returns its result unchanged.
			return this.CreateValidationItems(value);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsValidationItemsCreated()
	{
		List<ValidateAllItem> commands = this.m_validationItems;
		if (commands == null)
		{
			return false;
		}
		// Returns false both for a null list and for an empty one.
		return commands.Count > 0;
	}

	public List<ValidateAllItem> GetValidationItems()
	{
		// Returns the live list rather than a copy, so changes made by callers affect this helper.
		return this.m_validationItems;
	}

	public unsafe ValidationResults ValidateDevice(Device pDev, [MarshalAs(UnmanagedType.U1)] bool bSilent)
	{
		if (pDev == null)
		{
			return ValidationResults.validFailed;
		}
		// The device is cast to ElterixObject to reach its native object, and IntPtr.Zero is
		// passed as the last argument; GC.KeepAlive then keeps this helper reachable until the
		// call returns.
		ValidationResults result = Module1.ValidateDeviceInternal((ElterixDevice*)((ElterixObject)pDev).GetActualObject(), bSilent, IntPtr.Zero);
		GC.KeepAlive(this);
		return result;
	}
}
