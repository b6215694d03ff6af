/*
 * Data-access contract tied to a session through Inicialize; SelectWhere takes a Maximum count and
 * returns an IDBBox, while both Execute calls return an int.
 */
namespace galriVex.Interfaces
{
    public interface IDataClass
    {
        ISession BaseSession { get; }
        void Inicialize(ISession session);
        IDBBox SelectWhere(int Maximum, string Conditional, params object[] ConditionalParams);
        int ExecuteScalar(string SQLQuery, params object[] ConditionalParams);
        int ExecuteNonQuery(string SQLQuery, params object[] ConditionalParams);
    }
}
