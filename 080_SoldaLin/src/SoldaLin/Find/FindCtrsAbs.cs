/*
 * Base user control for find panels: subclasses override the empty virtual hooks, while this class
 * supplies shared helpers. These helpers reorder result table columns, save and load up to ten
 * "find what" entries as XML, and turn the special find definitions into checkable options and
 * query tree items. LoadSpecialFindSettings fills DisplayName2AttrsList, and FillCustomOtions
 * later reads it, so it must run first for checked items to resolve. SaveSettingsToXML and
 * LoadSettingsFromXML call GetFindWhatItems, so a subclass using them must override it to return a
 * collection rather than null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JalreTix;
using SoldaLin;
using ZenviNo;
using MitaVel;

namespace SoldaLin.Find
{
	public partial class FindCtrsAbs : UserControl
	{
		/// <summary>
		/// Backing value for ResultTable.
		/// </summary>
		private int _resultTable;

		public FindCtrsAbs()
		{
			this.InitializeComponent();
			this._TAA = false;
			// Created here so the special find loader and FillCustomOtions always have a table to
			// fill and read.
			this.DisplayName2AttrsList = new Hashtable();
		}

		public virtual QueryObject GetFindOptions()
		{
			return null;
		}

		public virtual void RunFind(QueryObject obj)
		{
		}

		public virtual void RunPreveiwFind(QueryObject obj)
		{
		}

		/// <summary>
		/// The Wrapper lookup is outside the try, so if that column is missing the failure reaches
		/// the caller instead of being logged.
		/// </summary>
		protected static void ReordinalDataTableColumns(QueryObject obj, DataTable tblRes)
		{
			//
			//  move the "Wrapper" column at position 0 by default.
			//
			tblRes.Columns["Wrapper"].SetOrdinal(0);

			foreach (KeyValuePair<string, AttributeProperty> kvp in obj.GetAttributes())
			{
				try
				{
					if (kvp.Value.ResultIndex != -1 &&
						tblRes.Columns.Count > kvp.Value.ResultIndex &&
						tblRes.Columns.Contains(kvp.Value.Name))
					{
						// The ordinal is shifted by one because Wrapper holds position 0, so
						// ResultIndex 2 lands at ordinal 3.
						tblRes.Columns[kvp.Value.Name].SetOrdinal(kvp.Value.ResultIndex + 1);
					}
				}
				//
				//	in cases where there are foreign languages, the Attribute Alias will be different than the value in
				//	the datatable, therefore this exception should be ignored.
				//
				catch (Exception ex)
				{
					// A failed move is only logged, and the loop goes on with the next attribute.
					ElterixLogger.Instance.DefaultLogger.WriteError(ex);
				}
			}
		} // end of ReordinalDataTableColumns

		public int ResultTable
		{
			get => this._resultTable;
			// Every assignment, even of the same value, notifies the subclass through
			// UpdateResultTable.
			set
			{
				this._resultTable = value;
				this.UpdateResultTable(this._resultTable);
			}
		}
		public virtual void UpdateResultTable(int resultTable)
		{
		}
		public virtual void SaveSettings(QueryObject obj)
		{
		}
		public virtual void Activate()
		{
		}

		public virtual XElement SaveSettingsToXML(QueryObject obj)
		{
			// Create inner element
			var findWhatElements = new XElement(Resource.IDS_FIND_WHAT_COLLECTION);

			// Create root element
			var rootElem = new XElement(Resource.IDS_FIND_SETTINGS_HEADER, findWhatElements);

			var itemsFindCollection = GetFindWhatItems();

			// Empty entries are skipped, and the first non-empty entry at index 10 or later ends
			// the loop. With twelve non-empty items, indices 0 to 9 are written and index 10
			// breaks.
			for (int i = 0; i < itemsFindCollection.Count; i++)
			{
				string text = itemsFindCollection[i].ToString();
				if (!text.Equals(string.Empty))
				{
					if (i > 9)
					{
						break;
					}
					XElement findWhatElem = new XElement(Resource.IDS_FIND_WHAT_TAG, new XAttribute(Resource.IDS_FIND_ITEM, text));
					findWhatElements.Add(findWhatElem);
				}
			}

			return rootElem;
		} // end of SaveSettingsToXML

		public virtual void LoadSettings()
		{
		}

		public virtual void LoadSettings(XElement rootElem)
		{
		}

		public virtual void LoadPredefinedSettings(QueryObject obj)
		{
		}

		public virtual void AddCheckedListboxItem(string caption, bool bCheck)
		{
		}

		/// <summary>
		/// Entries are appended to the existing items, which are not cleared first, and each one
		/// must carry the item attribute.
		/// </summary>
		public virtual void LoadSettingsFromXML(XElement rootElem)
		{
			var findWhatElem = from el in rootElem.Elements(Resource.IDS_FIND_WHAT_COLLECTION)
							   select el;

			var itemsFindWhatCollection = GetFindWhatItems();

			foreach (XElement element in findWhatElem.Elements(Resource.IDS_FIND_WHAT_TAG))
			{
				var value = element.Attribute(Resource.IDS_FIND_ITEM).Value;

				itemsFindWhatCollection.Add(value);
			}
		}

		public void LoadSpecialFindSettings()
		{
			// When the file is absent the method returns without adding any item.
			var fileName = DxAPI.Application.ActiveApplication.FavoritesFolderPath + "GenericSpecialFind.xml";

			if (!System.IO.File.Exists(fileName))
				return;

			if (MitaVel.XMLParsers.SpecialFindXMLParser.ReadSpecialFindXML(fileName, DisplayName2AttrsList) && DisplayName2AttrsList.Count > 0)
			{
				foreach (DictionaryEntry val in DisplayName2AttrsList)
				{
					var displayName = string.Empty;
					// Entries with a null or empty display name, or with a value that is not a
					// list of special find objects, are skipped.
					if (val.Key != null && !(val.Key.ToString().Equals(string.Empty)))
					{
						displayName = val.Key as string;

						var attrsList = val.Value as List<MitaVel.Find.SpecialFindObject>;
						if (attrsList != null)
						{
							var state = GetCheckState(attrsList);

							this.AddCheckedListboxItem(displayName, state);
						}
					}
				}
			}
		}

		/// <summary>
		/// Any OR entry whose value is "1", "y" or "yes" (case-insensitive) checks the item.
		/// Failing that, any AND entry without such a value unchecks it. Other cases, including an
		/// empty list, are checked. Example: [OR "no", AND "Yes"] gives true, and [AND "0"] gives
		/// false.
		/// </summary>
		private bool GetCheckState(List<MitaVel.Find.SpecialFindObject> objList)
		{
			foreach (var val in objList.Where(obj => obj.LogicOper == "OR").Select(obj => obj))
			{
				if (val.Value == "1" || val.Value.ToLower() == "y" || val.Value.ToLower() == "yes")
					return true;
			}

			foreach (var val in objList.Where(obj => obj.LogicOper == "AND").Select(obj => obj))
			{
				if (val.Value != "1" && val.Value.ToLower() != "y" && val.Value.ToLower() != "yes")
					return false;
			}

			// By Default, Return true
			return true;
		}

		public virtual ComboBox.ObjectCollection GetFindWhatItems()
		{
			return null;
		}

		/// <summary>
		/// Only copies of the first item are removed, and only within the first ten positions. The
		/// bound is recomputed each pass and i-- rechecks the slot that shifted down. Example:
		/// ["a","b","a","a"] becomes ["a","b"].
		/// </summary>
		protected void RemoveDuplicates(ComboBox.ObjectCollection objectCollection)
		{
			if (objectCollection.Count <= 0)
			{
				return;
			}

			var firstItem = objectCollection[0].ToString();
			for (int i = 1; i < Math.Min(objectCollection.Count, 10); i++)
			{
				if (objectCollection[i].ToString().Equals(firstItem))
				{
					objectCollection.RemoveAt(i);
					i--;
				}
			}
		} // end of RemoveDuplicates

		/// <summary>
		/// Does nothing when no find control is returned.
		/// </summary>
		protected virtual void ViewResults(DataTable dt, QueryObject queryObj, int nResTabId)
		{
			var findCtrl = FindCtrl.GetFindCtrl();
			if (findCtrl == null)
				return;
			findCtrl.FireViewResults(dt, queryObj, nResTabId);
		} // end of ViewResults

		public void FillCustomOtions(CheckedListBox listBox, QueryObject obj)
		{
			// The code below assumes that the QueryObject is Fresh, so we can start filling it with Saved Options.
			obj.AdvancedOptions.Clear();

			if (listBox.Items.Count > 0)
			{
				foreach (var item in listBox.CheckedItems)
				{
					// The Hashtable indexer yields null for an unknown caption, so the pattern
					// test skips such items, as well as empty lists.
					if (DisplayName2AttrsList[item.ToString()] is List<MitaVel.Find.SpecialFindObject> lstObj && lstObj.Count > 0)
					{
						// A single definition becomes one top-level AND equality condition,
						// ignoring its own operator and logic operator.
						if (lstObj.Count == 1)
						{
							var val = lstObj[0];

							var qtItem = new MitaVel.QueryTreeItem
							{
								LogicOperator = "AND",
								AttrName = val.DXName,
								AttrGroup = string.Empty, // We dont need this group for SpecialFind on Specific Attribute.
								Operator = MitaVel.Resource.IDS_FIND_OPERATOR_EQUAL,
								AttrVal = val.Value,
								Unit = val.Unit
							};

							obj.AdvancedOptions.Add(qtItem);
						}
						else
						{
							// Several definitions are grouped under one custom parent item
							// labelled with the caption, and each child keeps its own logic
							// operator and operator.
							var qtItem = new MitaVel.QueryTreeItem
							{
								CustomAttr = true,
								DisplayVal = item.ToString()
							};

							foreach (var val in lstObj)
							{

								var att = new MitaVel.QueryTreeItem
								{
									LogicOperator = val.LogicOper,
									AttrName = val.DXName,
									AttrGroup = string.Empty, // We dont need this group for SpecialFind on Specific Attribute.
									Operator = val.Operator,
									AttrVal = val.Value,
									Unit = val.Unit
								};

								qtItem.Items.Add(att);
							}

							obj.AdvancedOptions.Add(qtItem);
						}
					}
				}
			}
		}

		public Hashtable DisplayName2AttrsList
		{
			get;
			protected set;
		}

		public bool _TAA { get; set; }

		/// <summary>
		/// No wrapping plus scrolling keeps the children in a single flow line with scrollbars,
		/// while the horizontal variant wraps them instead.
		/// </summary>
		protected void SetVerticalCtrl(FlowLayoutPanel flowLayoutPanel)
		{
			flowLayoutPanel.AutoScroll = true;
			flowLayoutPanel.WrapContents = false;
		}
		protected void SetHorizontalCtrl(FlowLayoutPanel flowLayoutPanel)
		{
			flowLayoutPanel.AutoScroll = false;
			flowLayoutPanel.WrapContents = true;
		}
	}
}
