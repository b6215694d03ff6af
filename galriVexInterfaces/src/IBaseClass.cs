/*
 * Data-object contract extending IDBIdentification with members to list, open, insert, save and
 * clear records; listing calls return arrays of IBaseClass, and many overloads take a conditional
 * string followed by a params array of values.
 */
using System;
using System.Collections.Generic;
namespace galriVex.Interfaces
{
    public interface IBaseClass : IDBIdentification
    {
        IBaseClass[] ActiveItens();
        IBaseClass[] ActiveItens(string conditional);
        IBaseClass[] ActiveItens(string conditional, params Object[] conditionalparans);
        void Clear();
        void Clear(bool ForceSessionResset);
        /// <summary>
        /// Returns both a parameter list and a conditional string through out parameters, in the
        /// same shape that Itens, ActiveItens and SelectWhere accept as input.
        /// </summary>
        void GetUniqueObjectParams(IBaseClass DataBaseClass, out List<object> conditionalParams, out string conditional);
        int GetVersionsCount();
        int Insert();
        int Insert(IBaseClass DataBaseClass);
        int Insert(string Table, string Columns, params object[] Values);
        int InsertAndIgnore(string Table, string Columns, params object[] Values);
        IBaseClass[] Itens();
        IBaseClass[] Itens(string conditional);
        IBaseClass[] Itens(string conditional, params object[] conditionalparans);
        IBaseClass[] Itens(Type objecttype, string conditional, params object[] conditionalparans);
        bool Open(IBaseClass baseClass, string SQLquery, params object[] parameters);
        bool Open(int ID);
        bool Open(int ID, int SelectedVersion);
        int Save();
        bool SelectWhere(IBaseClass DataBaseClass, string Conditional, params object[] ConditionalParams);
        IBaseClass[] SelectWhere(string Conditional);
    }
}
