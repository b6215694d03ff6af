/*
 * Internal literal database value with User, Domain and a Send(Subject, HTMLBody) call.
 */
namespace galriVex.Interfaces
{
    interface IEmail : IDbLiteralType
    {
        string Domain { get; }
        bool Send(string Subject, string HTMLBody);
        string User { get; }
    }
}
