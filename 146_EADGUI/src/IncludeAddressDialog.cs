/*
 * Shows an editable grid of address entries, loads it from node attributes in an XML document and
 * writes it back into a fresh XML document that uses the same attribute names. Key handlers on the
 * grid add clipboard paste, cut and delete over the selected cells, and click handlers open combo
 * cells with a single click. Pressing OK runs the nested IPRowsValidator. It reads each row's
 * edited text and checks the address and host-name rules row by row, then sorts the accepted rows
 * to find overlapping ranges or repeated host names. Errors keep the dialog open, warnings ask for
 * confirmation, and only an accepted result closes the form with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace EADGUI
{
	public partial class IncludeAddressDialog : Form
	{
		/// <summary>
		/// Template for GetXmlData: a single empty nodeList of type "edit" that receives one node
		/// element per non-blank grid row.
		/// </summary>
		private const string INCLUDE_ADDRESS_XML = "<ElterixML version=\"1.0\"><header><schemaType>EADIncludeDevices</schemaType></header><body><nodeList type=\"edit\"></nodeList></body></ElterixML>";

		public IncludeAddressDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Appends one grid row for every node element found under any nodeList, leaving rows
		/// already in the grid in place.
		/// </summary>
		public void LoadFromXML(XmlDocument xmlDocument)
		{
			this.dgView.SuspendLayout();

			XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//nodeList/node");

			foreach (XmlNode xmlNode in xmlNodeList)
			{
				int rowIndex = this.dgView.Rows.Add();
				DataGridViewRow dgRow = this.dgView.Rows[rowIndex];

				// A missing attribute leaves its cell empty, and a value the cell rejects is
				// swallowed by the helper, so one bad attribute never stops the load.
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmFrom.Index], xmlNode.Attributes["IPAddress"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmTo.Index], xmlNode.Attributes["ToIPAddress"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmHostName.Index], xmlNode.Attributes["hostName"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmTelnetSSHDeviceType.Index], xmlNode.Attributes["TelnetDeviceType"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmProtocolOrder.Index], xmlNode.Attributes["ProtocolOrder"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmTelnetSSHUsername.Index], xmlNode.Attributes["TelnetUsername"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmTelnetSSHPassword.Index], xmlNode.Attributes["TelnetPassword"]);
				this.SetDataGridViewCellValueFromXmlAttribute(dgRow.Cells[this.clmTelnetSSHEnablePassword.Index], xmlNode.Attributes["TelnetEnabledPassword"]);
			}

			this.dgView.ResumeLayout();
		}

		/// <summary>
		/// Builds a new document from the template on each call and reads committed cell values, so
		/// an edit still open in a cell is not included.
		/// </summary>
		public XmlDocument GetXmlData()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(INCLUDE_ADDRESS_XML);

			XmlNode xmlNodeList = xmlDoc.SelectSingleNode("//nodeList");
			if (xmlNodeList != null)
			{
				foreach (DataGridViewRow dr in this.dgView.Rows)
				{
					// The placeholder row for adding new entries is skipped; rows whose cells are
					// all blank come back as null from CreateXmlNodeFromRow and are skipped as
					// well.
					if (!dr.IsNewRow)
					{
						XmlNode xn = CreateXmlNodeFromRow(xmlDoc, dr);
						if (xn != null)
						{
							xmlNodeList.AppendChild(xn);
						}
					}
				}
			}

			return xmlDoc;
		}

		private XmlNode CreateXmlNodeFromRow(XmlDocument xDoc, DataGridViewRow dr)
		{
			// Counts the cells whose text is non-blank after trimming; a row with none of them
			// produces no node.
			if (dr.Cells.Cast<DataGridViewCell>().Where(cell => cell.Value != null && cell.Value.ToString().Trim() != "").Count() <= 0)
				return null;

			XmlNode xNode = xDoc.CreateNode(XmlNodeType.Element, "node", "");
			// The extension method writes an attribute only when the trimmed value is non-blank,
			// so empty columns are left out of the node instead of being written as empty
			// attributes.
			xNode.CreateAttribute("IPAddress", dr.Cells[this.clmFrom.Index].Value);
			xNode.CreateAttribute("ToIPAddress", dr.Cells[this.clmTo.Index].Value);
			xNode.CreateAttribute("hostName", dr.Cells[this.clmHostName.Index].Value);
			xNode.CreateAttribute("TelnetDeviceType", dr.Cells[this.clmTelnetSSHDeviceType.Index].Value);
			xNode.CreateAttribute("ProtocolOrder", dr.Cells[this.clmProtocolOrder.Index].Value);
			xNode.CreateAttribute("TelnetUsername", dr.Cells[this.clmTelnetSSHUsername.Index].Value);
			xNode.CreateAttribute("TelnetPassword", dr.Cells[this.clmTelnetSSHPassword.Index].Value);
			xNode.CreateAttribute("TelnetEnabledPassword", dr.Cells[this.clmTelnetSSHEnablePassword.Index].Value);

			return xNode;
		}

		/// <summary>
		/// Returns true only when the attribute exists and the cell accepted its string value; any
		/// exception from the assignment is caught and reported as false.
		/// </summary>
		private bool SetDataGridViewCellValueFromXmlAttribute(DataGridViewCell cell, XmlAttribute att)
		{
			if (att != null)
			{
				try
				{
					cell.Value = att.Value;
					return true;
				}
				catch
				{
				}
			}

			return false;
		}

		/// <summary>
		/// Makes the clicked cell current and opens its editor without selecting its text; clicks
		/// on headers (index -1) are ignored.
		/// </summary>
		private void dgView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
			{
				dgView.CurrentCell = dgView[e.ColumnIndex, e.RowIndex];
				dgView.BeginEdit(false);
			}
		}

		private void dgView_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete sets every selected cell to null and marks the key as handled.
			if (e.KeyCode == Keys.Delete)
			{
				if (dgView.SelectedCells != null)
				{
					foreach (DataGridViewCell cell in dgView.SelectedCells)
						cell.Value = null;

					e.Handled = true;
					return;
				}
			}
			else if (e.Control)
			{
				var saveCursor = Cursor;
				Cursor = Cursors.WaitCursor;

				// The clipboard text is split into lines on '\n' and, after a trailing '\r' is
				// removed, into cells on '\t'. For example "a\tb\r\nc\td" fills two cells in each
				// of two rows, starting at the first selected cell, or at the current cell when
				// nothing is selected.
				if (e.KeyCode == Keys.V)
				{
					string[] rowsFromClipboard = System.Windows.Forms.Clipboard.GetText().Split('\n');
					int startRow = dgView.CurrentCell.RowIndex;
					int firstColumn = dgView.CurrentCell.ColumnIndex;

					if (dgView.SelectedCells != null && dgView.SelectedCells.Count > 0)
					{
						startRow = dgView.SelectedCells[0].RowIndex;
						firstColumn = dgView.SelectedCells[0].ColumnIndex;
					}

					foreach (string rowFromClipboard in rowsFromClipboard)
					{
						if (rowFromClipboard.Length == 0)
							continue;

						// When the target row is the grid's last row, a blank row is inserted at
						// that index first, so the pasted values never land in the last row.
						if ((startRow + 1) >= dgView.Rows.Count)
							dgView.Rows.Insert(startRow, 1);

						string[] columnsFromClipboard = rowFromClipboard.TrimEnd('\r').Split('\t');

						for (int col = 0; col < columnsFromClipboard.GetLength(0); col++)
						{
							// Columns beyond the right edge of the grid are dropped.
							if ((firstColumn + col) >= dgView.Columns.Count)
								break;

							try
							{
								// Text that cannot be converted to the cell's value type is
								// skipped and that cell keeps its old value.
								object value = System.Convert.ChangeType(columnsFromClipboard[col], dgView[firstColumn + col, startRow].ValueType);
								dgView[firstColumn + col, startRow].Value = value;
							}
							catch
							{
							}
						}

						++startRow;
					}

					e.Handled = true;
				}
				else if (e.KeyCode == Keys.X && dgView.SelectedCells != null)
				{
					// Cut is done by queuing Ctrl+C for the grid's own copy and then Delete, which
					// reaches the Delete branch above and clears the selection.
					SendKeys.Send("^c");
					SendKeys.Send("{DEL}");
					e.Handled = true;
				}

				Cursor = saveCursor;
			}
			else if (e.KeyCode == Keys.F1)
			{
				this.SendToBack();
			}
		}

		private void dgView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Only clicks with a row index and column index above 0 select the cell and open an
			// active combo editor; any other click returns here.
			if (e.RowIndex > 0 && e.ColumnIndex > 0 && dgView[e.ColumnIndex, e.RowIndex] != null)
			{
				(dgView[e.ColumnIndex, e.RowIndex]).Selected = true;
			}
			else
			{
				return;
			}

			ComboBox combo = dgView.EditingControl as ComboBox;
			if(combo != null)
			{
				combo.DroppedDown = true;
			}
		}

		/// <summary>
		/// Handling this event stops the grid from showing its default error dialog, for example
		/// when a loaded value is not in a combo column's items.
		/// </summary>
		private void dgView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.Cancel = true;
		}

		private void OKButtonPressed(object sender, EventArgs e)
		{
			Cursor saveCursor = Cursor;
			Cursor = Cursors.WaitCursor;

			// True makes validation stop at the first failing row and shows only the first
			// message; false collects and lists all of them.
			bool printSingleError = true;		//show error by error or all error together
			IPRowsValidator rowsValidator = new IPRowsValidator(this);
			bool validated = rowsValidator.ValidateGrid(printSingleError);

			Cursor = saveCursor;

			if (validated)
			{
				// When there are no warnings this returns true at once; otherwise the dialog
				// closes only if the user confirms the warning box with OK.
				if(rowsValidator.ShowWarnings(printSingleError))
				{
					DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			else
			{
				rowsValidator.ShowErrors(printSingleError);
			}
		}

		private void dgView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Combo cells enter edit mode and open their list in the same click, without needing a
			// second click.
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && dgView[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
			{
				dgView.BeginEdit(true);
				((ComboBox)dgView.EditingControl).DroppedDown = true;
			}
		}

		private class IPRowsValidator
		{
			/// <summary>
			/// Holds the numeric range of an accepted row; a value of EMPTY_IP (0) means that end
			/// of the range is absent.
			/// </summary>
			private class RowItem
			{
				public uint _toIP;
				public uint _fromIP;
				public string _hostName;

				public RowItem(uint from, uint to, string host)
				{
					_toIP = to;
					_fromIP = from;
					_hostName = host;
				}
			}

			private class ExtendedRowItem
			{
				public string _fromIP;
				public string _toIP;
				public string _hostName;
				public string _telnetSSHDeviceType;
				public string _protocolOrder;
				public string _telnetSSHUsername;
				public string _telnetSSHPassword;
				public string _telnetSSHEnablePassword;
			}

			private class ListRowsComparer : IComparer<RowItem>
			{
				/// <summary>
				/// Two rows that both have a From address are ordered by that address; any pair in
				/// which either row lacks one is ordered by host name instead.
				/// </summary>
				public int Compare(RowItem x, RowItem y)
				{
					if (x._fromIP != 0 && y._fromIP != 0)
						return x._fromIP.CompareTo(y._fromIP);
					else
						return x._hostName.CompareTo(y._hostName);
				}
			}

			private const int MAX_DEVICE_RANGE = 65536;
			private const uint EMPTY_IP = 0;

			private IncludeAddressDialog _dlg;
			private List<string> _errorsList;
			private List<RowItem> _rowsList;
			private List<string> _warningsList;

			public IPRowsValidator(IncludeAddressDialog dlg)
			{
				_dlg = dlg;
				_errorsList = new List<string>();
				_rowsList = new List<RowItem>();
				_warningsList = new List<string>();
			}

			/// <summary>
			/// When breakOnError is set, the first row that fails returns false at once and the
			/// range check does not run. Otherwise the result depends only on whether any error was
			/// collected, including errors added by CheckRangesDoNotOverlap, whose return value is
			/// not used here.
			/// </summary>
			public bool ValidateGrid(bool breakOnError)
			{
				bool validated = true;
				bool neverStoppedWhenWrong = true;

				foreach (DataGridViewRow row in _dlg.dgView.Rows)
				{
					ExtendedRowItem rowData = CreateExtendedRowItem(row);
					neverStoppedWhenWrong = ValidateRowAndAddToList(rowData, breakOnError);
					if(breakOnError && !neverStoppedWhenWrong)
						return neverStoppedWhenWrong;
				}

				CheckRangesDoNotOverlap(breakOnError);

				if (_errorsList.Count > 0)
					validated = false;

				return validated;
			}

			/// <summary>
			/// EditedFormattedValue includes text still being typed in an open editor, so a pending
			/// edit is validated as well.
			/// </summary>
			private ExtendedRowItem CreateExtendedRowItem(DataGridViewRow row)
			{
				return new ExtendedRowItem()
				{
					_fromIP = row.Cells[_dlg.clmFrom.Index].EditedFormattedValue.ToString().Trim(),
					_toIP = row.Cells[_dlg.clmTo.Index].EditedFormattedValue.ToString().Trim(),
					_hostName = row.Cells[_dlg.clmHostName.Index].EditedFormattedValue.ToString().Trim(),
					_telnetSSHDeviceType = row.Cells[_dlg.clmTelnetSSHDeviceType.Index].EditedFormattedValue.ToString().Trim(),
					_protocolOrder = row.Cells[_dlg.clmProtocolOrder.Index].EditedFormattedValue.ToString().Trim(),
					_telnetSSHUsername = row.Cells[_dlg.clmTelnetSSHUsername.Index].EditedFormattedValue.ToString().Trim(),
					_telnetSSHPassword = row.Cells[_dlg.clmTelnetSSHPassword.Index].EditedFormattedValue.ToString().Trim(),
					_telnetSSHEnablePassword = row.Cells[_dlg.clmTelnetSSHEnablePassword.Index].EditedFormattedValue.ToString().Trim()
				};
			}

			/// <summary>
			/// A row must have exactly one of From Address or Host Name, and a To Address needs a
			/// From Address and excludes a Host Name. The row is stored for the overlap check only
			/// when none of these checks adds an error.
			/// </summary>
			private bool ValidateRowAndAddToList(ExtendedRowItem row, bool breakOnError)
            {
				string message;
				int errorsCountBefore = _errorsList.Count;
				bool success = true;

				// A row with every field blank is accepted without being checked or stored.
				if (string.IsNullOrEmpty(row._fromIP) && string.IsNullOrEmpty(row._toIP) && string.IsNullOrEmpty(row._hostName) && 
					string.IsNullOrEmpty(row._telnetSSHDeviceType) && string.IsNullOrEmpty(row._protocolOrder) && string.IsNullOrEmpty(row._telnetSSHUsername) &&
					string.IsNullOrEmpty(row._telnetSSHPassword) && string.IsNullOrEmpty(row._telnetSSHEnablePassword))
					return success;

				uint fromIP = EMPTY_IP;
				if (!IPUtilsServices.StrToIP(ref fromIP, row._fromIP))		//validate IP
				{
					_errorsList.Add("Invalid IP address: " + row._fromIP);
				}

				uint toIP = EMPTY_IP;
				if (!IPUtilsServices.StrToIP(ref toIP, row._toIP))		//validate IP
				{
					_errorsList.Add("Invalid IP address: " + row._toIP);
				}

				if (string.IsNullOrEmpty(row._fromIP) && string.IsNullOrEmpty(row._hostName))
				{
					message = string.Format("Please enter either a 'Host Name' or 'From Address'.");
					_errorsList.Add(message);
				}

				if (!string.IsNullOrEmpty(row._fromIP) && !string.IsNullOrEmpty(row._hostName))
				{
					message = string.Format("Please enter either the 'From Address' {0} or the 'Host Name' {1}, but not both.", row._fromIP, row._hostName);
					_errorsList.Add(message);
				}

				if (!string.IsNullOrEmpty(row._toIP))
				{
					if (!string.IsNullOrEmpty(row._hostName))
					{
						message = string.Format("You entered 'To Address' {0} and 'Host Name' {1}, but only one of them should be entered.", row._toIP, row._hostName);
						_errorsList.Add(message);
					}

					if (string.IsNullOrEmpty(row._fromIP))
					{
						message = string.Format("If you enter 'To Address' {0} you must enter 'From Address'.", row._toIP);
						_errorsList.Add(message);
					}
				}

				// Success means that this row added no errors.
				success = (_errorsList.Count == errorsCountBefore);
				if (success)
				{
					if (toIP != EMPTY_IP && fromIP != EMPTY_IP)
					{
						if(toIP < fromIP)
						{
							message = string.Format("Change the 'To Address' {0} , it should be larger then 'From Address' {1}.", row._toIP, row._fromIP);
							_errorsList.Add(message);
							success = false;
						}
						else if ((toIP - fromIP) > MAX_DEVICE_RANGE)
						{
							message = string.Format("The device range, {0} - {1}, is very large and, therefore, may result in a longer discovery session."
												+"\nYou can shorten the session time by pressing Cancel and changing the range values.", row._fromIP, row._toIP);
							_warningsList.Add(message);
						}
					}

					if(success)
                    {
						RowItem newRow = new RowItem(fromIP, toIP, row._hostName);
						_rowsList.Add(newRow);
					}
				}

				return success;
            }

			private bool CheckRangesDoNotOverlap(bool breakOnError)
            {
				int errorCountBefore = _errorsList.Count;
				if (_rowsList.Count <= 1)
					return true;

				_rowsList.Sort(new ListRowsComparer());

				for (int i = 0; i < _rowsList.Count - 1; i++)
				{
					bool success = true;
					RowItem frstRow = _rowsList[i];
					RowItem secRow = _rowsList[i + 1];
					if (frstRow._fromIP != EMPTY_IP && secRow._fromIP != EMPTY_IP)
					{
						if ((frstRow._toIP != EMPTY_IP && frstRow._toIP >= secRow._fromIP) || 
							(frstRow._toIP == EMPTY_IP && frstRow._fromIP == secRow._fromIP))
						{
							string message = string.Format("IP {0} already exists.", IPUtilsServices.IPToStr(secRow._fromIP));
							_errorsList.Add(message);
							success = false;
						}
					}
					else if (!string.IsNullOrEmpty(frstRow._hostName) && !string.IsNullOrEmpty(secRow._hostName) && frstRow._hostName == secRow._hostName)
					{
						string message = string.Format("The Host Name {0} already exists.", secRow._hostName);
						_errorsList.Add(message);
						success = false;
					}

					if(!success && breakOnError)
						return success;
				}

				if (_errorsList.Count != errorCountBefore)
					return false;
				return true;
			}

			/// <summary>
			/// This is called only after a failed validation, and each failure adds at least one
			/// message, so index 0 exists.
			/// </summary>
			public void ShowErrors(bool printSingleError)
			{
				string errorStr;
				if (printSingleError)
				{
					errorStr = _errorsList[0];
				}
				else
				{
					errorStr = "The following errors occurred: <" + _errorsList.Count.ToString() + "> \n\n";
					errorStr += string.Join(Environment.NewLine, _errorsList);
				}

				MessageBox.Show(errorStr, "Solbetia discovery");
			}

			public bool ShowWarnings(bool printSingleWarning)
			{
				bool userAccept = true;
				if (_warningsList.Count > 0)
				{
					string warningStr;
					if (printSingleWarning)
					{
						warningStr = _warningsList[0];
					}
					else
					{
						warningStr = "The following warnings occurred: <" + _warningsList.Count.ToString() + "> \n\n";
						warningStr += string.Join(Environment.NewLine, _warningsList);
					}
					userAccept = (MessageBox.Show(warningStr, "Solbetia discovery", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK);
				}
				return userAccept;
			}
		}
	}
}
