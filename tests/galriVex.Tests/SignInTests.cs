using System;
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
        public void CompanyPastItsDueDateIsSentToPaymentAndNotSignedIn()
        {
            int id = 1000000 + (int)(DateTime.Now.Ticks % 1000000);
            string login = "admin@vencida" + id;
            Site.Execute("appdb06", "insert into empresas (id, version, disabled, dominio, razao, fantasia, email, plano, master, proximovencimento) values (@arg1, 1, 0, @arg2, 'Vencida', @arg2, @arg3, 1, 2, '2020-01-01')", id, "vencida" + id, "vencida" + id + "@cliente.example");
            Site.Execute("appdb06", "insert into usuarios (id, version, disabled, login, password, nome, email, GPOID, empresa, master, logsession) values (@arg1, 1, 0, @arg2, 'segredo123', 'Vencida', @arg3, 1, @arg1, 2, '')", id, login, "u" + id + "@cliente.example");

            var site = Account.SignIn(login, "segredo123");
            Assert.EndsWith("getpayment.aspx", site.Url.AbsolutePath);

            site.Get("Default.aspx");
            Assert.EndsWith("login.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void AfterSignOutTheNextPageAsksForSignInAgain()
        {
            Account.NewActive(); // an admin that never signed in
            var a = Account.NewActive();
            var site = a.SignIn();
            Assert.DoesNotContain("login.aspx", site.Url.AbsolutePath);
            site.Get("Default.aspx?desconectar=-1");
            site.Get("Default.aspx");
            Assert.EndsWith("login.aspx", site.Url.AbsolutePath);
            Assert.DoesNotContain("Desconectar", site.Html);
        }
    }
}
