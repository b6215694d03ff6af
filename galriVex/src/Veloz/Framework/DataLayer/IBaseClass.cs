/*
 * Declares the contract for a record type that can be listed, opened by ID or by ID and version,
 * inserted, saved and cleared, with its version, publish status and update stamps as properties.
 * Listing, opening and saving each pair an ExecutingEventHandler event with an
 * ExecutedEventHandler event.
 */
using System;
using System.Collections.Generic;

namespace galriVex.Veloz.Framework.DataLayer
{
    /// <summary>
    /// With no access modifier, this interface is internal and visible only inside its own
    /// assembly.
    /// </summary>
    interface IBaseClass
    {
        BaseClass[] ActiveItens();

        BaseClass[] ActiveItens(string conditional);

        BaseClass[] ActiveItens(string conditional, params object[] conditionalparans);

        void Clear();

        void Clear(bool ForceSessionResset);

        PublishStatus Disabled { get; set; }

        /// <summary>
        /// Both results come back through out parameters, so every implementation must assign
        /// conditional and conditionalParams before it returns.
        /// </summary>
        void GetUniqueObjectParams(object DataBaseClass, out List<object> conditionalParams, out string conditional);

        Int32 GetVersionsCount();

        int ID { get; set; }

        int Insert();

        int Insert(object DataBaseClass);

        int Insert(string Table, string Columns, params object[] Values);

        int InsertAndIgnore(string Table, string Columns, params object[] Values);

        BaseClass[] Itens();

        BaseClass[] Itens(string conditional);

        BaseClass[] Itens(string conditional, params object[] conditionalparans);

        BaseClass[] Itens(Type objecttype, string conditional, params object[] conditionalparans);

        /// <summary>
        /// Both handler delegate types are nested in BaseClass, so they change when that class
        /// changes.
        /// </summary>
        event BaseClass.ExecutedEventHandler Listed;

        event BaseClass.ExecutingEventHandler Listing;

        bool Open(BaseClass baseClass, string SQLquery, params object[] parameters);

        bool Open(Int32 ID);

        bool Open(Int32 ID, Int32 SelectedVersion);

        event BaseClass.ExecutedEventHandler Opened;

        event BaseClass.ExecutingEventHandler Opening;

        int Save();

        event BaseClass.ExecutedEventHandler Saved;

        event BaseClass.ExecutingEventHandler Saving;

        bool SelectWhere(object DataBaseClass, string Conditional, params object[] ConditionalParams);

        object[] SelectWhere( string Conditional);

        DateTime UpdateDate { get; set; }

        Int32 UpdateUser { get; set; }

        int Version { get; set; }
    }
}
