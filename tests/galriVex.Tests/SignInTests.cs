/*
 * Tests sign-in: a wrong password is refused with its message, and after signing out the next page
 * asks for sign-in again.
 */
using Xunit;

namespace galriVex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void WrongPasswordIsRefused()
        {
            var site = Account.SignIn("admin@ninguem", "senhaerrada");
            Assert.Contains("Usuário ou senha não conferem", site.Html);
        }

        [Fact]
        public void AfterSignOutTheNextPageAsksForSignInAgain()
        {
            Account.NewActive(); // an admin that never signed in
            var a = Account.NewActive();
            var site = a.SignIn();
            Assert.DoesNotContain("login.aspx", site.Url.AbsolutePath);
            site.Get("Default.aspx?desconectar=-1");
            // After the sign-out, the default page redirects to login.aspx, whose page has no
            // sign-out link.
            site.Get("Default.aspx");
            Assert.EndsWith("login.aspx", site.Url.AbsolutePath);
            Assert.DoesNotContain("Desconectar", site.Html);
        }
    }
}
