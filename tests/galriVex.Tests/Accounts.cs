using System;
using System.Text.RegularExpressions;
using Xunit;

namespace galriVex.Tests
{
    /// <summary>Accounts made as a new customer makes them: sign-up, the mailed link, sign-in.</summary>
    public class Account
    {
        public string Title, Email, Cnpj = Site.Unique("1"), Password = "segredo123";
        public string Login { get { return "admin@" + Title; } }
        public int Empresa { get { return Convert.ToInt32(Site.Scalar("select id from empresas where dominio = @arg1 order by version desc limit 1", Title)); } }

        /// <summary>A new account's sign-up, sent through assinar.aspx; the page's answer stays in the site.</summary>
        public static Account SignUp(Site site, string plan = "1", string razao = "Empresa de Teste Ltda")
        {
            var a = new Account { Title = Site.Unique("emp") };
            a.Email = a.Title + "@cliente.example";
            a.Send(site, plan, razao);
            return a;
        }

        /// <summary>Fills assinar.aspx with this account and sends it.</summary>
        public void Send(Site site, string plan = "1", string razao = "Empresa de Teste Ltda")
        {
            site.Get("assinar.aspx");
            site.Post("ctl00$ContentPlaceHolder1$txtRazaoSocial", razao,
                "ctl00$ContentPlaceHolder1$txtCNPJ", Cnpj,
                "ctl00$ContentPlaceHolder1$txtCidade", "Sao Paulo",
                "ctl00$ContentPlaceHolder1$ddlUF", "SP",
                "ctl00$ContentPlaceHolder1$txtEmail", Email,
                "ctl00$ContentPlaceHolder1$txtTelefone1", "1132105000",
                "ctl00$ContentPlaceHolder1$txtLogin", Title,
                "ctl00$ContentPlaceHolder1$txtSenha", Password,
                "ctl00$ContentPlaceHolder1$ddlPlano", plan,
                "ctl00$ContentPlaceHolder1$ctl00", "Cadastrar");
        }

        /// <summary>The activation key of the link mailed to this account.</summary>
        public string MailedKey()
        {
            string mail = Site.LastMailTo(Email);
            Assert.NotNull(mail);
            return Regex.Match(mail, "activating\\.aspx\\?ssid=([^<\\s]+)").Groups[1].Value;
        }

        /// <summary>A company signed up and activated through its mailed link: in its trial.</summary>
        public static Account NewActive(string plan = "1")
        {
            var site = new Site();
            var a = SignUp(site, plan);
            site.Get("activating.aspx?ssid=" + a.MailedKey());
            Assert.EndsWith("ativado.aspx", site.Url.AbsolutePath);
            return a;
        }

        public Site SignIn()
        {
            return SignIn(Login, Password);
        }

        public static Site SignIn(string login, string password)
        {
            var site = new Site();
            site.Get("login.aspx");
            site.Post("ctl00$ContentPlaceHolder1$txtLogin", login, "ctl00$ContentPlaceHolder1$txtSenha", password,
                "ctl00$ContentPlaceHolder1$btnLogar", "Entrar");
            return site;
        }
    }
}
