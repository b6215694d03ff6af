/*
 * End-to-end tests for the company pages of the running site. A Site client drives the pages, and
 * each outcome is checked in the returned HTML and in the database through Site.Scalar and
 * Site.Latest. Each test signs in a freshly activated account and creates one or more companies
 * under it with NewCompany. It then exercises one feature: editing, deleting, searching, printing,
 * the contact log, mailing, or the financial pages for debits, payments, plans, add-ons and plus.
 * Every Post follows the request that loaded the form it fills. Distinct names keep the companies
 * of different tests apart.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace galriVex.Tests
{
    public class CompanyTests
    {
        /// <summary>
        /// ASP.NET prefixes the names of controls inside ContentPlaceHolder1 of the master page
        /// with this, so each posted field name is F plus the control id.
        /// </summary>
        const string F = "ctl00$ContentPlaceHolder1$";

        /// <summary>Saves a company through empresascad.aspx?op=novo, under the admin's own or the given master; returns its id.</summary>
        static int NewCompany(Site site, Account a, string fantasia, string razao = "Filial de Teste Ltda", int master = 0)
        {
            // Loads the new-company form that the next Post fills.
            site.Get("empresascad.aspx?object=empresas&op=novo");
            // The fantasia name is also stored as the company's domain, and it becomes the admin
            // login admin@<fantasia>. ddlSublocadoDe takes the given master or, when master is 0,
            // the signed-in account's own company.
            site.Post(F + "txtRazaoSocial", razao, F + "txtNomeFantasia", fantasia, F + "txtCNPJ", Site.Unique("2"),
                F + "txtCidade", "Campinas", F + "ddlUF", "SP", F + "txtEmail", fantasia + "@filial.example",
                F + "txtTelefone1", "1932105000", F + "ddlSublocadoDe", (master > 0 ? master : a.Empresa).ToString(), F + "chkAtivo", "on");
            // A successful save redirects to the view page, and that page's query carries the new
            // id. If the save fails, the assert shows the URL instead.
            Match m = Regex.Match(site.Url.Query, "op=view&id=(\\d+)");
            Assert.True(m.Success, site.Url.ToString());
            return int.Parse(m.Groups[1].Value);
        }

        /// <summary>Posts a popup that saves and answers with the script that closes its window.</summary>
        internal static void PostToWindowClose(Site site, params string[] nameValues)
        {
            // Used by the popups here and by vencimentosadd.aspx in SalesTests. A save counts as
            // done only when the response is the script that closes the window.
            site.Post(nameValues);
            Assert.Contains("<script>window.close();</script>", site.Html);
        }

        [Fact]
        public void NewCompanyIsSavedWithItsAdminAndTheOperatorIsMailed()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            // Used as the fantasia name, so the company's domain and its admin login both derive
            // from it.
            string dom = Site.Unique("filial");
            int id = NewCompany(site, a, dom);
            Assert.Contains("Filial de Teste Ltda", site.Html);
            // No master was passed, so the company hangs below the signed-in account's own
            // company.
            Assert.Equal(a.Empresa, Convert.ToInt32(Site.Latest("master", id)));
            // Saving a company also creates an active user admin@<domain> that belongs to the new
            // company.
            Assert.Equal(id, Convert.ToInt32(Site.Scalar("select empresa from usuarios where login = @arg1 and disabled = 0", "admin@" + dom)));
            // The new login is announced by mail to the operator who created the company, not to
            // the company's own address.
            string mail = Site.LastMailTo(a.Email);
            Assert.Contains("O login admin@" + dom + " foi criado", mail);
            // The password is read out of the mail body and must differ from that fixed default.
            string password = Regex.Match(mail, "A senha de acesso é (\\S+)</p>").Groups[1].Value;
            Assert.NotEqual("123456", password);
            // The mailed password is proved by signing in with it and finding the sign-out link.
            Assert.Contains("Desconectar", Account.SignIn("admin@" + dom, password).Html);
        }

        [Fact]
        public void EditKeepsTheMasterOfACompanyBelowAnother()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int filial = NewCompany(site, a, Site.Unique("filial"));
            string dom = Site.Unique("loja");
            // The second company is created with the first one as its master, which gives a
            // two-level tree below the account.
            int loja = NewCompany(site, a, dom, "Loja da Filial Ltda", filial);
            site.Get("empresascad.aspx?object=empresas&op=edit&id=" + loja);
            // Takes the first preselected option on the edit page as the master dropdown's value,
            // here the filial's id.
            string master = Regex.Match(site.Html, "<option selected=\"selected\" value=\"(\\d+)\"").Groups[1].Value;
            Assert.Equal(filial.ToString(), master);
            // Posts the master back unchanged, so the edit must keep the company below the filial
            // and not move it to the account's company.
            site.Post(F + "txtRazaoSocial", "Loja Renomeada Ltda", F + "txtEmail", dom + "@filial.example",
                F + "txtTelefone1", "1932105000", F + "ddlSublocadoDe", master, F + "chkAtivo", "on");
            Assert.Equal("Loja Renomeada Ltda", Site.Latest("razao", loja));
            Assert.Equal(filial, Convert.ToInt32(Site.Latest("master", loja)));
        }

        [Fact]
        public void EditThatTheDatabaseRefusesLeavesTheCompanyAsItWas()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string dom = Site.Unique("longa");
            int id = NewCompany(site, a, dom, "Antiga " + dom);
            site.Get("empresascad.aspx?object=empresas&op=edit&id=" + id);
            site.Post(F + "txtRazaoSocial", "Comercio de Produtos Alimenticios do Nordeste e do Norte Ltda", // longer than the column
                F + "txtEmail", dom + "@filial.example", F + "txtTelefone1", "1932105000", F + "ddlSublocadoDe", a.Empresa.ToString(), F + "chkAtivo", "on");
            // The row with the highest version is still active (disabled 0), so the refused save
            // neither disabled the old row nor replaced it.
            Assert.Equal(0, Convert.ToInt32(Site.Scalar("select disabled from empresas where id = @arg1 order by version desc limit 1", id)));
            site.Get("empresaslist.aspx");
            // The list still shows the name from before the edit.
            Assert.Contains("Antiga " + dom, site.Html);
        }

        [Fact]
        public void EmptyNameIsRefusedWithItsMessage()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string dom = Site.Unique("semnome");
            site.Get("empresascad.aspx?object=empresas&op=novo");
            // txtRazaoSocial is empty and every other required field is filled, so the refusal can
            // only come from the name.
            site.Post(F + "txtRazaoSocial", "", F + "txtNomeFantasia", dom, F + "txtCNPJ", Site.Unique("2"),
                F + "txtEmail", dom + "@filial.example", F + "txtTelefone1", "1932105000", F + "ddlSublocadoDe", a.Empresa.ToString());
            Assert.Contains("Razão social inválida. Empresa não salva!", site.Html);
            // The domain was never stored, so no row at all was written.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from empresas where dominio = @arg1", dom)));
        }

        [Fact]
        public void ListShowsTheTreesCompaniesAndSearchNarrowsIt()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string one = Site.Unique("alfa"), two = Site.Unique("beta");
            NewCompany(site, a, one, "Alfa " + one);
            NewCompany(site, a, two, "Beta " + two);
            site.Get("empresaslist.aspx");
            Assert.Contains("Alfa " + one, site.Html);
            Assert.Contains("Beta " + two, site.Html);
            // An image button click is posted as its .x and .y click coordinates. Any values
            // select it.
            site.Post(F + "txtPesquisa", one, F + "ImageButton1.x", "1", F + "ImageButton1.y", "1");
            // The search redirects with the term in the query as filter, and only matching
            // companies remain listed.
            Assert.Contains("filter=" + one, site.Url.Query);
            Assert.Contains("Alfa " + one, site.Html);
            Assert.DoesNotContain("Beta " + two, site.Html);
        }

        [Fact]
        public void EditSavesTheChangedName()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("edit"));
            site.Get("empresaslist.aspx");
            site.PostEvent("ctl00$ContentPlaceHolder1$dgvRegistros", "Edit$1"); // row 0 is the admin's own company
            Assert.Contains("op=edit&id=" + id, site.Url.Query);
            // The edit page must carry both the submitform script and the link that calls it.
            Assert.Contains("function submitform()", site.Html);
            Assert.Contains("javascript:submitform()", site.Html);
            // The stored email is sent back unchanged, so only the name and the phone differ from
            // the saved record.
            site.Post(F + "txtRazaoSocial", "Nome Alterado Ltda", F + "txtEmail", Convert.ToString(Site.Latest("email", id)),
                F + "txtTelefone1", "1932105001", F + "ddlSublocadoDe", a.Empresa.ToString(), F + "chkAtivo", "on");
            // A successful edit returns to the view page of the same id.
            Assert.Contains("op=view&id=" + id, site.Url.Query);
            Assert.Contains("Nome Alterado Ltda", site.Html);
            Assert.Equal("Nome Alterado Ltda", Site.Latest("razao", id));
        }

        [Fact]
        public void DeleteConfirmedTakesItOutOfTheList()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string dom = Site.Unique("apagar");
            int id = NewCompany(site, a, dom, "Apagar " + dom);
            site.Get("empresascad.aspx?object=empresas&op=delete&id=" + id);
            // The page holds the confirmation link HTML-encoded (& as &amp;), so it is decoded
            // before the search.
            Assert.Contains("&Op=confirmaexclusao", System.Net.WebUtility.HtmlDecode(site.Html));
            // Following the confirmation link deletes the company and redirects to the list.
            site.Get("empresascad.aspx?object=empresas&id=" + id + "&Op=confirmaexclusao");
            Assert.EndsWith("empresaslist.aspx", site.Url.AbsolutePath);
            Assert.DoesNotContain("Apagar " + dom, site.Html);
            // The record is kept and marked with disabled 3 rather than removed, which is why the
            // list no longer shows it.
            Assert.Equal(3, Convert.ToInt32(Site.Latest("disabled", id)));
        }

        [Fact]
        public void ContactLogEntryIsShownInItsPrint()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("contato"));
            // The & in the note checks that the log page and its print both HTML-encode what was
            // typed.
            string note = "Ligamos & falamos com o gerente " + Site.Unique("n");
            site.Get("empresasacc.aspx?id=" + id);
            PostToWindowClose(site, F + "txtResumo", note);
            // Reloads the popup after it closed, because the note must show in the company's log.
            site.Get("empresasacc.aspx?id=" + id);
            Assert.Contains(System.Net.WebUtility.HtmlEncode(note), site.Html);
            site.Get("empresasaccprint.aspx?id=" + id);
            Assert.Contains(System.Net.WebUtility.HtmlEncode(note), site.Html);
            // The print also names the login of the operator who wrote the entry.
            Assert.Contains(a.Login, site.Html);
        }

        [Fact]
        public void PrintsShowTheListAndTheRecord()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string dom = Site.Unique("impr");
            int id = NewCompany(site, a, dom, "Impressa " + dom);
            site.Get("empresaslistprint.aspx");
            // The list print heads the page with the account's company in an h1 and gives each
            // company below it an h3.
            Assert.Contains("<h1>Empresa de Teste Ltda</h1>", site.Html);
            Assert.Contains("<h3>Impressa " + dom + "</h3>", site.Html);
            site.Get("empresasprint.aspx?id=" + id);
            Assert.Contains("Impressa " + dom, site.Html);
            Assert.Contains(dom + "@filial.example", site.Html);
        }

        [Fact]
        public void SendMailFromTheRecordReachesTheCompany()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string dom = Site.Unique("mail");
            int id = NewCompany(site, a, dom);
            string email = dom + "@filial.example";
            // NewCompany leaves the client on the view page, which links to sendmail.aspx with the
            // company's address.
            Assert.Contains("sendmail.aspx?email=" + email, site.Html);
            site.Get("sendmail.aspx?email=" + email);
            site.Post(F + "txtTitulo", "Informativo " + dom, F + "txtMSG", "Nova tabela de juros " + dom, F + "btnSend", "Enviar");
            Assert.Contains("Email enviado com sucesso para " + email, site.Html);
            Assert.Contains("Nova tabela de juros " + dom, Site.LastMailTo(email));
            // In the raw stored mail the subject is a header line ending in CRLF.
            Assert.Contains("Subject: Informativo " + dom + "\r\n", Site.LastMailTo(email));
        }

        [Fact]
        public void DebitIsAddedToTheLedger()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("deb"));
            site.Get("financeiro_debito.aspx?id=" + id);
            // The amount uses a decimal comma, and the base date is yesterday in dd/MM/yyyy.
            site.Post(F + "txtTitulo", "Taxa de adesao & multa", F + "txtValor", "150,00", F + "txtDataBase", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), F + "btnConfirm", "Confirmar");
            site.Get("extratofinanceiro.aspx?object=empresas&op=extratofinanceiro&id=" + id);
            // The statement shows the title HTML-encoded and ends it with the | separator of its
            // columns.
            Assert.Contains("Taxa de adesao &amp; multa|", site.Html);
            Assert.Contains("Debito Presente: -150", site.Html);
        }

        [Fact]
        public void PaymentIsRecordedAndMovesTheDueDate()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("cred"));
            // A new company starts due 30 days from today. A payment made today moves that date to
            // today+31 and sets the last payment to today.
            Assert.Equal(DateTime.Today.AddDays(30), Convert.ToDateTime(Site.Latest("proximovencimento", id)).Date);
            site.Get("financeiro_credito.aspx?id=" + id);
            site.Post(F + "txtDocumento", "REC-1", F + "txtValor", "159,00", F + "txtDataBase", DateTime.Today.ToString("dd/MM/yyyy"), F + "btnConfirm", "Confirmar");
            Assert.Equal(DateTime.Today.AddDays(31), Convert.ToDateTime(Site.Latest("proximovencimento", id)).Date);
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Site.Latest("ultimopagamento", id)).Date);
            site.Get("extratofinanceiro.aspx?object=empresas&op=extratofinanceiro&id=" + id);
            // The statement lists the payment by its document number, along with the monthly plan
            // fee.
            Assert.Contains("Pagamento|REC-1", site.Html);
            Assert.Contains("Mensalidade plano", site.Html);
        }

        [Fact]
        public void OpeningTheAccountSetsPlanFirstDebitAndDueDate()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("conta"));
            site.Get("financeiro_criaconta.aspx?id=" + id);
            // Opens the account on plan 11 with a base date 10 days ago. The checks below expect
            // the next due date to be base+1, which is today-9.
            site.Post(F + "ddlPlano", "11", F + "txtDataBase", DateTime.Today.AddDays(-10).ToString("dd/MM/yyyy"), F + "Button1", "Confirmar");
            Assert.Equal(11, Convert.ToInt32(Site.Latest("plano", id)));
            Assert.Equal(DateTime.Today.AddDays(-9), Convert.ToDateTime(Site.Latest("proximovencimento", id)).Date);
            // Opening on plan 11 sets the admin's user limit to 3.
            Assert.Equal(3, Convert.ToInt32(Site.Scalar("select limiteusuarios from usuarios where empresa = @arg1 and login like 'admin%' and disabled = 0", id)));
            site.Get("extratofinanceiro.aspx?object=empresas&op=extratofinanceiro&id=" + id);
            // The plan's name is read from the database, and the page is decoded in case the name
            // holds encoded characters.
            Assert.Contains("Mensalidade plano " + Site.Scalar("select nome from planos where id = 11"), System.Net.WebUtility.HtmlDecode(site.Html));
        }

        [Fact]
        public void AddOnPlanIsRecordedWithItsDebit()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("adic"));
            site.Get("financeiro_addproduto.aspx?id=" + id);
            site.Post(F + "ddlPlano", "12", F + "txtDataBase", DateTime.Today.ToString("dd/MM/yyyy"), F + "Button1", "Confirmar");
            // Exactly one add-on row for plan 12 must exist, so a double insert would fail here.
            Assert.Equal(1L, Convert.ToInt64(Site.Scalar("select count(*) from produtosadicionais where empresa = @arg1 and plano = 12", id)));
            site.Get("extratofinanceiro.aspx?object=empresas&op=extratofinanceiro&id=" + id);
            Assert.Contains("Mensalidade plano adicional", site.Html);
        }

        [Fact]
        public void PlusIsAddedOnlyWithTheCodesPassword()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewCompany(site, a, Site.Unique("plus"));
            site.Get("plusadd.aspx?id=" + id);
            // A wrong password saves nothing and redirects to ops.aspx, with the message escaped
            // in the query.
            site.Post(F + "txtPagamento", "5", F + "txtSenha", "errada", F + "btnExecutar", "Executar");
            Assert.Contains("ops.aspx", site.Url.AbsolutePath);
            Assert.Contains("senha invalida", Uri.UnescapeDataString(site.Url.Query));
            // plus stays 0 after the refused attempt.
            Assert.Equal(0, Convert.ToInt32(Site.Latest("plus", id)));

            // Reloads the form, because the refused post left the client on ops.aspx.
            site.Get("plusadd.aspx?id=" + id);
            PostToWindowClose(site, F + "txtPagamento", "5", F + "txtSenha", "SENHA_PLACEHOLDER", F + "btnExecutar", "Executar");
            // With the right password, the response starts with the saved message, and
            // PostToWindowClose already checked that it closes the window.
            Assert.StartsWith("Operação salva", site.Html);
            Assert.Equal(5, Convert.ToInt32(Site.Latest("plus", id)));
        }
    }
}
