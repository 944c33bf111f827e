/*
 * Moves the CLI command setup between an OLE DB database and in-memory forms. LoadConfiguration
 * reads the four tables into a DataSet, and GetCommandsFromDataSet joins the link table with the
 * command, feature and criteria tables into a list of CliCommand. SaveCommandsIntoDataSet turns
 * such a list back into tables, and SaveConfiguration writes them to the database. Write SQL is
 * built from lists of column names, with parameter types taken from the shared _columnCfg map that
 * the static constructor fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using EADAPI;
using NDDB;

namespace EADGUI
{
	public static class CliDB
	{
		/// <summary>
		/// Immutable pair of an OLE DB parameter type and size; size 0 is used for the fixed-width
		/// Boolean and Integer columns.
		/// </summary>
		public class TypeAndSize
		{
			public OleDbType Type { get { return _type; } }
			public int Size { get { return _size; } }

			public TypeAndSize( OleDbType type, int size )
			{
				_type = type;
				_size = size;
			}

			private readonly OleDbType _type;
			private readonly int _size;
		}

		/// <summary>
		/// Exposes the same dictionary instance that the static constructor fills, keyed by column
		/// name.
		/// </summary>
		public static Dictionary<string, TypeAndSize> ColumnCfg
		{
			get { return _columnCfg; }
		}

		/// <summary>
		/// Empties the link, feature and criteria tables through DBAccess; the command table is not
		/// among them.
		/// </summary>
		public static void ClearCliConfigTables()
		{
			DBAccess.Instance.ClearTable( CONFIG_COMMAND_TABLE_NAME );
			DBAccess.Instance.ClearTable( FEATURE_TABLE_NAME );
			DBAccess.Instance.ClearTable( CRITERIA_TABLE_NAME );
		}

		/// <summary>
		/// Serializes both sets to XML text and compares the two strings, so 0 means the XML text
		/// is identical, including the order of rows.
		/// </summary>
		public static int CompareSets( DataSet data1, DataSet data2 )
		{
			using ( var writer1 = new StringWriter() )
			{
				using ( var writer2 = new StringWriter() )
				{
					data1.WriteXml( writer1 );
					data2.WriteXml( writer2 );

					return writer1.ToString().CompareTo( writer2.ToString() );
				}
			}
		}

		/// <summary>
		/// Fills a new DataSet with the four tables, each named after its database table. If any
		/// step throws, the exception is dropped and the set is returned with whatever tables were
		/// filled so far, or null if the set was never created.
		/// </summary>
		public static DataSet LoadConfiguration()
		{
			DataSet data = null;

			OleDbConnection connection = null;
			OleDbDataAdapter dbAdapter = null;

			try
			{
				connection = new OleDbConnection( DBAccess.BuildConnectorString( EADEngine.CurrentEngine.GetNDRPath() ) );
				// LoadTable replaces the null select text before each Fill.
				dbAdapter = new OleDbDataAdapter( null, connection );
				data = new DataSet();

				LoadTable( dbAdapter, data, COMMAND_TABLE_NAME );
				LoadTable( dbAdapter, data, FEATURE_TABLE_NAME );
				LoadTable( dbAdapter, data, CRITERIA_TABLE_NAME );
				LoadTable( dbAdapter, data, CONFIG_COMMAND_TABLE_NAME );
			}
			catch ( Exception )
			{
			}
			finally
			{
				if ( dbAdapter != null )
				{
					dbAdapter.Dispose();
				}
				if ( connection != null )
				{
					connection.Dispose();
				}
			}

			return data;
		}

		/// <summary>
		/// Builds one CliCommand per link-table row by looking up the command text, feature and
		/// criteria whose ids match the row's ids, compared as strings. A link row whose id has no
		/// match makes First throw. The set must hold all four tables, as LoadConfiguration and
		/// SaveCommandsIntoDataSet produce them.
		/// </summary>
		public static BindingList<CliCommand> GetCommandsFromDataSet( DataSet data )
		{
			var commandTable = data.Tables[COMMAND_TABLE_NAME];

			var featureTable = data.Tables[FEATURE_TABLE_NAME];
			var criteriaTable = data.Tables[CRITERIA_TABLE_NAME];
			var confCommandTable = data.Tables[CONFIG_COMMAND_TABLE_NAME];

			// One CliFeature is made per feature row up front, so commands of the same feature
			// share one object. ReadOnly must hold text that bool.Parse accepts, such as True or
			// False.
			var features = featureTable.AsEnumerable().Select( row => new CliFeature(
				row[FEATURENAME_COLUMN_NAME].ToString(),
				row[VERSION_COLUMN_NAME].ToString(),
				bool.Parse( row[READONLY_COLUMN_NAME].ToString() ),
				row[DXATTRIBUTEPREFIX_COLUMN_NAME].ToString() ) ).ToList();

			var commandList = new List<CliCommand>();

			foreach ( DataRow row in confCommandTable.Rows )
			{
				// The feature row is found by id and its object by name; if two feature rows share
				// a name, the first object with that name is used.
				string featureName = featureTable.AsEnumerable().Where( rowFeature => rowFeature[FEATUREID_COLUMN_NAME].ToString() == row[FEATUREID_COLUMN_NAME].ToString() )
																.Select( rowFeature => rowFeature[FEATURENAME_COLUMN_NAME] ).First().ToString();

				CliFeature feature = features.Where( f => f.Name == featureName ).First();

				// The three criteria lookups scan the criteria table separately for the same id
				// and give SysObjIds, OsType and Vendor, in that order.
				commandList.Add( new CliCommand(
					bool.Parse( row[ACTIVE_COLUMN_NAME].ToString() ),
					commandTable.AsEnumerable().Where( rowCommand => rowCommand[COMMANDID_COLUMN_NAME].ToString() == row[COMMANDID_COLUMN_NAME].ToString() )
											.Select( rowCommand => rowCommand[COMMAND_COLUMN_NAME] ).First().ToString(),
					feature,
					criteriaTable.AsEnumerable().Where( rowCriteria => rowCriteria[CRITERIAID_COLUMN_NAME].ToString() == row[CRITERIAID_COLUMN_NAME].ToString() )
											.Select( rowCriteria => rowCriteria[SYSOBJIDS_COLUMN_NAME] ).First().ToString(),
					criteriaTable.AsEnumerable().Where( rowCriteria => rowCriteria[CRITERIAID_COLUMN_NAME].ToString() == row[CRITERIAID_COLUMN_NAME].ToString() )
											.Select( rowCriteria => rowCriteria[OSTYPE_COLUMN_NAME] ).First().ToString(),
					criteriaTable.AsEnumerable().Where( rowCriteria => rowCriteria[CRITERIAID_COLUMN_NAME].ToString() == row[CRITERIAID_COLUMN_NAME].ToString() )
											.Select( rowCriteria => rowCriteria[VENDOR_COLUMN_NAME] ).First().ToString(),
					bool.Parse( row[PRIVILEGED_COLUMN_NAME].ToString() ),
					bool.Parse( row[USERDEFINED_COLUMN_NAME].ToString() ),
					row[DXATTRIBUTE_COLUMN_NAME].ToString()
				) );
			}

			return new BindingList<CliCommand>( commandList );
		}

		/// <summary>
		/// Rebuilds all four tables from commandList in a schema-only clone of dataOriginal.
		/// Command rows are copied over so existing command ids stay, while feature, criteria and
		/// record ids are renumbered from 1 in list order. Commands, features and criteria are
		/// shared by matching text, so each distinct value gets one row. On any exception the clone
		/// is returned as far as it got.
		/// </summary>
		public static DataSet SaveCommandsIntoDataSet( BindingList<CliCommand> commandList, DataSet dataOriginal )
		{
			var data = dataOriginal.Clone();

			OleDbConnection connection = null;
			OleDbDataAdapter dbAdapter = null;

			try
			{
				connection = new OleDbConnection( DBAccess.BuildConnectorString( EADEngine.CurrentEngine.GetNDRPath() ) );
				dbAdapter = new OleDbDataAdapter( null, connection );

				var commandTable = data.Tables[COMMAND_TABLE_NAME];
				var featureTable = data.Tables[FEATURE_TABLE_NAME];
				var criteriaTable = data.Tables[CRITERIA_TABLE_NAME];
				var confCommandTable = data.Tables[CONFIG_COMMAND_TABLE_NAME];

				// ImportRow keeps each row's state, so copied command rows are not in the Added
				// state and only commands created below are.
				foreach ( DataRow row in dataOriginal.Tables[COMMAND_TABLE_NAME].AsEnumerable() )
				{
					commandTable.ImportRow( row );
				}

				// New commands continue above the highest existing id; for example, ids 1, 4 and 2
				// give 4, so the next new command gets 5.
				var commandCounter = GetMaxCounter( commandTable, COMMANDID_COLUMN_NAME );
				var featureCounter = 0;
				var criteriaCounter = 0;
				var recordCounter = 0;

				bool isFeatureNew = false;

				foreach ( var command in commandList )
				{
					DataRow row;
					int commandId;
					// Quotes in the text are doubled for the filter, so it's becomes it''s and
					// still matches the stored it's.
					DataRow[] selectedRows = commandTable.Select( COMMAND_COLUMN_NAME + "='" + EscapeFilterValue( command.Command ) + "'" );

					if ( selectedRows.Count() == 0 )
					{
						row = commandTable.NewRow();

						row[COMMAND_COLUMN_NAME] = command.Command;
						row[COMMANDID_COLUMN_NAME] = ++commandCounter;
						commandTable.Rows.Add( row );

						commandId = commandCounter;
					}
					else
					{
						commandId = int.Parse( selectedRows[0][COMMANDID_COLUMN_NAME].ToString() );
					}

					int featureId;
					// The first command naming a feature creates its row, and later ones reuse
					// that row and overwrite its fields, so the last such command in the list sets
					// the feature's ReadOnly, prefix and version.
					selectedRows = featureTable.Select( FEATURENAME_COLUMN_NAME + "='" + EscapeFilterValue( command.Feature.Name ) + "'" );

					if ( selectedRows.Count() == 0 )
					{
						isFeatureNew = true;

						row = featureTable.NewRow();

						row[FEATURENAME_COLUMN_NAME] = command.Feature.Name;
						row[FEATUREID_COLUMN_NAME] = ++featureCounter;

						featureId = featureCounter;
					}
					else
					{
						isFeatureNew = false;

						row = selectedRows[0];

						featureId = int.Parse( row[FEATUREID_COLUMN_NAME].ToString() );
					}

					row[READONLY_COLUMN_NAME] = command.Feature.ReadOnly;
					row[DXATTRIBUTEPREFIX_COLUMN_NAME] = command.Feature.DxAttributePrefix;
					row[VERSION_COLUMN_NAME] = command.Feature.Version;

					// A new row is attached only after its fields are set; an existing row is
					// already in the table.
					if ( isFeatureNew )
					{
						featureTable.Rows.Add( row );
					}

					int criteriaId;
					// Criteria are shared only when SysObjIds, OsType and Vendor all match.
					selectedRows = criteriaTable.Select( SYSOBJIDS_COLUMN_NAME + "='" + EscapeFilterValue( command.SysObjIds ) + "' AND " + OSTYPE_COLUMN_NAME + "='" + EscapeFilterValue( command.OsType ) +
						"' AND " + VENDOR_COLUMN_NAME + "='" + EscapeFilterValue( command.Vendor ) + "'" );

					if ( selectedRows.Count() == 0 )
					{
						row = criteriaTable.NewRow();

						row[CRITERIAID_COLUMN_NAME] = ++criteriaCounter;
						row[SYSOBJIDS_COLUMN_NAME] = command.SysObjIds;
						row[OSTYPE_COLUMN_NAME] = command.OsType;
						row[VENDOR_COLUMN_NAME] = command.Vendor;
						criteriaId = criteriaCounter;
						criteriaTable.Rows.Add( row );
					}
					else
					{
						criteriaId = int.Parse( selectedRows[0][CRITERIAID_COLUMN_NAME].ToString() );
					}

					// Each command in the list gets its own link row, even when two entries have
					// the same command, feature and criteria.
					row = confCommandTable.NewRow();
					row[COMMANDID_COLUMN_NAME] = commandId;
					row[FEATUREID_COLUMN_NAME] = featureId;
					row[CRITERIAID_COLUMN_NAME] = criteriaId;
					row[ACTIVE_COLUMN_NAME] = command.Active;
					row[PRIVILEGED_COLUMN_NAME] = command.Privileged;
					row[USERDEFINED_COLUMN_NAME] = command.UserDefined;
					row[DXATTRIBUTE_COLUMN_NAME] = command.DxAttribute;
					row[RECORDID_COLUMN_NAME] = ++recordCounter;

					confCommandTable.Rows.Add( row );
				}
			}
			catch ( Exception )
			{
			}
			finally
			{
				if ( dbAdapter != null )
				{
					dbAdapter.Dispose();
				}
				if ( connection != null )
				{
					connection.Dispose();
				}
			}

			return data;
		}

		/// <summary>
		/// Saving replaces the stored setup: it deletes all link, feature and criteria rows, then
		/// inserts the given tables. Nothing is rolled back if a step fails, and errors are
		/// passed on to the caller.
		/// </summary>
		public static void SaveConfiguration( DataSet data )
		{
			OleDbConnection connection = null;
			OleDbDataAdapter dbAdapter = null;
			DataSet dataTemp;

			try
			{
				connection = new OleDbConnection( DBAccess.BuildConnectorString( EADEngine.CurrentEngine.GetNDRPath() ) );
				dbAdapter = new OleDbDataAdapter( null, connection );

				var commandTable = data.Tables[COMMAND_TABLE_NAME];
				var featureTable = data.Tables[FEATURE_TABLE_NAME];
				var criteriaTable = data.Tables[CRITERIA_TABLE_NAME];
				var confCommandTable = data.Tables[CONFIG_COMMAND_TABLE_NAME];

				// dataTemp receives the stored rows of each of the three tables, which ClearTable
				// then deletes from the database one table at a time.
				dataTemp = new DataSet();
				var confCommandTableTemp = LoadTable( dbAdapter, dataTemp, CONFIG_COMMAND_TABLE_NAME );

				// Link rows go first, before the feature and criteria rows whose ids they hold.
				ClearTable( dbAdapter, dataTemp, confCommandTableTemp, connection );

				var featureTableTemp = LoadTable( dbAdapter, dataTemp, FEATURE_TABLE_NAME );

				ClearTable( dbAdapter, dataTemp, featureTableTemp, connection );

				var criteriaTableTemp = LoadTable( dbAdapter, dataTemp, CRITERIA_TABLE_NAME );

				ClearTable( dbAdapter, dataTemp, criteriaTableTemp, connection );

				// The last ClearTable left its delete command on the shared adapter, so it is
				// dropped before the insert passes.
				dbAdapter.DeleteCommand = null;

				// With no link rows nothing is inserted, and the three cleared tables stay empty;
				// this method never clears the command table.
				if ( confCommandTable.Rows.Count > 0 )
				{
					dbAdapter.InsertCommand = CreateInsertCommand( COMMAND_TABLE_NAME,
						new string[] { COMMANDID_COLUMN_NAME, COMMAND_COLUMN_NAME }, connection );
					// Update inserts only rows in the Added state, so command rows copied from the
					// database are not inserted again.
					dbAdapter.Update( commandTable );

					// The stored feature rows were deleted above, so every row must be inserted.
					// Unchanged rows, for example after AcceptChanges, are marked Added, and the
					// check is needed because SetAdded is allowed only on Unchanged rows.
					foreach ( DataRow row in featureTable.Rows )
					{
						if ( row.RowState == DataRowState.Unchanged )
						{
							row.SetAdded();
						}
					}
					dbAdapter.InsertCommand = CreateInsertCommand( FEATURE_TABLE_NAME,
						new string[] { FEATUREID_COLUMN_NAME, FEATURENAME_COLUMN_NAME,
						READONLY_COLUMN_NAME, DXATTRIBUTEPREFIX_COLUMN_NAME, VERSION_COLUMN_NAME }, connection );
					dbAdapter.Update( featureTable );

					foreach ( DataRow row in criteriaTable.Rows )
					{
						if ( row.RowState == DataRowState.Unchanged )
						{
							row.SetAdded();
						}
					}
					dbAdapter.InsertCommand = CreateInsertCommand( CRITERIA_TABLE_NAME,
						new string[] { CRITERIAID_COLUMN_NAME, SYSOBJIDS_COLUMN_NAME, OSTYPE_COLUMN_NAME, VENDOR_COLUMN_NAME }, connection );
					dbAdapter.Update( criteriaTable );

					foreach ( DataRow row in confCommandTable.Rows )
					{
						if ( row.RowState == DataRowState.Unchanged )
						{
							row.SetAdded();
						}
					}

					dbAdapter.InsertCommand = CreateInsertCommand( CONFIG_COMMAND_TABLE_NAME,
						new string[] { COMMANDID_COLUMN_NAME, FEATUREID_COLUMN_NAME, CRITERIAID_COLUMN_NAME, ACTIVE_COLUMN_NAME,
							PRIVILEGED_COLUMN_NAME, DXATTRIBUTE_COLUMN_NAME, USERDEFINED_COLUMN_NAME, RECORDID_COLUMN_NAME }, connection );

					dbAdapter.Update( confCommandTable );
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbAdapter != null )
				{
					dbAdapter.Dispose();
				}
				if ( connection != null )
				{
					connection.Dispose();
				}
			}
		}

		private static OleDbCommand CreateInsertCommand( string tableName, string[] columnNames, OleDbConnection connection )
		{
			if ( columnNames.Length == 0 )
			{
				throw new IndexOutOfRangeException( "Column dictionary should not be empty" );
			}

			var cmdQuery = new System.Text.StringBuilder( 256 );
			var cmdValues = new System.Text.StringBuilder( 128 );

			cmdQuery.AppendFormat( "INSERT INTO {0} (", tableName );
			cmdValues.Append( " VALUES (" );

			foreach ( var columnName in columnNames )
			{
				cmdQuery.AppendFormat( "{0}, ", Name( columnName ) );
				cmdValues.AppendFormat( "{0}, ", Value( columnName ) );
			}

			// Drops the trailing comma and space left by the loop.
			cmdQuery.Length -= 2;
			cmdValues.Length -= 2;

			cmdQuery.Append( ')' );
			cmdValues.Append( ')' );

			cmdQuery.Append( cmdValues );

			var dbCmd = new OleDbCommand( cmdQuery.ToString(), connection );

			AddParametersToDbCommand( dbCmd, columnNames );

			return dbCmd;
		}

		private static OleDbCommand CreateUpdateCommand( string tableName, string[] columnNamesSet, string[] columnNamesWhere, OleDbConnection connection )
		{
			if ( columnNamesSet.Length == 0 )
			{
				throw new IndexOutOfRangeException( "Column dictionary should not be empty" );
			}

			var cmdQuery = new System.Text.StringBuilder( 256 );

			cmdQuery.AppendFormat( "UPDATE {0} SET ", tableName );

			foreach ( var columnName in columnNamesSet )
			{
				cmdQuery.AppendFormat( "{0}={1}, ", Name( columnName ), Value( columnName ) );
			}

			cmdQuery.Length -= 2;

			if ( columnNamesWhere.Length != 0 )
			{
				cmdQuery.Append( " WHERE " );

				foreach ( var columnName in columnNamesWhere )
				{
					cmdQuery.AppendFormat( "{0}={1} AND ", Name( columnName ), Value( columnName ) );
				}

				// Removes the trailing space, AND and space, five characters in all.
				cmdQuery.Length -= 5;
			}

			var dbCmd = new OleDbCommand( cmdQuery.ToString(), connection );

			AddParametersToDbCommand( dbCmd, columnNamesSet );
			AddParametersToDbCommand( dbCmd, columnNamesWhere );

			return dbCmd;
		}

		private static OleDbCommand CreateDeleteCommand( string tableName, string[] columnNamesWhere, OleDbConnection connection )
		{
			var cmdQuery = new System.Text.StringBuilder( 256 );

			cmdQuery.AppendFormat( "DELETE * FROM {0}", tableName );

			if ( columnNamesWhere.Length != 0 )
			{
				cmdQuery.Append( " WHERE " );

				foreach ( var columnName in columnNamesWhere )
				{
					cmdQuery.AppendFormat( "{0}={1} AND ", Name( columnName ), Value( columnName ) );
				}

				cmdQuery.Length -= 5;
			}

			var dbCmd = new OleDbCommand( cmdQuery.ToString(), connection );

			AddParametersToDbCommand( dbCmd, columnNamesWhere );

			return dbCmd;
		}

		private static void AddParametersToDbCommand( OleDbCommand dbCmd, string[] columnNames )
		{
			foreach ( var columnName in columnNames )
			{
				dbCmd.Parameters.Add( Value( columnName ), _columnCfg[columnName].Type, _columnCfg[columnName].Size, columnName );
			}
		}

		private static string Name( string columnName )
		{
			return '[' + columnName + ']';
		}

		private static string Value( string columnName )
		{
			return '@' + columnName;
		}

		/// <summary>
		/// Doubles single quotes for DataTable.Select filter literals; null stays null.
		/// </summary>
		private static string EscapeFilterValue( string value )
		{
			return value == null ? null : value.Replace( "'", "''" );
		}

		/// <summary>
		/// Reuses the adapter's single select command by changing its text; Fill creates the table
		/// under tableName, or adds rows to it if the set already has it.
		/// </summary>
		private static DataTable LoadTable( OleDbDataAdapter dbAdapter, DataSet data, string tableName )
		{
			dbAdapter.SelectCommand.CommandText = "SELECT * FROM " + tableName;
			dbAdapter.Fill( data, tableName );

			return data.Tables[tableName];
		}

		/// <summary>
		/// Rows are deleted locally, then sent with a delete that matches every column value, so
		/// only rows equal on all those columns are removed. A column holding null in any row does
		/// not match with "=", so it is left out of the match.
		/// </summary>
		private static void ClearTable( OleDbDataAdapter dbAdapter, DataSet data, DataTable table, OleDbConnection connection )
		{
			if ( table.Rows.Count == 0 )
			{
				return;
			}

			// Walks from the end so that indices stay valid if Delete removes a row outright
			// instead of marking it.
			for ( int index = table.Rows.Count - 1; index >= 0; index-- )
			{
				table.Rows[index].Delete();
			}

			var columnNames = new string[table.Columns.Count];

			for ( int index = 0; index < table.Columns.Count; index++ )
			{
				columnNames[index] = table.Columns[index].ColumnName;
			}

			// Deleted rows have no current version, so nulls are checked in the Original version;
			// for example, if any row's Vendor is null, Vendor is left out of the WHERE.
			columnNames = columnNames.Where( name => table.AsEnumerable().All( row => !row.IsNull( table.Columns[name], DataRowVersion.Original ) ) ).ToArray();

			dbAdapter.DeleteCommand = CreateDeleteCommand( table.TableName, columnNames, connection );
			// Update runs the delete once per deleted row, binding that row's stored values.
			dbAdapter.Update( table );
		}

		/// <summary>
		/// Finds the row holding the column's highest value through a MAX filter expression and
		/// returns that value, or 0 for an empty table.
		/// </summary>
		private static int GetMaxCounter( DataTable table, string columnName )
		{
			int value = 0;
			var selectedRows = table.Select( columnName + " = MAX(" + columnName + ")" );

			if ( selectedRows.Count() > 0 )
			{
				value = int.Parse( selectedRows.First()[columnName].ToString() );
			}

			return value;
		}

		/// <summary>
		/// Field initializers run before the static constructor body, so this map and the name
		/// strings below already exist when the constructor fills the map.
		/// </summary>
		private static readonly Dictionary<string, TypeAndSize> _columnCfg = new Dictionary<string, TypeAndSize>();

		/// <summary>
		/// Table names, used both as SQL identifiers and as DataTable names in the DataSets.
		/// </summary>
		private static readonly string COMMAND_TABLE_NAME = "CLI_COMMAND_TABLE";
		public static readonly string CONFIG_COMMAND_TABLE_NAME = "CLI_CONFIG_COMMAND_TABLE";
		private static readonly string CRITERIA_TABLE_NAME = "CLI_CONFIG_CRITERIA_TABLE";
		private static readonly string FEATURE_TABLE_NAME = "CLI_CONFIG_FEATURE_TABLE";

		/// <summary>
		/// Column names, used unchanged in DataRow indexing, filters, SQL text and parameter names.
		/// </summary>
		public static readonly string ACTIVE_COLUMN_NAME = "Active";
		private static readonly string COMMANDID_COLUMN_NAME = "CommandId";
		public static readonly string COMMAND_COLUMN_NAME = "Command";
		private static readonly string CRITERIAID_COLUMN_NAME = "CriteriaId";
		public static readonly string DXATTRIBUTE_COLUMN_NAME = "DxAttribute";
		private static readonly string DXATTRIBUTEPREFIX_COLUMN_NAME = "DxAttributePrefix";
		private static readonly string FEATUREID_COLUMN_NAME = "FeatureId";
		private static readonly string FEATURENAME_COLUMN_NAME = "FeatureName";
		public static readonly string OSTYPE_COLUMN_NAME = "OsType";
		public static readonly string PRIVILEGED_COLUMN_NAME = "Privileged";
		private static readonly string RECORDID_COLUMN_NAME = "RecordId";
		private static readonly string READONLY_COLUMN_NAME = "ReadOnly";
		public static readonly string SYSOBJIDS_COLUMN_NAME = "SysObjIds";
		public static readonly string USERDEFINED_COLUMN_NAME = "UserDefined";
		public static readonly string VENDOR_COLUMN_NAME = "Vendor";
		private static readonly string VERSION_COLUMN_NAME = "Version";

		/// <summary>
		/// Sets the parameter type and size for every column name above; SysObjIds is the only
		/// LongVarChar, sized 65536.
		/// </summary>
		static CliDB()
		{
			_columnCfg.Add( ACTIVE_COLUMN_NAME, new TypeAndSize( OleDbType.Boolean, 0 ) );
			_columnCfg.Add( COMMANDID_COLUMN_NAME, new TypeAndSize( OleDbType.Integer, 0 ) );
			_columnCfg.Add( COMMAND_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 255 ) );
			_columnCfg.Add( CRITERIAID_COLUMN_NAME, new TypeAndSize( OleDbType.Integer, 0 ) );
			_columnCfg.Add( DXATTRIBUTE_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 255 ) );
			_columnCfg.Add( DXATTRIBUTEPREFIX_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 32 ) );
			_columnCfg.Add( FEATUREID_COLUMN_NAME, new TypeAndSize( OleDbType.Integer, 0 ) );
			_columnCfg.Add( FEATURENAME_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 32 ) );
			_columnCfg.Add( OSTYPE_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 32 ) );
			_columnCfg.Add( PRIVILEGED_COLUMN_NAME, new TypeAndSize( OleDbType.Boolean, 0 ) );
			_columnCfg.Add( RECORDID_COLUMN_NAME, new TypeAndSize( OleDbType.Integer, 0 ) );
			_columnCfg.Add( READONLY_COLUMN_NAME, new TypeAndSize( OleDbType.Boolean, 0 ) );
			_columnCfg.Add( SYSOBJIDS_COLUMN_NAME, new TypeAndSize( OleDbType.LongVarChar, 65536 ) );
			_columnCfg.Add( USERDEFINED_COLUMN_NAME, new TypeAndSize( OleDbType.Boolean, 0 ) );
			_columnCfg.Add( VENDOR_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 32 ) );
			_columnCfg.Add( VERSION_COLUMN_NAME, new TypeAndSize( OleDbType.VarChar, 32 ) );
		}
	}
}
