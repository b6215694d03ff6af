/*
 * Tests the self-service sign-up on assinar.aspx and what follows it. That covers the inactive
 * company and user it creates, the activation mail and its resend, and the one-use activation link
 * that starts a seven-day trial. It also covers the checkout and payment notifications for a
 * company past its due date. PastDueCheckout sets up such a company and returns its checkout code.
 * Notify rewrites the stored transaction record's status and then calls notificapagamento.aspx as
 * the payment service would.
 */
using System;
using System.IO;
using Xunit;

namespace galriVex.Tests
{
    public class SignUpTests
    {

        [Fact]
        public void FieldLeftEmptyShowsItsMessageAndCreatesNothing()
        {
            var site = new Site();
            site.Get("assinar.aspx");
            // The email is left empty while every other field is filled, so only the email can be
            // refused.
            site.Post("ctl00$ContentPlaceHolder1$txtCNPJ", Site.Unique("1"), "ctl00$ContentPlaceHolder1$txtTelefone1", "1132105000",
                "ctl00$ContentPlaceHolder1$txtEmail", "", "ctl00$ContentPlaceHolder1$txtLogin", "semmail1", "ctl00$ContentPlaceHolder1$txtSenha", "segredo123",
                "ctl00$ContentPlaceHolder1$ddlPlano", "1", "ctl00$ContentPlaceHolder1$ctl00", "Cadastrar");
            Assert.Contains("O email informado é inválido", site.Html);
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from empresas where dominio = 'semmail1'")));
        }

        [Fact]
        public void GoodSignUpCreatesInactiveCompanyAndUserAndMailsTheLink()
        {
            var site = new Site();
            var a = Account.SignUp(site);
            Assert.EndsWith("activating.aspx", site.Url.AbsolutePath);
            Assert.Contains(a.Email, site.Html);
            // A sign-up creates both company and user disabled (1), and they stay so until the
            // mailed link is opened.
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select disabled from empresas where dominio = @arg1", a.Title)));
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select disabled from usuarios where login = @arg1", a.Login)));
            Assert.Equal(a.Empresa, Convert.ToInt32(Site.Scalar("select empresa from usuarios where login = @arg1", a.Login)));
            // The mailed activation key is a long opaque value.
            Assert.True(a.MailedKey().Length > 30);
        }

        [Fact]
        public void SignUpWhoseMailCannotBeSentLeavesNothingSoTheCorrectedOneGoesThrough()
        {
            var site = new Site();
            var a = new Account { Title = Site.Unique("emp") };
            a.Email = "contato," + a.Title + "@cliente.example"; // a comma typed for a dot: no mail can be sent to it
            // Send posts the sign-up with the account's fields as they stand, which lets the same
            // title be tried twice.
            a.Send(site);
            Assert.Contains("Falha ao enviar email", site.Html);
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from empresas where dominio = @arg1", a.Title)));
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from usuarios where login = @arg1", a.Login)));
            // The same title is accepted once the address is corrected, since the failed attempt
            // stored nothing.
            a.Email = "contato." + a.Title + "@cliente.example";
            a.Send(site);
            Assert.EndsWith("activating.aspx", site.Url.AbsolutePath);
            Assert.NotEqual("", a.MailedKey());
        }

        [Fact]
        public void ReenvioSendsTheLinkAgainWhileTheCompanyIsInactive()
        {
            var site = new Site();
            var a = Account.SignUp(site);
            string first = Site.LastMailTo(a.Email);
            // Waits just over a second, so that the resent mail is not sent within the same second
            // as the first.
            System.Threading.Thread.Sleep(1100);
            site.PostEvent("ctl00$ContentPlaceHolder1$lnkReenvio", "");
            string again = Site.LastMailTo(a.Email);
            Assert.NotEqual(first, again);
            // The resent mail carries the same key as the link to activating.aspx.
            Assert.Contains("activating.aspx?ssid=" + a.MailedKey(), again);
        }

        [Fact]
        public void LinkActivatesASevenDayTrialAndTheAdminSignsIn()
        {
            var a = Account.NewActive();
            Assert.Equal(0, Convert.ToInt32(Site.Scalar("select disabled from empresas where id = @arg1 and version = 1", a.Empresa)));
            // Activation makes the company's first version active and sets its due date seven days
            // from today.
            Assert.Equal(DateTime.Today.AddDays(7), Site.DueDate(a.Empresa).Date);
            var site = a.SignIn();
            Assert.EndsWith("Default.aspx", site.Url.AbsolutePath);
            Assert.Contains("Desconectar", site.Html);
        }

        [Fact]
        public void SecondUseOfTheLinkDoesNotActivateAgain()
        {
            var site = new Site();
            var a = Account.SignUp(site);
            string key = a.MailedKey();
            site.Get("activating.aspx?ssid=" + key);
            // Moves the due date into the past, so a second activation that restarted the trial
            // would show.
            Site.Execute("appdb06", "update empresas set proximovencimento = '2020-01-01' where id = @arg1", a.Empresa);
            site.Get("activating.aspx?ssid=" + key);
            Assert.DoesNotContain("ativado", site.Url.AbsolutePath);
            // The due date keeps the past year that was set, so the second use changed nothing.
            Assert.Equal(2020, Site.DueDate(a.Empresa).Year);
        }

        /// <summary>An activated company whose due date is past, with the checkout getpayment.aspx made for it.</summary>
        static string PastDueCheckout(out Account a, out Site site)
        {
            a = Account.NewActive();
            Site.Execute("appdb06", "update empresas set proximovencimento = '2020-01-01' where id = @arg1", a.Empresa);
            site = a.SignIn();
            // With the due date past, sign-in lands on the checkout page, and a pagamentos row
            // holds its URI.
            Assert.EndsWith("getpayment.aspx", site.Url.AbsolutePath);
            string uri = Convert.ToString(Site.Scalar("select uri from pagamentos where empresa = @arg1", a.Empresa));
            // Returns what follows code= in the URI; the 5 is the length of code=.
            return uri.Substring(uri.IndexOf("code=") + 5);
        }

        static void Notify(string code, int status)
        {
            // Status 1 is what the stored record already holds, so only other statuses rewrite the
            // file.
            if (status != 1)
            {
                string record = "/tmp/galrivex/pagseguro/" + code + ".txt";
                File.WriteAllText(record, File.ReadAllText(record).Replace("Status=1", "Status=" + status));
            }
            new Site().Get("notificapagamento.aspx?notificationType=transaction&notificationCode=" + code);
        }

        [Fact]
        public void CompanyPastItsDueDateGetsTheCheckoutLinkOnce()
        {
            Account a;
            Site site;
            string code = PastDueCheckout(out a, out site);
            site.Get("getpayment.aspx");
            // The page links to the checkout with the stored code, and a second visit adds no
            // second payment row.
            Assert.Contains("pagseguro/checkout?code=" + code, site.Html);
            Assert.Equal(1L, Convert.ToInt64(Site.Scalar("select count(*) from pagamentos where empresa = @arg1", a.Empresa)));
            Assert.Contains(code, Site.LastMailTo(a.Email));
            site.Get("Default.aspx");
            // Apart from the checkout, the company is kept out of the default page.
            Assert.EndsWith("login.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void NotificationOfAnUnpaidTransactionChangesNoDueDate()
        {
            Account a;
            Site site;
            string code = PastDueCheckout(out a, out site);
            // Status 1 leaves the payment unpaid and the due date unchanged.
            Notify(code, 1);
            Assert.Equal(2020, Site.DueDate(a.Empresa).Year);
            Assert.Equal(0, Convert.ToInt32(Site.Scalar("select pago from pagamentos where empresa = @arg1", a.Empresa)));
        }

        [Fact]
        public void PaidTransactionMovesTheDueDateOneMonth()
        {
            Account a;
            Site site;
            string code = PastDueCheckout(out a, out site);
            // Status 3, which this test treats as paid, sets the due date one month from today and
            // marks the payment paid.
            Notify(code, 3);
            Assert.Equal(DateTime.Today.AddMonths(1), Site.DueDate(a.Empresa).Date);
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select pago from pagamentos where empresa = @arg1", a.Empresa)));
            site.Get("Default.aspx");
            Assert.Contains("Desconectar", site.Html);
        }

        [Fact]
        public void DisputeLocksTheCompany()
        {
            Account a;
            Site site;
            string code = PastDueCheckout(out a, out site);
            // Status 5 leaves the company's latest version with disabled 2.
            Notify(code, 5);
            Assert.Equal(2, Convert.ToInt32(Site.Scalar("select disabled from empresas where id = @arg1 order by version desc limit 1", a.Empresa)));
        }
    }
}
