/*
 * Settable SMTP settings: host, email address and password, plus a NetworkCredential.
 */
using System.Net;

namespace galriVex.Interfaces
{
    public interface ISMTPConfiguration
    {
        NetworkCredential Credential { get; set; }
        string EmailAddress { get; set; }
        string EmailPassword { get; set; }
        string Host { get; set; }
    }
}
