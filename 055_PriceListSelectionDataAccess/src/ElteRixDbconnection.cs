/*
 * Wraps one SQLite connection, opened in the constructor, and keeps a transaction running on it
 * while it is open. Opening begins a transaction, CommitTransaction commits it and begins the
 * next, and CloseConnection commits or rolls back the current one before closing. Commands from
 * NewCommand are bound to the transaction current when they are made, so a command created before
 * a commit still holds the finished transaction. Every failing step logs the exception and
 * rethrows it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using JalreTix;

namespace PriceListSelectionDataAccess
{
    internal class ElterixDbConnection
    {
        #region Internal Variables
        private readonly SQLiteConnection _connection;
        /// <summary>
        /// Replaced on each open and each commit.
        /// </summary>
        private SQLiteTransaction _transaction;

        internal DbConnection Connection
        {
            get { return _connection; }
        }
        internal DbTransaction Transaction
        {
            get { return _transaction; }
        }
        #endregion Internal Variables

        #region Construction
        internal ElterixDbConnection(string connectionString)
        {
            try
            {
                _connection = new SQLiteConnection(connectionString);
                OpenConnection(connectionString);
            }
            catch (Exception exc)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                throw exc;
            }
        }
        #endregion Construction

        #region Internal Methods
        internal void OpenConnection(string connectionString)
        {
            try
            {
                _connection.ConnectionString = connectionString;
                _connection.Open();
                // Because the transaction begins here, work from every command made afterwards
                // stays pending until a commit or close.
                _transaction = _connection.BeginTransaction();
            }
            catch (Exception exc)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                throw exc;
            }
        }
        internal void CommitTransaction()
        {
            try
            {
                _transaction.Commit();
                _transaction = _connection.BeginTransaction();
            }
            catch (Exception exc)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                throw exc;
            }
        }
        internal void CloseConnection(bool bCommit)
        {
            try
            {
                // A closed connection returns at once, so closing twice does not touch the old
                // transaction again.
                if (_connection.State == ConnectionState.Closed)
                    return;

                // false rolls back everything done since the last commit.
                if (bCommit)
                    _transaction.Commit();
                else
                    _transaction.Rollback();

                _connection.Close();
            }
            catch (Exception exc)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                throw exc;
            }
        }
        internal ElterixDbCommand NewCommand()
        {
            return new ElterixDbCommand(_connection, _transaction);
        }
        internal ElterixDbCommand NewCommand(string cmdText)
        {
            return new ElterixDbCommand(cmdText, _connection, _transaction);
        }
        internal bool IsConnectionOpen()
        {
            try
            {
                // An exception while reading the state is reported as not open.
                return Connection.State == ConnectionState.Open;
            }
            catch 
            { 
                return false; 
            }
        }
        #endregion Internal Methods
    }
}
