/*
 * Holds a query command with its data adapter, plus a separate command for data-changing
 * statements, all bound to the caller's SQLite connection and transaction. Queries run through
 * Adapter, while both ExecuteNonQuery overloads reuse one command by swapping its text on each
 * call. Failures in those statements are logged with the statement text and turned into return
 * values instead of exceptions.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using JalreTix;

namespace PriceListSelectionDataAccess
{
    internal class ElterixDbCommand
    {
        private readonly SQLiteCommand _command;
        private readonly SQLiteCommand _nonQueryCommand;
        private readonly SQLiteDataAdapter _adapter;

        #region Public Methods

        internal ElterixDbCommand(SQLiteConnection connection, SQLiteTransaction transaction)
        {
            _command = new SQLiteCommand {Connection = connection};
            _command.Transaction = transaction;
            _nonQueryCommand = new SQLiteCommand { Connection = connection };
            _nonQueryCommand.Transaction = transaction;

            // The adapter selects through _command, which has no text in this constructor.
            _adapter = new SQLiteDataAdapter { SelectCommand = _command };
        }

        internal ElterixDbCommand(string cmdText, SQLiteConnection connection, SQLiteTransaction transaction)
        {
            _command = new SQLiteCommand { Connection = connection };
            _command.CommandText = cmdText;
            _command.Transaction = transaction;

            _nonQueryCommand = new SQLiteCommand { Connection = connection };
            _nonQueryCommand.Transaction = transaction;

            // This adapter builds its own select command from the text, separate from _command, so
            // the transaction has to be set on it next.
            _adapter = new SQLiteDataAdapter(cmdText, connection);
            _adapter.SelectCommand.Transaction = transaction;
        }

        public int ExecuteNonQuery(string cmdText)
        {
            int res = 0;
            try
            {
                _nonQueryCommand.CommandText = cmdText;

                res = _nonQueryCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteFatal(ex + "\n" + ex.StackTrace + "\nerror in command: '" + cmdText + "'");
                // Any exception yields -1 in place of a row count.
                return -1;
            }
            return res;
        }

        public bool ExecuteNonQuery(string cmdText, out int rows)
        {
            rows = 0;
            try
            {
                _nonQueryCommand.CommandText = cmdText;

                rows = _nonQueryCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteFatal(ex + "\n" + ex.StackTrace + "\nerror in command: '" + cmdText + "'");
                // On failure rows is set to -1 and false is returned.
                rows = -1;
                return false;
            }
            return true;
        }

        #endregion Public Methods

        #region Internal Properties

        internal DbDataAdapter Adapter
        {
            get { return _adapter; }
        }

        internal void Dispose()
        {
            _command?.Dispose();
        }

        #endregion Internal Properties
    }

}
