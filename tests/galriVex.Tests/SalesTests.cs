/*
 * End-to-end tests of the sales-side pages. They cover sign-ups made by a signed-in operator
 * through produza.aspx, the dash.aspx board and its timer, the vencimentos.aspx past-due list with
 * its popups and mail, vencimentosadd.aspx, the yearly charts of overview.aspx, and the menus that
 * the overview.aspx and Main.aspx layouts build. Helpers parse numbers and chart rows out of the
 * HTML, and they retry a sign-in that an open session turns back. SalesAdmin finds or creates an
 * admin whose company id is in SalesIds. Several tests first write into the database with
 * Site.Execute to make a company past due or add a transaction, then load the page under test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace galriVex.Tests
{
    public class SalesTests
    {
        const string F = "ctl00$ContentPlaceHolder1$";
        /// <summary>
        /// The same four ids are written inline in SalesAdmin's query, so both places must change
        /// together.
        /// </summary>
        static readonly int[] SalesIds = { 2, 101, 134, 137 };


        /// <summary>
        /// Parses the text of the element with that id, and fails with a FormatException when it is
        /// not an integer.
        /// </summary>
        static int Number(Site site, string id)
        {
            return int.Parse(site.Text(id));
        }

        /// <summary>The values of one series of one chart that the chart stand-in renders as a table.</summary>
        static string[] Row(Site site, string chart, string series)
        {
            // The lazy match ends at the first </div>, so the chart's table must not contain a
            // div. The decoding lets series names with accented letters match as plain text.
            string div = HttpUtility.HtmlDecode(Regex.Match(site.Html, "<div id=\"" + chart + "\" class=\"chart\">.*?</div>").Value);
            // The series name is escaped so that it matches literally. A missing series yields an
            // empty row and so an empty array.
            string row = Regex.Match(div, "<tr><th>" + Regex.Escape(series) + "</th>(.*?)</tr>").Groups[1].Value;
            return Regex.Matches(row, "<td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        static Site SignIn(string login)
        {
            var site = Account.SignIn(login, "segredo123");
            if (site.Url.AbsolutePath.EndsWith("login.aspx")) // a session left open elsewhere is closed by the first try
                site = Account.SignIn(login, "segredo123");
            return site;
        }

        static void PostProduza(Site site, string title, string email, string password)
        {
            // Loads the form that the following post fills.
            site.Get("produza.aspx");
            // Every sign-up here uses plan 1, the same seller and the same city. Only the login,
            // email and password vary between calls.
            site.Post(F + "txtCidade", "Recife", F + "ddlUF", "PE", F + "txtEmail", email, F + "txtTelefone1", "8132105000",
                F + "txtLogin", title, F + "txtSenha", password, F + "ddlPlano", "1", F + "ddlVendedor", "juliana", F + "Button1", "Cadastrar");
        }

        [Fact]
        public void ProduzaSignsTheCustomerUpWithItsAdminAndMailsIt()
        {
            var site = Account.NewActive().SignIn();
            string title = Site.Unique("cli"), email = title + "@cliente.example";
            PostProduza(site, title, "contato," + email, "segredo123"); // a comma typed for a dot: no mail can be sent to it
            Assert.Contains("Falha ao enviar email", site.Html);
            // The failed mail left no admin user, which is why the second post with the same title
            // can go through.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from usuarios where login = @arg1", "admin@" + title)));
            PostProduza(site, title, email, "segredo123");
            // A successful sign-up takes the operator back to default.aspx.
            Assert.EndsWith("default.aspx", site.Url.AbsolutePath.ToLower());
            // The company is stored with the title as domain, the posted email and the chosen
            // seller, and it is active.
            int id = Convert.ToInt32(Site.Scalar("select id from empresas where dominio = @arg1 and email = @arg2 and vendedor = 'juliana' and disabled = 0", title, email));
            Assert.True(id > 0);
            Assert.Equal(id, Convert.ToInt32(Site.Scalar("select empresa from usuarios where login = @arg1 and email = @arg2 and disabled = 0", "admin@" + title, email)));
            Assert.Contains("O login admin@" + title + " foi criado", Site.LastMailTo(email));
        }

        [Fact]
        public void ProduzaRefusesAShortPasswordAndCreatesNothing()
        {
            var site = Account.NewActive().SignIn();
            string title = Site.Unique("cli");
            PostProduza(site, title, title + "@cliente.example", "12345");
            Assert.Contains("O tamanho mínimo de uma senha é de 6 caractéres!", site.Html);
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from empresas where dominio = @arg1", title)));
        }

        [Fact]
        public void DashShowsTheBoardAndItsTimerRefreshesIt()
        {
            // Counts first-version companies under master 2 whose plan is neither 3 nor 0. The
            // board's count of registered companies is compared against this.
            const string count = "select count(*) from empresas where version = 1 and master = 2 and plano != 3 and plano != 0";
            var site = new Site();
            long before = Convert.ToInt64(Site.Scalar(count));
            site.Get("dash.aspx");
            int shown = Number(site, "lblEmpresasCadastradas");
            // Other tests may add companies between the two reads, so the shown value only has to
            // lie between the counts before and after the page load.
            Assert.InRange(shown, before, Convert.ToInt64(Site.Scalar(count)));
            Assert.Equal(8, Regex.Matches(site.Html, "\\[new Date\\(").Count); // the week's sign-ups, a point a day

            // Goes back to the start of the week. On a Wednesday, DayOfWeek is 3, so the date
            // moves back three days to Sunday.
            DateTime sunday = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            // One access a second past Sunday midnight falls inside this week. The week's count on
            // the board then has at least one entry.
            Site.Execute("appdb06", "insert into acessos (data, usuario) values (@arg1, 0)", sunday.AddSeconds(1));
            site.Get("dash.aspx");
            Assert.Equal(Convert.ToInt64(Site.Scalar("select count(*) from acessos where data >= @arg1 and data < @arg2", sunday, sunday.AddDays(7))),
                Number(site, "lblConsultasSemana"));

            // A sign-up from another client adds a company, so the refreshed board must show a
            // higher count.
            Account.SignUp(new Site());
            site.PostEvent(F + "Timer1", "");
            Assert.Equal("/dash.aspx?grp=", site.Url.PathAndQuery); // Timer1_Tick sends the page to itself again
            Assert.True(Number(site, "lblEmpresasCadastradas") > shown);
        }

        [Fact]
        public void VencimentosListsThePastDueCompanyWithItsLinksAndMailsIt()
        {
            var c = Account.NewActive();
            int id = c.Empresa;
            // Puts the company's due date far in the past, so it lists as past due.
            Site.Execute("appdb06", "update empresas set proximovencimento = '2020-01-01' where id = @arg1", id);
            var site = Account.NewActive().SignIn();
            site.Get("vencimentos.aspx?consulta=nadaconsta"); // the whole board is too big a post-back for this client
            Assert.Contains(c.Email + "@@", site.Html); // the mass mail to companies more than 15 days past due
            // Filtering redirects with the term in the query as consulta. The filtered page must
            // show the row, the company link and all three popups.
            site.Post(F + "txtConsulta", c.Title, F + "btnFiltrar", "Filtrar");
            Assert.Contains("consulta=" + c.Title, site.Url.Query);
            Assert.Contains("<tr class=\"vendasvencimentovencidaa\"><td>01/01/2020</td>", site.Html);
            Assert.Contains("<a href=\"empresascad.aspx?object=empresas&op=view&id=" + id + "\">" + c.Title + "</a>", site.Html);
            foreach (string popup in new[] { "empresasacc", "vencimentosadd", "plusadd" })
                Assert.Contains("window.open ('" + popup + ".aspx?id=" + id + "'", site.Html);

            // Takes the sendmail link, with its title, from the quoted string in the page's
            // script. It is decoded because & is encoded there as &amp;.
            string mail = Regex.Match(site.Html, "'(sendmail\\.aspx\\?email=" + Regex.Escape(c.Email) + "&title=[^']*)'").Groups[1].Value;
            site.Get(HttpUtility.HtmlDecode(mail));
            // Reads the message the mail form comes with and posts it back unchanged, so the sent
            // mail carries the prefilled greeting.
            string msg = HttpUtility.HtmlDecode(Regex.Match(site.Html, "<textarea[^>]*>\\s*([^<]*)</textarea>").Groups[1].Value);
            site.Post(F + "txtTitulo", "Estamos sentindo sua falta", F + "txtMSG", msg, F + "btnSend", "Enviar");
            Assert.Contains("Email enviado com sucesso para " + c.Email, site.Html);
            Assert.Contains("Estamos sentindo sua falta no MaisCadastros", Site.LastMailTo(c.Email));
        }

        [Fact]
        public void VencimentosaddRecordsThePaymentOnlyWithTheCodesPassword()
        {
            var c = Account.NewActive();
            Site.Execute("appdb06", "update empresas set proximovencimento = '2020-01-01' where id = @arg1", c.Empresa);
            var customer = c.SignIn();
            // A past-due company's admin is sent to getpayment.aspx on sign-in. This client is
            // reused at the end to see the block lifted.
            Assert.EndsWith("getpayment.aspx", customer.Url.AbsolutePath);
            DateTime due = Site.DueDate(c.Empresa);
            var site = Account.NewActive().SignIn();
            // Fields and values alternate. Index 7 is the password's value, which the second
            // attempt replaces.
            string[] form = { F + "txtPagamento", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), F + "txtVencimento", DateTime.Today.AddDays(40).ToString("dd/MM/yyyy"),
                F + "txtNumeroComprovante", "REC-9", F + "txtSenha", "errada", F + "btnExecutar", "Salvar" };
            site.Get("vencimentosadd.aspx?id=" + c.Empresa);
            // The form suggests a due date 30 days from today.
            Assert.Contains("value=\"" + DateTime.Today.AddDays(30).ToString("dd/MM/yyyy") + "\"", site.Html);
            site.Post(form);
            Assert.EndsWith("ops.aspx", site.Url.AbsolutePath);
            Assert.Contains("senha invalida", Uri.UnescapeDataString(site.Url.Query));
            // The wrong password left the due date as it was.
            Assert.Equal(due, Site.DueDate(c.Empresa));

            var other = new Site();
            other.Get("login.aspx");
            // The login page's request validation refuses this value with an
            // HttpRequestValidationException, while vencimentosadd.aspx must still accept it.
            Assert.Contains("HttpRequestValidationException", other.Post(F + "txtLogin", "<PASSWORD>"));
            site.Get("vencimentosadd.aspx?id=" + c.Empresa);
            form[7] = "<PASSWORD>";
            CompanyTests.PostToWindowClose(site, form);
            // The saved due date and last payment are the ones typed into the form, not the
            // suggested ones. A paid row is written to pagamentos.
            Assert.Equal(DateTime.Today.AddDays(40), Site.DueDate(c.Empresa));
            Assert.Equal(DateTime.Today.AddDays(-1), Convert.ToDateTime(Site.Latest("ultimopagamento", c.Empresa)));
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select pago from pagamentos where empresa = @arg1", c.Empresa)));
            customer.Get("Default.aspx");
            // Once the payment is recorded, the same session of the customer reaches the default
            // page again.
            Assert.Contains("Desconectar", customer.Html);
        }

        [Fact]
        public void OverviewShowsTheYearlyChartsOfSignUpsAndPayments()
        {
            DateTime month = DateTime.Today.AddMonths(-2);
            // Adds one paid transaction two months back, so that month's bar in both payment
            // charts has at least this entry.
            Site.Execute("appdb06", "insert into transacoesfinanceiras (`data`, tipocredito, tipotransacao, status, conta, valor) values (@arg1, 1, 1, 1, 1, 120)", month);
            const string signups = "select count(*) from empresas where year(updatedate) = @arg1 and month(updatedate) = @arg2 and version = 1";
            const string paid = " from transacoesfinanceiras where year(`data`) = @arg1 and month(`data`) = @arg2 and tipocredito = 1 and tipotransacao = 1 and status = 1 and conta = 1";
            // Read before the page load. Concurrent sign-ups can raise the shown count up to the
            // value read after it.
            long before = Convert.ToInt64(Site.Scalar(signups, DateTime.Now.Year, DateTime.Now.Month));
            var site = new Site();
            site.Get("overview.aspx");

            Assert.Contains("<h3>Cadastros Mensais</h3>", site.Html);
            // Column 0 is the month 11 months back, so index 11 is the current month and index 9
            // is two months back, where the transaction went.
            Assert.Contains("<th>" + DateTime.Now.AddMonths(-11).ToString("MMM ", new CultureInfo("pt-BR")) + "</th>", site.Html);
            Assert.InRange(long.Parse(Row(site, "Cadastros", "Cadastros no Mês")[11]), before, Convert.ToInt64(Site.Scalar(signups, DateTime.Now.Year, DateTime.Now.Month)));
            Assert.Equal(Convert.ToString(Site.Scalar("select count(*)" + paid, month.Year, month.Month)), Row(site, "CadastrosVendas", "Pagamentos PagSeguro")[9]);
            Assert.Equal(Convert.ToInt32(Site.Scalar("select sum(valor)" + paid, month.Year, month.Month)).ToString(), Row(site, "CadastrosVendasValor", "Pagamentos PagSeguro")[9]);
        }

        /// <summary>A user of group 4 (ADMINISTRADORES), added by the admin of a plan-4 company: Site1.Master gives this group
        /// no menu, so the first layout it opens builds its own.</summary>
        static string NewGroup4User()
        {
            var a = Account.NewActive("4");
            var site = a.SignIn();
            string login = Site.Unique("ger");
            site.Get("usuarioscad.aspx?object=usuarios&op=novo");
            // Adds the user to the admin's own company in group 4, with no child users allowed.
            site.Post(F + "txtUser", "Gerente de Teste", F + "txtEmail", login + "@vendas.example", F + "txtLogin", login,
                F + "txtSenha", "segredo123", F + "ddlEmpresas", a.Empresa.ToString(), F + "ddlGrupo", "4",
                F + "txtLimiteUsuariosFilhos", "0", F + "chkAtivo", "on");
            // Logins take the form user@company-title.
            return login + "@" + a.Title;
        }

        [Theory]
        [InlineData("overview.aspx", "servidor1.portal.example")]
        [InlineData("Main.aspx", "servidor1.plataforma.example")]
        public void LayoutBuildsItsMenuForASignedInUser(string page, string footer)
        {
            string login = NewGroup4User();
            var site = SignIn(login);
            Assert.DoesNotContain("usuarioslist.aspx", site.Html); // Site1.Master's menu for this group
            // Each page's layout must build its own menu for this group and show that page's
            // expected footer.
            site.Get(page);
            Assert.Contains(footer, site.Html);
            Assert.Contains("<a href=\"usuarioslist.aspx\"", site.Html);
            Assert.DoesNotContain("produza.aspx", site.Html);
            // The menu names the signed-in user and offers the sign-out link.
            Assert.Contains(">" + login + "</a>", site.Html);
            Assert.Contains("Default.aspx?desconectar=-1", site.Html);
        }

        /// <summary>The admin of a company whose id is one of the sales ids: one signed up before whose trial still runs,
        /// or new sign-ups until the program numbers one with such an id.</summary>
        static string SalesAdmin()
        {
            // Reuses an active company whose id is a sales id, whose admin still has the known
            // password, and whose due date is more than five days away. That last condition keeps
            // the sign-in from landing on the payment page.
            object dominio = Site.Scalar("select e.dominio from empresas e, usuarios u where e.id in (2, 101, 134, 137) and e.disabled = 0 and e.proximovencimento > @arg1 " +
                "and u.empresa = e.id and u.disabled = 0 and u.login = concat('admin@', e.dominio) and u.password = 'segredo123' limit 1", DateTime.Now.AddDays(5));
            if (dominio != null) return "admin@" + dominio;
            // Signs up new accounts as long as the counter for empresas is below the highest sales
            // id, and returns the first one numbered with a sales id.
            while (Convert.ToInt32(Site.Scalar("select ID from SequentialRegistersTable where TableName = 'Empresas'")) < SalesIds.Max())
            {
                var a = Account.NewActive();
                if (SalesIds.Contains(a.Empresa)) return a.Login;
            }
            // Once the counter passes every sales id, only a company already in the database can
            // serve.
            throw new InvalidOperationException("No company has a sales id any more and new sign-ups are numbered past them; a new database is needed.");
        }

        [Fact]
        public void LayoutsShowTheSalesMenuToASalesCompany()
        {
            string login = SalesAdmin();
            var site = SignIn(login);
            foreach (string page in new[] { "overview.aspx", "Main.aspx" })
            {
                site.Get(page);
                foreach (string link in new[] { "produza.aspx", "dash.aspx", "vencimentos.aspx" })
                    Assert.Contains("<a href=\"" + link + "\"", site.Html);
            }
            // Signs out so that an open session does not turn back the next sign-in of this reused
            // admin.
            site.Get("Default.aspx?desconectar=-1");
        }
    }
}
