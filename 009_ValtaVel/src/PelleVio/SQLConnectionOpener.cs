/*
 * Wraps a SqlConnection and an optional SqlCommand so that one using block can release them, and
 * records whether the wrapper owns the connection. Constructors that take a connection string, and
 * Open, create and open the connection themselves and mark it to be closed on dispose.
 * Constructors that take an existing connection never close it. Close and Dispose share one path
 * that disposes any command held, closes the connection only when it is owned, and runs only once.
 */
using System;
using System.Data.SqlClient;

namespace PelleVio
{
    public sealed class SQLConnectionOpener: IDisposable
    {
        bool hasOpened = false;
        SqlConnection sqlCon;
        SqlCommand sqlCmd;

        bool disposedValue = false;
        bool hasClosed = false;

        /// <summary>
        /// True only when this wrapper created the connection, through Open or a connection-string
        /// constructor. It is false for a connection handed in, so that connection stays open for
        /// the caller after dispose.
        /// </summary>
        bool closeConnectionOnDispose; // close connection on dispose only if we opened it

        public SqlConnection SqlCon
        {
            get
            {
                return sqlCon;
            }
        }

        public SqlCommand SqlCmd
        {
            get
            {
                return sqlCmd;
            }
            set
            {
                // Replacing the command disposes the old one, unless it is bound to a transaction
                // or is the same object being assigned, so a command still serving an open
                // transaction is left alone.
                if ((sqlCmd != null && sqlCmd.Transaction == null) && sqlCmd != value)
                    sqlCmd.Dispose();
                sqlCmd = value;
            }
        }

        /// <summary>
        /// The connection as its general type, for callers that open it through Open.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                return sqlCon;
            }
        }

        /// <summary>
        /// The transaction of the wrapped command; null when there is no command or no
        /// transaction.
        /// </summary>
        public System.Data.Common.DbTransaction Transaction
        {
            get
            {
                return sqlCmd?.Transaction;
            }
        }

        /// <summary>
        /// Makes a wrapper with nothing in it yet; Open then creates and opens the connection.
        /// </summary>
        public SQLConnectionOpener()
        {
        }

        /// <summary>
        /// Creates a connection of the given type (SqlConnection) from the string and opens it;
        /// the wrapper then closes it on dispose.
        /// </summary>
        public void Open(string connectionString, Type connectionType)
        {
            // connectionType must have a constructor taking one string and must produce a
            // SqlConnection, or the cast throws. No command is created here, so SqlCmd and
            // Transaction stay null until SqlCmd is set.
            sqlCon = (SqlConnection)Activator.CreateInstance(connectionType, connectionString);
            sqlCon.Open();
            closeConnectionOnDispose = true;
        }

        public SQLConnectionOpener(string connectionString, int commandTimeout = 30)
        {
            sqlCon = new SqlConnection(connectionString);
            sqlCmd = new SqlCommand();   
            // The timeout is in seconds and defaults to 30; a value of 0 lets the command wait
            // without limit.
            sqlCmd.CommandTimeout = commandTimeout;
            sqlCmd.Connection = sqlCon;
            sqlCon.Open();
            closeConnectionOnDispose = true;
        }

        /// <summary>
        /// The out parameters return the very objects the wrapper disposes, so they become unusable
        /// once the wrapper is disposed.
        /// </summary>
        public SQLConnectionOpener(string connectionString, out SqlConnection sqlCon, out SqlCommand sqlCmd)
        {
            this.sqlCon = new SqlConnection(connectionString);
            this.sqlCmd = new SqlCommand();
            this.sqlCmd.Connection = this.sqlCon;
            this.sqlCon.Open();
            closeConnectionOnDispose = true;
            sqlCon = this.sqlCon;
            sqlCmd = this.sqlCmd;
        }

        public SQLConnectionOpener(SqlConnection sqlCon, ref SqlCommand sqlCmd)
        {
            closeConnectionOnDispose = false;
            hasOpened = sqlCon.State == System.Data.ConnectionState.Open;
            this.sqlCon = sqlCon;
            // When no command is supplied, a new one is made. A supplied command is reused as is,
            // so Dispose disposes the caller's command too.
            if (sqlCmd == null)
            {
                this.sqlCmd = new SqlCommand();                
            }
            else
                this.sqlCmd = sqlCmd;
            this.sqlCmd.Connection = sqlCon;
            if (sqlCmd != null && sqlCmd.Transaction != null)
                this.sqlCmd.Transaction = sqlCmd.Transaction;
        }

        public SQLConnectionOpener(SqlConnection sqlCon, bool createCommand = false)
        {
            closeConnectionOnDispose = false;
            hasOpened = sqlCon.State == System.Data.ConnectionState.Open;
            this.sqlCon = sqlCon;
            // Without createCommand the wrapper holds no command, and Dispose leaves the unowned
            // connection untouched.
            if (createCommand)
            {
                sqlCmd = new SqlCommand();
                sqlCmd.Connection = sqlCon;
            }
            else
                sqlCmd = null;
        }

        public void Close()
        {
            Dispose(disposing: true);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }


        public bool Disposed
        {
            get { return disposedValue; }
        }



        private void Dispose(bool disposing)
        {
            // disposedValue turns repeated Close or Dispose calls into no-ops. hasClosed also
            // guards the close, so an owned connection is closed and disposed at most once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (sqlCmd != null)
                    {
                        sqlCmd.Dispose();
                    }
                    if (sqlCon != null && closeConnectionOnDispose && hasClosed == false)
                    {
                        hasClosed = true;
                        sqlCon.Close();
                        sqlCon.Dispose();
                    }
                }
                disposedValue = true;
            }
        }
    }
}
