/*
 * Models one spreadsheet row as a node in a device tree, holding the product, quantity, group
 * flag, instance name and child rows keyed by their Excel row. Attach walks the tree depth-first
 * and creates each device under its parent Device, reporting failures through Invoker and a shared
 * Result flag. FindCycles follows parent indexes through Invoker.Items to flag rows whose parent
 * chain loops back on itself. MarkIfNeeded spreads an Invalid state to related rows as Marked.
 * Finalize records each row that is not Invalid with Invoker.Add, or writes a configuration error
 * when the attach failed and partial configurations are not allowed.
 */
using NreAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObteTor
{
	[DebuggerDisplay("{ExcelRow}: {Item} * {Amount}")]
	public class DeviceInstance
	{
		private string Item;
		private string m_InstanceName;
		private int Amount = 1;
		/// <summary>
		/// Keyed by each child's ExcelRow, so Add throws if the same row is added twice; iteration
		/// follows hashtable order, not row order.
		/// </summary>
		private Hashtable Children = new Hashtable();
		/// <summary>
		/// Valid by default; WriteError sets Invalid, and Propagate turns Valid rows into Marked.
		/// </summary>
		private ValidityState Status = ValidityState.Valid;
		public readonly string Parent;
		private bool Group;
		private readonly int ExcelRow;
		private CyclicState CycleState = CyclicState.New;
		/// <summary>
		/// A done row is skipped by ShouldImport unless some descendant is not done.
		/// </summary>
		private readonly bool IsDone;
		public string DrawingPath;

		private enum CyclicState { New, Processing, Cyclic, Acyclic }

		public DeviceInstance(string ParentIndex, int Row, bool Done)
		{
			Parent = ParentIndex;
			ExcelRow = Row;
			IsDone = Done;
		}
		public ValidityState GetState { get { return Status; } }
		public void Add(DeviceInstance ChildDevice)
		{
			Children.Add(ChildDevice.ExcelRow, ChildDevice);
		}
		/// <summary>
		/// In group mode a single device normally carries the whole amount. With Amount 3 and
		/// InSlot 2, AttachInternal runs three times; with InSlot 1 it runs once and the device
		/// gets Quantity 3. Otherwise Amount separate devices are attached, each with its own copy
		/// of the child subtree.
		/// </summary>
		public void Attach(Device Parent, ref bool Result, bool Root)
		{
			Device Device = null;

			if (Group)
			{
				AttachInternal(Parent, ref Device, ref Result, Root);

				if (Device != null)
				{
					// Only poke with quantities, if the quantity is greater than one. If it is one, this line is useless and wasteful.
					if (Amount > 1 && Device.InSlot > 1)
					{
						for (int i = 0; i < Amount - 1; i++)
						{
							AttachInternal(Parent, ref Device, ref Result, Root);
						}
					}
					else
					{
						Device.Quantity = Amount;
					}
				}
			}
			else
			{
				for (int i = 0; i < Amount; i++)
				{
					AttachInternal(Parent, ref Device, ref Result, Root);
					// Result is only ever set to false in this class, so once any attach in the
					// tree fails, each later pass here removes its device and ends the loop when
					// partial configurations are not allowed.
					if ((Result == false) && !Invoker.AllowPartialConfigurations && (Device != null))
					{
						Device.Remove(true);
						// Setting i to the last index makes the loop's increment end it after this
						// pass.
						i = Amount - 1;
					}
				}
			}
		}
		/// <summary>
		/// Tries a normal attach first. It falls back to ForcedAttach only for a non-root row with
		/// a non-empty item, and only when configuration rules are ignored.
		/// </summary>
		private void AttachInternal(Device Parent, ref Device device, ref bool Result, bool Root)
		{
			if (Parent == null)
			{
				Invoker.WriteError(string.Format(Resource.PARENT_NOT_IN_LIBRARY_ERROR), this);
				Result = false;
				return;
			}

			if (string.IsNullOrEmpty(Item) == false)
			{
				device = Parent.Attach(Item);
			}

			if (device == null)
			{
				if (Root || (Item == null) || (Item == ""))
				{
					Invoker.WriteError(string.Format(Resource.ITEM_NOT_IN_LIBRARY_ERROR), this);
					Result = false;
					return;
				}
				else
				{
					if (Invoker.IgnoreConfigurationRules == false)
					{
						Invoker.WriteError(string.Format(Resource.INVALID_ATTACHMENT_ERROR), this);
						Result = false;
						return;
					}
					device = Parent.ForcedAttach(Item, 0);
				}
			}
			else
			{
				// The transient attributes are set only when the normal attach succeeded and the
				// parent's upload name is "scope", in any case; a forced attach never gets them.
				if (Parent.NameForUpload != null && Parent.NameForUpload.Equals("scope", StringComparison.CurrentCultureIgnoreCase))
				{
					device.SetTransientAttrValue("DrawingPath", DrawingPath);
					device.SetTransientAttrValue("ImportingDevice", "1");
				}
			}
			if (device != null && string.IsNullOrEmpty(m_InstanceName) == false)
			{
				device.DeviceName = m_InstanceName;
			}

			// Children are attached to the device just made. If it is null, each child stops at
			// the null-parent check and writes its own error.
			if (this.Children != null)
			{
				foreach (DictionaryEntry Entry in this.Children)
				{
					DeviceInstance child = (DeviceInstance)(Entry.Value);
					if (child != null)
					{
						child.Attach(device, ref Result, false);
					}
				}
			}
		}
		/// <summary>
		/// Recurses through every child whatever this row's state. Rows in the Marked state are not
		/// Invalid, so they are still added.
		/// </summary>
		public void Finalize(bool Success)
		{
			if (Status != ValidityState.Invalid)
			{
				if (Success || Invoker.AllowPartialConfigurations)
				{
					Invoker.Add(ExcelRow);
				}
				else
				{
					// WriteError also sets this row to Invalid.
					WriteError(string.Format(Resource.IDS_INVALID_CONFIGURATION_ERROR), "Invalid Configuration");
				}
			}
			if (this.Children != null)
			{
				foreach (DictionaryEntry Entry in this.Children)
				{
					DeviceInstance child = (DeviceInstance)(Entry.Value);
					if (child != null)
					{
						child.Finalize(Success);
					}
				}
			}
		}
		//
		// Performs a depth-first search to find cycles in the device tree and flags
		// those same devices with an error.
		//
		public bool FindCycles()
		{
			// Worked case: A's parent is B and B's parent is A. A is set to Processing and visits
			// B. B visits A, finds it Processing, marks A cyclic and returns false. B is then
			// marked cyclic and returns false. A sees that it is already Cyclic and returns true,
			// so both rows carry the loop error.
			if (this.CycleState == CyclicState.New)
			{
				this.CycleState = CyclicState.Processing;

				bool bAcyclic = true;
				if (Parent != "")
				{
					List<DeviceInstance> parents = this.ParentItems();
					if (parents != null)
					{
						foreach (DeviceInstance parent in parents)
						{
							// A null entry in the parent list fails the check the same way a
							// cyclic parent does.
							if (parent == null || parent.FindCycles() == false)
							{
								bAcyclic = false;
								break;
							}
						}
					}
				}
				if (bAcyclic)
				{
					CycleState = CyclicState.Acyclic;
					return true;
				}
				//
				// Check to see if a descendant already marked as cyclic
				//
				if (CycleState == CyclicState.Cyclic)
				{
					return true;
				}
				else
				{
					MarkCycle();
					return false;
				}
			}
			else if (CycleState == CyclicState.Processing)
			{
				MarkCycle();
				return false;
			}
			else
				return true;
		}
		/// <summary>
		/// Recursion ends because Propagate acts only on Valid rows, which it turns to Marked
		/// first. Each row is therefore visited at most once, even across cycles.
		/// </summary>
		private void Mark()
		{
			// bubble up
			if (Parent != "")
			{
				List<DeviceInstance> parents = this.ParentItems();
				if (parents != null)
				{
					foreach (DeviceInstance parent in parents)
					{
						if (parent != null)
						{
							parent.Propagate();
						}
					}
				}
			}
			// cascade down
			if (this.Children != null)
			{
				foreach (DictionaryEntry Entry in this.Children)
				{
					DeviceInstance instance = (DeviceInstance)(Entry.Value);
					if (instance != null)
					{
						instance.Propagate();
					}
				}
			}
		}
		private void MarkCycle()
		{
			this.CycleState = CyclicState.Cyclic;
			Invoker.WriteError(string.Format(Resource.LOOP_ATTCHMENT_ERROR), this);
		}
		public void MarkIfNeeded()
		{
			if (GetState == ValidityState.Invalid)
			{
				Mark();
			}
		}
		/// <summary>
		/// Looks up the instances stored under this row's parent index in Invoker.Items; callers
		/// skip a null result.
		/// </summary>
		private List<DeviceInstance> ParentItems()
		{
			return (List<DeviceInstance>)(Invoker.Items[this.Parent]);
		}
		private void Propagate()
		{
			if (Status == ValidityState.Valid)
			{
				Status = ValidityState.Marked;
				this.Mark();
			}
		}
		/// <summary>
		/// Unlike InitDeviceData, leaves the instance name and drawing path as they were.
		/// </summary>
		public void Set(string ProductName, int Quantity, bool bGroup)
		{
			Item = ProductName;
			Amount = Quantity;
			Group = bGroup;
		}
		public void InitDeviceData(string ProductName, int Quantity, bool bGroup, string InstanceName, string drawingPath)
        {
			Item = ProductName;
			Amount = Quantity;
			Group = bGroup;
			m_InstanceName = InstanceName;
			this.DrawingPath = drawingPath;
		}
		public bool ShouldImport()
		{
			if (IsDone == false)
			{
				return true;
			}
			if (this.Children != null)
			{
				foreach (DictionaryEntry Entry in this.Children)
				{
					DeviceInstance device = (DeviceInstance)(Entry.Value);
					if (device != null && device.ShouldImport())
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Besides writing the status, makes the row Invalid, so Finalize no longer adds it and
		/// MarkIfNeeded will start propagation from it.
		/// </summary>
		public void WriteError(string Error, string status = ImportStatus.ERROR)
		{
			Invoker.Write(ExcelRow, status, Error);
			Status = ValidityState.Invalid;
		}
	}
}
