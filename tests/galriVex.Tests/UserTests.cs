/*
 * Tests user administration through a signed-in company admin: creating, listing, editing,
 * disabling, deleting and printing users, and changing or recovering passwords. Each test makes
 * its own account with Account.NewActive and its own logins with Site.Unique, so tests do not
 * share records. Each one drives the pages through Site post-backs, then checks both the rendered
 * HTML and the usuarios table. NewUser requires the redirect to op=view&id= and returns that id
 * for later edit, delete and print URLs. Stored logins are looked up as login + "@" + the
 * account's Title.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace galriVex.Tests
{
    public class UserTests
    {
        /// <summary>
        /// The UniqueID prefix of content controls, so F + "txtUser" is the field name as the
        /// browser posts it.
        /// </summary>
        const string F = "ctl00$ContentPlaceHolder1$";

        /// <summary>Posts usuarioscad.aspx?op=novo for a user of the admin's own company; the site is left on the answer.</summary>
        static void PostNewUser(Site site, Account a, string login, string name = "Vendedor de Teste", string children = "0", string email = null)
        {
            // The form is fetched first so that Post picks up this page's hidden fields and form
            // action.
            site.Get("usuarioscad.aspx?object=usuarios&op=novo");
            site.Post(F + "txtUser", name, F + "txtEmail", email ?? login + "@vendas.example", F + "txtLogin", login,
                F + "txtSenha", "senha123", F + "ddlEmpresas", a.Empresa.ToString(), F + "ddlGrupo", "5",
                F + "txtLimiteUsuariosFilhos", children, F + "chkAtivo", "on");
        }

        static int NewUser(Site site, Account a, string login, string name = "Vendedor de Teste", string children = "0")
        {
            PostNewUser(site, a, login, name, children);
            // Success is judged only by the redirect to op=view, and the new user's id is parsed
            // from that query.
            Match m = Regex.Match(site.Url.Query, "op=view&id=(\\d+)");
            Assert.True(m.Success, site.Url.ToString());
            return int.Parse(m.Groups[1].Value);
        }

        [Fact]
        public void ListOffersNovoWhileALicenceRemainsThenTheUpgradeLink()
        {
            var a = Account.NewActive(); // five user licences
            var site = a.SignIn();
            NewUser(site, a, Site.Unique("chefe"), "Chefe de Vendas", "3"); // takes 1 + 3
            site.Get("usuarioslist.aspx");
            // After the chief is created, the list still links to the new-user form and not to
            // contato.aspx.
            Assert.Contains("usuarioscad.aspx?object=usuarios&op=novo", site.Html);
            Assert.DoesNotContain("contato.aspx", site.Html);
            site.Get("usuarioscad.aspx?object=usuarios&op=novo");
            Assert.Contains("máximo 0", site.Html);
            Assert.Contains("javascript:submitform()", site.Html);
            NewUser(site, a, Site.Unique("vend"));
            site.Get("usuarioslist.aspx");
            Assert.Contains(a.Login, site.Html);
            Assert.Contains("Chefe de Vendas", site.Html);
            // After the second user, the list shows a link to contato.aspx and no longer offers
            // op=novo.
            Assert.Contains("<a href=\"contato.aspx\">", site.Html);
            Assert.DoesNotContain("op=novo", site.Html);
        }

        [Fact]
        public void NewUserOnceNoLicenceIsLeftIsRefused()
        {
            var a = Account.NewActive("10");
            var site = a.SignIn();
            NewUser(site, a, Site.Unique("vend"));
            string login = Site.Unique("extra");
            // This second create must be refused: the site lands on ops.aspx with the licence
            // message.
            PostNewUser(site, a, login);
            Assert.EndsWith("ops.aspx", site.Url.AbsolutePath);
            Assert.Contains("Compre mais licensas para continuar adicionando", site.Html);
            // The pattern is login + "%" because stored logins carry the "@" + Title suffix; a
            // count of 0 shows nothing was saved.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from usuarios where login like @arg1", login + "%")));
        }

        [Fact]
        public void NewUserIsSavedUnderTheCompanysDomain()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(site, a, login, "Maria Vendedora");
            Assert.Contains("Maria Vendedora", site.Html);
            // The stored login is login + "@" + Title, and the active row has disabled = 0.
            Assert.Equal(id, Convert.ToInt32(Site.Scalar("select id from usuarios where login = @arg1 and disabled = 0", login + "@" + a.Title)));
            Assert.Equal(a.Empresa, Convert.ToInt32(Site.Scalar("select empresa from usuarios where id = @arg1", id)));
        }

        [Fact]
        public void EditSavesTheChangedName()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(site, a, login);
            site.Get("usuarioslist.aspx");
            // The grid's Edit command redirects to the edit form for the new user's id.
            site.PostEvent("ctl00$ContentPlaceHolder1$dgvRegistros", "Edit$1"); // row 0 is the admin
            Assert.Contains("op=edit&id=" + id, site.Url.Query);
            Assert.Contains("javascript:submitform()", site.Html);
            // The password field is left out of the edit post.
            site.Post(F + "txtUser", "Nome Alterado", F + "txtEmail", login + "@vendas.example", F + "txtLogin", login,
                F + "ddlEmpresas", a.Empresa.ToString(), F + "ddlGrupo", "5", F + "chkAtivo", "on");
            Assert.Contains("op=view&id=" + id, site.Url.Query);
            Assert.Contains("Nome Alterado", site.Html);
            Assert.Equal("Nome Alterado", Site.Scalar("select nome from usuarios where id = @arg1 and disabled = 0", id));
        }

        [Fact]
        public void NewUserWithATakenLoginIsRefused()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            NewUser(site, a, login);
            // Only the login repeats; the email differs, so the refusal can come only from the
            // login clash.
            PostNewUser(site, a, login, "Outro Vendedor", email: "outro." + login + "@vendas.example");
            Assert.Contains("Já existe este título de empresa em nossas bases", site.Html);
            // The count uses distinct ids because one user can have several version rows.
            Assert.Equal(1L, Convert.ToInt64(Site.Scalar("select count(distinct id) from usuarios where login = @arg1", login + "@" + a.Title)));
        }

        [Fact]
        public void UncheckedActiveBoxDisablesTheUserWhomTheSearchOfDisabledOnesFinds()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(site, a, login, "Vendedor Desligado");
            site.Get("usuarioscad.aspx?object=usuarios&op=edit&id=" + id);
            site.Post(F + "txtUser", "Vendedor Desligado", F + "txtEmail", login + "@vendas.example", F + "txtLogin", login,
                F + "ddlEmpresas", a.Empresa.ToString(), F + "ddlGrupo", "5"); // the unchecked box is not sent
            // The newest version row must hold disabled = 1, and signing in as that user is then
            // rejected.
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select disabled from usuarios where id = @arg1 order by version desc limit 1", id)));
            Assert.Contains("Usuário ou senha não conferem", Account.SignIn(login + "@" + a.Title, "senha123").Html);

            site.Get("usuarioslist.aspx");
            // The search button is taken as the first image input in the content area.
            string search = Regex.Match(site.Html, "<input type=\"image\" name=\"(ctl00\\$ContentPlaceHolder1\\$[^\"]+)\"").Groups[1].Value;
            // An image button's click is posted as name.x and name.y coordinates. Checking
            // chkDisableds includes disabled users, and the search redirects with showall=true.
            site.Post(F + "txtPesquisa", login, F + "chkDisableds", "on", search + ".x", "1", search + ".y", "1");
            Assert.Contains("showall=true", site.Url.Query);
            Assert.Contains("Vendedor Desligado", site.Html);
        }

        [Fact]
        public void MasterShowsTheUsersNameAsText()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            NewUser(site, a, login, "Vendas \"Norte\" & Sul");
            var user = Account.SignIn(login + "@" + a.Title, "senha123");
            // A name with quotes and an ampersand must come back HTML-encoded in the title
            // attribute, with the full login as the link text.
            Assert.Contains("title=\"Vendas &quot;Norte&quot; &amp; Sul\">" + login + "@" + a.Title + "</a>", user.Html);
        }

        [Fact]
        public void DeleteConfirmedTakesTheUserOutOfTheList()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            int id = NewUser(site, a, Site.Unique("vend"), "Usuario Apagado");
            site.Get("usuarioscad.aspx?object=usuarios&op=delete&id=" + id);
            Assert.Contains("op=confirmaexclusao", site.Html);
            // Confirming by GET redirects to the list. The row is kept with disabled = 3 rather
            // than removed.
            site.Get("usuarioscad.aspx?object=usuarios&id=" + id + "&op=confirmaexclusao");
            Assert.EndsWith("usuarioslist.aspx", site.Url.AbsolutePath);
            Assert.DoesNotContain("Usuario Apagado", site.Html);
            Assert.Equal(3, Convert.ToInt32(Site.Scalar("select disabled from usuarios where id = @arg1 order by version desc limit 1", id)));
        }

        [Fact]
        public void PrintsShowTheListAndTheRecord()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(site, a, login, "Joana Impressa");
            site.Get("usuarioslistprint.aspx");
            Assert.Contains("Joana Impressa", site.Html);
            Assert.Contains(login + "@" + a.Title, site.Html);
            site.Get("usuariosprint.aspx?id=" + id);
            Assert.Contains("Joana Impressa", site.Html);
            Assert.Contains(login + "@vendas.example", site.Html);
        }

        [Fact]
        public void ChangedKeyLetsTheUserSignIn()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(site, a, login);
            // After creation, the view page links to the change-key page for this id.
            Assert.Contains("changekey.aspx?object=usuarios&id=" + id, site.Html);
            site.Get("changekey.aspx?object=usuarios&id=" + id + "&op=changekey");
            site.Post(F + "txtSenha", "trocada99", F + "txtConfirmarSenha", "trocada99", F + "btnTrocarSenha", "Alterar");
            Assert.Contains("Senha alterada", site.Html);
            var user = Account.SignIn(login + "@" + a.Title, "trocada99");
            Assert.Contains("Desconectar", user.Html);
        }

        [Fact]
        public void ForgottenPasswordIsMailedToTheUser()
        {
            var a = Account.NewActive();
            var admin = a.SignIn();
            string login = Site.Unique("vend");
            int id = NewUser(admin, a, login);
            admin.Get("changekey.aspx?object=usuarios&id=" + id + "&op=changekey"); // a saved record has an older version too
            // The password is set here so the recovery mail can be checked for a known value.
            admin.Post(F + "txtSenha", "lembrar77", F + "txtConfirmarSenha", "lembrar77", F + "btnTrocarSenha", "Alterar");
            // A new Site has no cookies, so the recovery page is used without being signed in.
            var site = new Site();
            site.Get("givemethecontrol.aspx");
            site.Post(F + "txtEmail", login + "@vendas.example", F + "recuperar", "Enviar");
            Assert.Contains("Verifique sua caixa de entrada!", site.Html);
            // The mail is read from the pickup folder, decoded, by matching the user's email
            // address.
            Assert.Contains("Sua senha é <b>lembrar77</b>", Site.LastMailTo(login + "@vendas.example"));
        }

        [Fact]
        public void MasterBoxChangesTheOwnPassword()
        {
            var a = Account.NewActive();
            var site = a.SignIn();
            Assert.Contains("javascript:ShowChangeKey()", site.Html);
            // The master page's change-key box uses ctl00$ names, not the content prefix F.
            site.Post("ctl00$txtSenhaAtual", a.Password, "ctl00$txtNovaSenha", "novasenha1", "ctl00$txtConfirmarSenha", "novasenha1", "ctl00$btnOk", "Alterar");
            // The admin signs out before the old and the new passwords are tried in fresh
            // sessions.
            site.Get("Default.aspx?desconectar=-1");
            Assert.Contains("Usuário ou senha não conferem", Account.SignIn(a.Login, a.Password).Html);
            Assert.Contains("Desconectar", Account.SignIn(a.Login, "novasenha1").Html);
        }
    }
}
