/*
 * Wraps one SQLiteConnection and an optional stored transaction. OpenDB closes any earlier
 * connection and opens a new one for the file, optionally with a password. SaveDataTable writes a
 * DataTable's pending changes back to the table of the same name inside its own transaction, and
 * Compact runs VACUUM. BeginTransaction, Commit and Rollback act on the stored transaction, and
 * most methods return silently when no connection is set. CloseDB and Dispose release the
 * connection, and Dispose does its work only once.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Solbetia.DX.DAL.Utils
{
	public class SQLiteDAL : IDisposable
	{
		public SQLiteConnection DbConnection { get; set; }


		/// <summary>
		/// Set only by BeginTransaction; Commit and Rollback leave it in place, and only CloseDB
		/// disposes and clears it.
		/// </summary>
		private SQLiteTransaction Transaction { get; set; }

		public SQLiteDAL()
		{
            DbConnection = null;
			Transaction = null;
		}

        public bool IsDbOpen()
        {
            return (DbConnection != null && DbConnection.State == ConnectionState.Open) ? true : false;
        }

        /// <summary>
        /// Opens the file with no Password key in the connection string, then calls ChangePassword
        /// to set pass on it before closing.
        /// </summary>
        protected static void ProtectDB(string destDir, string pass)
        {
            SQLiteConnectionStringBuilder myBuilder = new SQLiteConnectionStringBuilder();
            myBuilder.DataSource = destDir;
            myBuilder.Version = 3;
            var dbConnection = new SQLiteConnection(myBuilder.ToString());
            dbConnection.Open();
            dbConnection.ChangePassword(pass);
            dbConnection.Close();
        }

        public bool OpenDB(string dbFile,string password = null)
        {
			try
			{
				SQLiteConnectionStringBuilder myBuilder = new SQLiteConnectionStringBuilder();
				myBuilder.DataSource = dbFile;
				myBuilder.Version = 3;
				if (password != null)
					myBuilder.Password = password;
				var connectionString = myBuilder.ToString();

			    // Any previous connection and transaction are closed first, so calling OpenDB
			    // twice replaces the old connection.
			    CloseDB();

                // If opening fails, the exception reaches the caller, and DbConnection stays null
                // because CloseDB already cleared it.
                DbConnection = new SQLiteConnection(connectionString).OpenAndReturn();

				return true;

			}
			catch (Exception)
			{
			    throw;
            }
        }
        public void CloseDB()
        {
            if (DbConnection == null)
                return;

            try
            {
                // The transaction is disposed before the connection is closed; any exception in
                // this block is swallowed, which can leave DbConnection set.
                if (Transaction != null)
                {
                    Transaction.Dispose();
                    Transaction = null;
                }

                // ReleaseMemory frees SQLite's cached pages while the connection is still open
                // (it throws once closed), helping the file handle go away so the file can be replaced.
                DbConnection.ReleaseMemory();
                DbConnection.Close();
                DbConnection.Dispose();
                DbConnection = null;
            }
            catch (Exception)
            {
            }
        }



       public void SaveDataTable(DataTable dt)
        {
            if (DbConnection == null)
                return;

            try
            {
                using (SQLiteCommand sqlCommand = DbConnection.CreateCommand())
                {
                    // The table name is double-quoted with inner quotes doubled, e.g. my"t becomes
                    // "my""t"; SELECT * lets the command builder derive insert, update and delete
                    // commands from the table's columns.
                    sqlCommand.CommandText = string.Format("SELECT * FROM \"{0}\"", dt.TableName.Replace("\"", "\"\""));

                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlCommand))
                    {
                        using (var commandBuilder = new SQLiteCommandBuilder(adapter))
                        {
                            using (SQLiteTransaction transaction = DbConnection.BeginTransaction())
                            {
                                // Rows are applied according to their RowState. Commit runs only
                                // if every row succeeds, and an exception disposes the transaction
                                // uncommitted before the rethrow below.
                                adapter.Update(dt);
                                transaction.Commit();

                            }
                        }

                    }
                }

            }
            catch (Exception e)
            {
                // In debug builds the assert shows the exception text, then the exception is
                // rethrown unchanged.
                System.Diagnostics.Debug.Assert(false, e.ToString());
                throw;
            }
        }
        public void Compact()
        {
            if (DbConnection == null)
                return;

            using (SQLiteCommand sqlCommand = DbConnection.CreateCommand())
            {
                sqlCommand.CommandText = "VACUUM";
                // SQLite refuses VACUUM while a transaction is active, so this throws if one begun
                // with BeginTransaction is still open.
                sqlCommand.ExecuteNonQuery();
            }
        }

        public virtual void Dispose()
        {
            // Later calls return immediately; after closing, a full garbage collection and a wait
            // for pending finalizers run before returning.
            if (_isDisposed)
                return;

            CloseDB();

            GC.SuppressFinalize(this);

            _isDisposed = true;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #region Transaction

        public void BeginTransaction()
        {
            if (DbConnection == null)
                return;

            // Stored so that Commit and Rollback act on it; with no connection set, the call does
            // nothing.
            Transaction = DbConnection.BeginTransaction();
        }

        public void Commit()
        {
            if (DbConnection == null || Transaction == null)
                return;

            Transaction.Commit();
        }

        public void Rollback()
        {
            if (DbConnection == null || Transaction == null)
                return;

            Transaction.Rollback();
        }
        #endregion

        private bool _isDisposed = false;
    }
}
