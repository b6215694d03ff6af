/*
 * Identified group reporting an entity's AccessModes and whether a given mode is allowed.
 */
namespace galriVex.Interfaces
{
    public interface IUserGroup : IDBIdentification
    {
        bool Allowed(string entity, AccessModes access);
        AccessModes GetAccessModes(string entity);
    }
}
