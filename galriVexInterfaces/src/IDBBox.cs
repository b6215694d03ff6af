/*
 * Wraps an ADO.NET connection, data adapter and data reader behind Open, Read and Close, with
 * indexers returning an object by column index or name, and a ProcessingTime span.
 */
using System;
using System.Data;
namespace galriVex.Interfaces
{
    public interface IDBBox
    {
        void Close();
        IDbConnection Connection { get; }
        IDataAdapter DataAdapter { get; }
        IDataReader DataReader { get; }
        void Dispose();
        void Open();
        TimeSpan ProcessingTime { get; }
        Boolean Read();
        Object this[int index] { get; }
        Object this[string name] { get; }
    }
}
