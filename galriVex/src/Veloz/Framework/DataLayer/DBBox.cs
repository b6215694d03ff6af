/*
 * Holds one database connection together with the reader, adapter and command made on it, so
 * callers in the same assembly can run a query and release everything as a unit. Command(text,
 * parameters) opens the connection with retries and fills a single lazily created command; the
 * internal setters let assembly code attach the reader or adapter it produces. Read advances that
 * reader and reopens the connection first if it is not open. Close and Dispose release reader,
 * adapter, command and connection.
 */
namespace galriVex.Veloz.Framework.DataLayer
{
    using System;
    using System.ComponentModel;
    using System.Data;

    [DefaultProperty("DataReader")]
    public class DBBox : IDisposable, IDBBox
    {
        private bool disposed;  
        /// <summary>
        /// Does nothing when Connection is null or already open; otherwise makes up to five
        /// attempts (i runs 1 to 5), logging each failure with its attempt number and sleeping two
        /// seconds. After a fifth failure it returns without throwing, so the caller sees a
        /// connection that is still not open.
        /// </summary>
        public void Open()
        {
            if ((this.Connection != null) && (this.Connection.State != ConnectionState.Open))
            {
                bool pendente = true;
                // The loop ends as soon as an open succeeds; for example, two failures followed by
                // a success clear pendente at i = 3.
                for (int i = 1; i < 6 && pendente != false; i++)
                {
                    try
                    {
                        if (pendente)
                        {
                            this.Connection.Open();
                        }
                        pendente = false;
                    }
                    catch (Exception ex)
                    {
                        LogError.AddError((Session)null, ex, this, "Tentativa de conexão (" + i.ToString() + " de 5) Falhou!");
                        System.Threading.Thread.Sleep(2000);
                    }

                }
            }
        }
        /// <summary>
        /// The reader is closed only if it is still open, then disposed; the adapter is disposed
        /// only when it implements IDisposable.
        /// </summary>
        public void Close()
        {
            if (this.DataReader != null)
            {

                if (!this.DataReader.IsClosed)
                    this.DataReader.Close();
                this.DataReader.Dispose();
            }
            IDisposable disposableAdapter = this.DataAdapter as IDisposable;
            if (disposableAdapter != null)
                disposableAdapter.Dispose();

            this.DataReader = null;
            this.DataAdapter = null;
            if (this.command != null)
            {
                this.command.Dispose();
                this.command = null;
            }
            if (this.Connection != null && this.Connection.State != ConnectionState.Closed)
            {
                this.Connection.Close();
                this.Connection.Dispose();
                this.Connection = null;
            }
            this.Connection = null;
        }

        public IDbConnection Connection { get; internal set; }

        public IDataReader DataReader { get; internal set; }

        /// <summary>
        /// Both indexers read the current row of DataReader, so a reader must be attached and
        /// positioned by Read first.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return this.DataReader[name];
            }
        }

        public object this[int index]
        {
            get
            {
                return this.DataReader[index];
            }
        }
        /// <summary>
        /// Returns false when no reader is attached, without touching the connection.
        /// </summary>
        public bool Read()
        {
            if (this.DataReader == null)
            {
                return false;
            }
            if (this.Connection.State != ConnectionState.Open)
            {
                this.Open();
            }
            return this.DataReader.Read();
        }

        public IDataAdapter DataAdapter { get; internal set; }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag is set after the first call, so any later call does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Close runs only from Dispose: from the finalizer the reader and connection may
                // already be finalized.
                if (disposing)
                {
                    this.Close();
                    if (this.Connection != null)
                    {
                        this.Connection.Dispose();
                        this.Connection = null; 
                    }
                    if (this.DataAdapter != null)
                    {
                        this.DataAdapter = null;
                    }
                    if (this.DataReader != null)
                    {
                        this.DataReader.Dispose();
                        this.DataReader = null;
                    }
                    if (this.command != null)
                    {
                        this.command.Dispose();
                        this.command = null;
                    }
                }
            }
            this.disposed = true;
        }

        public TimeSpan ProcessingTime { get; internal set; }

        /// <summary>
        /// Passes false so no other objects are touched during finalization.
        /// </summary>
        ~DBBox()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Creates the command once per box and reuses it; returns null when no command exists yet
        /// and Connection is null.
        /// </summary>
        internal IDbCommand Command()
        {
            if (this.command == null && this.Connection != null)
                this.command = this.Connection.CreateCommand();
            return this.command;
        }
        IDbCommand command;

        /// <summary>
        /// Parameters are appended to the shared command's collection, so repeated calls on one box
        /// add to those already present.
        /// </summary>
        internal IDbCommand Command(string CommandText, IDataParameter[] DataParameter)
        {
            if (this.Connection != null)
            {
                this.Open();
                this.Command().Connection = this.Connection;
                this.command.CommandText = CommandText;
                if (DataParameter != null)
                {
                    foreach (IDataParameter parameter in DataParameter)
                    {
                        this.command.Parameters.Add(parameter);
                    }
                }
                return this.command; 
            }
            // With no connection, the failure is logged before the exception is thrown.
            LogError.AddError((Session)null, "A conexao foi nula ou nao retornada", this, "Command");
            throw new Exception("A conexão não foi retornada ou é nula");
            
        }
    }
}
