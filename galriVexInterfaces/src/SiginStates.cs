/*
 * Outcomes of ISession.Signin, numbered implicitly from 0 in declared order.
 */
namespace galriVex.Interfaces
{
    public enum SiginStates
    {
        LoggedSucessful,
        AlreadLogged,
        InactiveUser,
        Connectionerror,
        LogedUnsuccessful
    }
}
