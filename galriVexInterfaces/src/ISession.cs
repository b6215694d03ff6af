/*
 * Session whose Signin returns a SiginStates result, plus a settable LoggedUser, UserGroup, Active
 * flag and SSID.
 */
using System;
namespace galriVex.Interfaces
{
    public interface ISession
    {
        IUsuario LoggedUser { get; set; }
        SiginStates Signin(String UserName, String Password);
        IUserGroup UserGroup { get; set; }
        void Disconnect();
        bool Active { get; set; }
        string SSID { get; set; }    
    }
}
