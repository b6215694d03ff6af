/*
 * Identified user with settable Login, Password, a MasterUser of the same type, and a Domain.
 */
namespace galriVex.Interfaces
{
    public interface IUsuario : IDBIdentification
    {
        string Login { get; set; }
        string Password { get; set; }
        IUsuario MasterUser { get;  set; }
        IDBIdentification Domain { get; set; }    

    }
}
