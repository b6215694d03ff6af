/*
 * Drives the Mailing "Automático" walk as a signed-in trial account and checks which seeded client
 * the express record serves, how the remaining-consultations counter moves and what is logged.
 * Each test first inserts its own rows (cities, banks, clients) straight into the campaign
 * catalogs, with Site.Unique names and random ids so they can be told apart from rows already
 * there. It then follows the pages by scraping links, frames and top-window moves out of the
 * returned HTML with the small regex helpers. Finally it reads the per-client counters back with
 * Served and Logged. Seeding must come before the walk, because the record picks its client when
 * that page is requested.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace galriVex.Tests
{
    /// <summary>Mailing › Automático: atendimentocliente → mapp → regiao → idade → bancos → clientescad?op=express.</summary>
    public class CampaignTests
    {
        /// <summary>
        /// One generator shared by NewId and the Client field initializers.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// Nine-digit id from 100000000 to 999999998, since Next's upper bound is exclusive. It is
        /// used for matriculas, banks and city ids, and is distinct from earlier rows only by
        /// chance.
        /// </summary>
        static int NewId()
        {
            return random.Next(100000000, 999999999);
        }

        /// <summary>The first link of the page whose address starts with this text, decoded.</summary>
        static string Href(Site site, string start)
        {
            // Regex.Escape keeps the '?' and '.' in start literal. The captured href is
            // HTML-decoded, so an "&amp;" in the markup becomes "&" before the address is
            // requested.
            Match m = Regex.Match(site.Html, "href\\s*=\\s*\"(" + Regex.Escape(start) + "[^\"]*)\"");
            Assert.True(m.Success, "no link " + start);
            return HttpUtility.HtmlDecode(m.Groups[1].Value);
        }

        /// <summary>Where mapp.aspx's body onLoad moves the top window.</summary>
        static string TopLocation(Site site)
        {
            // Gives an empty string when the page has no such onLoad, which the caller's following
            // Get or Assert.Equal then shows up.
            return Regex.Match(site.Html, "<body onLoad=\"javascript:top\\.location='([^']*)'\">").Groups[1].Value;
        }

        static string Iframe(Site site)
        {
            // The src of the first iframe on the page, not decoded, or empty when there is none.
            return Regex.Match(site.Html, "<iframe [^>]*src=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>From the menu to the state's page: Automático, the convênio, its map and the state. Where wholeCountry is given,
        /// the map's "Todo o Brasil" button is tried first and must move the top window there.</summary>
        static void FromMenuToState(Site site, string convenio, string uf, string wholeCountry = null)
        {
            // The walk starts from whatever page the site is on, so the menu link must be there,
            // as it is right after SignIn.
            site.Get(Href(site, "atendimentocliente.aspx"));
            site.Get(Href(site, "atendimentocliente.aspx?op=getuf&convenio=" + convenio));
            // The convênio's page must embed its map in a frame. The frame's src is then requested
            // directly.
            Assert.Contains("<iframe frameborder=\"0\"", site.Html);
            string map = Iframe(site);
            // The post leaves the site on the button's answer, so the map is fetched again
            // afterwards before a state is picked.
            if (wholeCountry != null)
            {
                site.Get(map);
                site.Post("btnXX", "Todo o Brasil");
                Assert.Equal(wholeCountry, TopLocation(site));
            }
            site.Get(map);
            // The state's link on the map only renders a page that moves the top window, so that
            // target is followed to reach the state's page.
            site.Get(Href(site, "mapp.aspx?uf=" + uf));
            site.Get(TopLocation(site));
        }

        static string Here(Site site)
        {
            // The current address with the leading slash dropped and percent-escapes undone, so it
            // can be compared with plain concatenated query strings. For example,
            // "/idade.aspx?cidade=Vila%20X" becomes "idade.aspx?cidade=Vila X".
            return Uri.UnescapeDataString(site.Url.PathAndQuery.TrimStart('/'));
        }

        static string Hidden(Site site, string id)
        {
            // The value of a hidden field found by its rendered id, which carries the
            // ctl00_ContentPlaceHolder1_ prefix. The pattern needs id to come before value in the
            // tag, and the value is HTML-decoded.
            return HttpUtility.HtmlDecode(Regex.Match(site.Html, "id=\"ctl00_ContentPlaceHolder1_" + id + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
        }

        static string Left(Site site)
        {
            // The remaining-consultations figure shown on the record, as text, possibly negative.
            // It is empty when the block is missing.
            return Regex.Match(site.Html, "Consultas restantes</h4></div><div><h1>(-?\\d+)</h1>").Groups[1].Value;
        }

        /// <summary>The record serves one of the two clients first and "Próximo cliente" the other, each taking one consultation.</summary>
        static void ServesInTurn(Site site, Client a, Client b)
        {
            // Which of the two is served first is not fixed, so the test only requires that the
            // next client is the other one.
            string first = site.Text("txtNome");
            Assert.Contains(first, new[] { a.Nome, b.Nome });
            Assert.Equal("9", Left(site));
            site.Post("ctl00$ContentPlaceHolder1$Button4", "Próximo cliente");
            Assert.Equal(first == a.Nome ? b.Nome : a.Nome, site.Text("txtNome"));
            Assert.Equal("8", Left(site));
        }

        static int UserId(Account a)
        {
            // Only the account's active user row is taken (disabled = 0).
            return Convert.ToInt32(Site.Scalar("select id from usuarios where login = @arg1 and disabled = 0", a.Login));
        }

        class Client
        {
            /// <summary>
            /// Cpf is always 11 digits and has no computed check digits. It is 10000000000 plus a
            /// nine-digit number times ten plus a final digit. For example, 123456789 and 7 give
            /// 10000000000 + 1234567890 + 7 = 11234567897. The * 10L keeps the sum in long.
            /// </summary>
            public long Cpf = 10000000000L + random.Next(100000000, 999999999) * 10L + random.Next(10), Matricula = NewId();
            public string Nome = Site.Unique("CLIENTE CAMPANHA ");
        }

        /// <summary>A client of the convenio's campaign, in the name index.</summary>
        static Client NewClient(int convenio)
        {
            var c = new Client();
            // Every campaign client also gets a row in the name index under its convenio code,
            // which the record reads its name from in these tests.
            Site.Execute("appdb13", "insert into nomes (cpf, matricula, nome, convenio) values (@arg1, @arg2, @arg3, @arg4)", c.Cpf, c.Matricula, c.Nome, convenio);
            return c;
        }

        /// <summary>
        /// INSS client (convenio 1) in state AC, with the given city, consignável flag, nascimento
        /// and starting atendido count.
        /// </summary>
        static Client Inss(string cidade, int consignavel, int nascimento, int atendido)
        {
            var c = NewClient(1);
            // campanhainss keeps the CPF split in two: c.Cpf / 100 for the leading nine digits and
            // c.Cpf % 100 for the last two. For example, 11234567897 is stored as 112345678 and
            // 97.
            Site.Execute("appdb05", "insert into campanhainss (cpfnu, cpfdv, matricula, telefone, uf, cidade, consignavel, nascimento, arquivos, atendido) values (@arg1, @arg2, @arg3, 11987654321, 'AC', @arg4, @arg5, @arg6, 1, @arg7)",
                c.Cpf / 100, c.Cpf % 100, c.Matricula, cidade, consignavel, nascimento, atendido);
            return c;
        }

        /// <summary>
        /// SIAPE client (convenio 5) registered in RS with no attendances. Its campaign row ties it
        /// to a city id (local), a bank, and given phone and appearance counts.
        /// </summary>
        static Client Siape(int local, int banco, int telefones, int aparicoes)
        {
            var c = NewClient(5);
            Site.Execute("appdb08", "insert into matriculas (cpf, matricula, uf, atendimentos) values (@arg1, @arg2, 'RS', 0)", c.Cpf, c.Matricula);
            Site.Execute("appdb15", "insert into campanha (matricula, banco, ano, local, regiao, telefones, aparicoes) values (@arg1, @arg2, 70, @arg3, 0, @arg4, @arg5)", c.Matricula, banco, local, telefones, aparicoes);
            return c;
        }

        /// <summary>A Marinha (appdb10) or Aeronáutica (appdb09) client with a debt ending in prazo (MMYY), served less than any other.</summary>
        static Client Military(string catalog, int convenio, string prazo)
        {
            var c = NewClient(convenio);
            // least is the catalog's smallest atendimentos, capped at 0, and the new row gets one
            // less. For example, an existing minimum of -3 gives -4, and an empty table gives -1.
            // A second call therefore puts its client below the first.
            int least = Convert.ToInt32(Site.ScalarIn(catalog, "select least(0, coalesce(min(atendimentos), 0)) from matriculas"));
            Site.Execute(catalog, "insert into matriculas (cpf, matricula, atendimentos) values (@arg1, @arg2, @arg3)", c.Cpf, c.Matricula, least - 1);
            Site.Execute(catalog, "insert into dividas (matricula, prazo) values (@arg1, @arg2)", c.Matricula, prazo);
            return c;
        }

        static int Served(string catalog, string sql, Client c)
        {
            // Reads one integer counter for the client's matricula with the given SQL, in the
            // given catalog.
            return Convert.ToInt32(Site.ScalarIn(catalog, sql, c.Matricula));
        }

        static int Logged(int usuario, params Client[] cs)
        {
            int n = 0;
            // Sums, over the given clients, the logcampanha rows that this user wrote for each
            // matricula.
            foreach (var c in cs) n += Convert.ToInt32(Site.Scalar("select count(*) from logcampanha where matricula = @arg1 and usuario = @arg2", c.Matricula, usuario));
            return n;
        }

        [Fact]
        public void RegiaoListsTheStatesCitiesAndTodoOEstado()
        {
            string capital = Site.Unique("Capital "), cidade = Site.Unique("Vila "), fechada = Site.Unique("Fechada ");
            // Three AC cities: a capital, an ordinary city and a disabled one. Only the first two
            // may be listed, the capital under h3 and the other in a div.
            Site.Execute("appdb06", "insert into cidades (cidade, capital, disabled, uf) values (@arg1, 1, 0, 'AC'), (@arg2, 0, 0, 'AC'), (@arg3, 0, 1, 'AC')", capital, cidade, fechada);
            var site = Account.NewActive().SignIn();
            site.Get("regiao.aspx?uf=AC&convenio=1");
            Assert.Contains("<h3><a href = \"idade.aspx?uf=AC&convenio=1&cidade=" + capital + "\">" + capital + "</a></h3>", site.Html);
            Assert.Contains("<div><a href = \"idade.aspx?uf=AC&convenio=1&cidade=" + cidade + "\">" + cidade + "</a></div>", site.Html);
            Assert.DoesNotContain(fechada, site.Html);
            site.Post("ctl00$ContentPlaceHolder1$btntodoEstado", "Todo o estado");
            Assert.Equal("idade.aspx?uf=AC&convenio=1&cidade=&regiao=", Here(site));
        }

        [Fact]
        public void SiapeRegiaoCountsTheDebtsOfTheMainCitiesAndShowsAllOnRequest()
        {
            int grande = NewId(), pequena = NewId();
            string nomeGrande = Site.Unique("Grande "), nomePequena = Site.Unique("Pequena ");
            // Two RS cities with 700 and 50 aparicoes. Only the 700 one appears among the main
            // cities, and both appear after "Exibir todas".
            Site.Execute("appdb15", "insert into cidades (id, cidade, capital, aparicoes, uf) values (@arg1, @arg2, 0, 700, 'RS'), (@arg3, @arg4, 0, 50, 'RS')", grande, nomeGrande, pequena, nomePequena);
            Site.Execute("appdb15", "insert into ufs (id, uf) select coalesce(max(id), 0) + 1, 'RS' from ufs where not exists (select 1 from ufs where uf = 'RS')");
            int rs = Convert.ToInt32(Site.ScalarIn("appdb15", "select id from ufs where uf = 'RS' limit 1"));
            var site = Account.NewActive().SignIn();
            site.Get("regiao.aspx?uf=RS&convenio=5");
            Assert.Contains("<a href = \"idade.aspx?uf=RS&convenio=5&cidade=" + nomeGrande + "&localidade=" + grande + "\">" + nomeGrande + " ( 700 dívidas )</a>", site.Html);
            Assert.DoesNotContain(nomePequena, site.Html);
            Assert.Contains("&convenio=5\">Exibir todas as cidades de RS</a>", site.Html);
            site.Get(Href(site, "regiao.aspx?op=all&uf=RS&convenio=5"));
            Assert.Contains("<a href = \"idade.aspx?uf=RS&convenio=5&cidade=" + nomePequena + "&localidade=" + pequena + "\">" + nomePequena + " ( 50 dívidas )</a>", site.Html);
            Assert.Contains(nomeGrande, site.Html);
            Assert.Contains("<a href=\"regiao.aspx?uf=RS&convenio=5\">Voltar a exibir apenas as principais cidades</a>", site.Html);
            site.Post("ctl00$ContentPlaceHolder1$btntodoEstado", "Todo o estado");
            Assert.Equal("idade.aspx?uf=RS&convenio=5&cidade=&regiao=" + rs, Here(site));
        }

        [Fact]
        public void InssWalkFromStateToBankServesTheLeastServedMatchingClientsInTurnThenASiapeWalkServesItsOwn()
        {
            string cidade = Site.Unique("Sao Vicente ");
            Site.Execute("appdb06", "insert into cidades (cidade, capital, disabled, uf) values (@arg1, 0, 0, 'AC')", cidade);
            int bancoInss = NewId(), outroBanco = NewId();
            Site.Execute("appdb06", "insert into bancos (id, version, nome, codigoinss) values (@arg1, 1, @arg2, 341), (@arg3, 1, @arg4, 0)", bancoInss, Site.Unique("Banco INSS "), outroBanco, Site.Unique("Banco "));
            // a and b should match the filter. mais matches but has already been served 5 times,
            // naoConsignavel fails the consignáveis box, and jovem is too young for a minimum age
            // of 30.
            Client a = Inss(cidade, 1, 19700101, 0), b = Inss(cidade, 1, 19620505, 0), mais = Inss(cidade, 1, 19700101, 5),
                naoConsignavel = Inss(cidade, 0, 19700101, 0), jovem = Inss(cidade, 1, 20000101, 0);
            var account = Account.NewActive();
            var site = account.SignIn();
            FromMenuToState(site, "inss", "AC", "idade.aspx?uf=XX&convenio=1");
            site.Get(Href(site, "idade.aspx?uf=AC&convenio=1&cidade=" + cidade));
            site.Post("ctl00$ContentPlaceHolder1$ddlIdadeMinima", "30", "ctl00$ContentPlaceHolder1$ddlIdadeMaxima", "65",
                "ctl00$ContentPlaceHolder1$chkConsignaveis", "on", "ctl00$ContentPlaceHolder1$btnExecute", "Escolher banco");
            // Only banks with a nonzero codigoinss are offered: bancoInss (341) is listed and
            // outroBanco (0) is not.
            Assert.Contains("<option value=\"" + bancoInss + "\">", site.Html);
            Assert.DoesNotContain("<option value=\"" + outroBanco + "\">", site.Html);
            // With "rdrNao" and bank 0, the express address carries banco=0, and porcentagem loses
            // its '%'.
            site.Post("ctl00$ContentPlaceHolder1$temEmprestimo", "rdrNao", "ctl00$ContentPlaceHolder1$ddlBanco", "0",
                "ctl00$ContentPlaceHolder1$ddlPorcentagem", "30%", "ctl00$ContentPlaceHolder1$btnExecute", "Vender");
            Assert.Equal("clientescad.aspx?op=express&uf=AC&cidade=" + cidade + "&idademinima=30&idademaxima=65&consignaveis=1&convenio=1&banco=0&porcentagem=30&localidade=&regiao=&telefones=0", Here(site));

            Assert.Equal(cidade, Hidden(site, "hdfCidade"));
            Assert.Contains("<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente", site.Html);
            ServesInTurn(site, a, b);

            string atendido = "select atendido from campanhainss where matricula = @arg1";
            // After the two records, only a and b have atendido raised by one. The other three
            // keep 5, 0 and 0.
            Assert.Equal(new[] { 1, 1, 5, 0, 0 }, new[] { a, b, mais, naoConsignavel, jovem }.Select(c => Served("appdb05", atendido, c)));
            Assert.Equal(2, Logged(UserId(account), a, b));

            // The same session then walks SIAPE. The new city id is unique, so siape is the only
            // client that can match there.
            int local = NewId();
            string santa = Site.Unique("Santa Rosa ");
            Site.Execute("appdb15", "insert into cidades (id, cidade, capital, aparicoes, uf) values (@arg1, @arg2, 1, 900, 'RS')", local, santa);
            Client siape = Siape(local, NewId(), 1, 0);
            FromMenuToState(site, "siape", "RS");
            site.Get(Href(site, "idade.aspx?uf=RS&convenio=5&cidade=" + santa + "&localidade=" + local));
            // "Vender agora" skips the bank page, so the express address has no banco or
            // porcentagem.
            site.Post("ctl00$ContentPlaceHolder1$ddlIdadeMaxima", "90", "ctl00$ContentPlaceHolder1$chkTelefones", "on", "ctl00$ContentPlaceHolder1$btnVender", "Vender agora");
            Assert.Equal("clientescad.aspx?op=express&uf=RS&cidade=" + santa + "&idademinima=0&idademaxima=90&consignaveis=0&convenio=5&localidade=" + local + "&regiao=&telefones=1", Here(site));
            Assert.Equal(siape.Nome, site.Text("txtNome"));
        }

        [Fact]
        public void SiapeWalkFromStateToBankServesTheLeastServedMatchingClientsInTurn()
        {
            int local = NewId(), banco = NewId(), outroBanco = NewId();
            string cidade = Site.Unique("Santa Maria ");
            Site.Execute("appdb15", "insert into cidades (id, cidade, capital, aparicoes, uf) values (@arg1, @arg2, 1, 900, 'RS')", local, cidade);
            Site.Execute("appdb15", "insert into bancos (id, version, nome, codigomarinha) values (@arg1, 1, @arg2, 1)", banco, Site.Unique("Banco "));
            Client a = Siape(local, banco, 1, 0), b = Siape(local, banco, 2, 0), mais = Siape(local, banco, 1, 4),
                semTelefone = Siape(local, banco, 0, 0), outro = Siape(local, outroBanco, 1, 0);
            var account = Account.NewActive();
            var site = account.SignIn();
            FromMenuToState(site, "siape", "RS");
            // The city is listed with its aparicoes count on RS's page, reached through the map.
            Assert.Contains(cidade + " ( 900 dívidas )", site.Html);
            site.Get(Href(site, "idade.aspx?uf=RS&convenio=5&cidade=" + cidade + "&localidade=" + local));
            site.Post("ctl00$ContentPlaceHolder1$ddlIdadeMinima", "30", "ctl00$ContentPlaceHolder1$ddlIdadeMaxima", "65",
                "ctl00$ContentPlaceHolder1$chkTelefones", "on", "ctl00$ContentPlaceHolder1$btnExecute", "Escolher banco");
            Assert.Contains("<option value=\"" + banco + "\">", site.Html);
            // "rdrYes" with this bank limits the record to clients of that bank, which rules out
            // outro. The phones box rules out semTelefone.
            site.Post("ctl00$ContentPlaceHolder1$temEmprestimo", "rdrYes", "ctl00$ContentPlaceHolder1$ddlBanco", banco.ToString(),
                "ctl00$ContentPlaceHolder1$ddlPorcentagem", "50%", "ctl00$ContentPlaceHolder1$btnExecute", "Vender");
            Assert.Equal("clientescad.aspx?op=express&uf=RS&cidade=" + cidade + "&idademinima=30&idademaxima=65&consignaveis=0&convenio=5&banco=" + banco + "&porcentagem=50&localidade=" + local + "&regiao=&telefones=1", Here(site));

            ServesInTurn(site, a, b);

            string aparicoes = "select aparicoes from campanha where matricula = @arg1";
            // Same check as the INSS walk, on SIAPE's aparicoes counter.
            Assert.Equal(new[] { 1, 1, 4, 0, 0 }, new[] { a, b, mais, semTelefone, outro }.Select(c => Served("appdb15", aparicoes, c)));
            Assert.Equal(2, Logged(UserId(account), a, b));

            site.Get("idade.aspx?uf=XX&convenio=siape"); // the convênio's text form, which shows the phones box too: it counts there as well
            site.Post("ctl00$ContentPlaceHolder1$chkTelefones", "on", "ctl00$ContentPlaceHolder1$btnExecute", "Escolher banco");
            // Posting without a city still goes on to bancos.aspx, carrying telefones=1.
            Assert.StartsWith("bancos.aspx?op=express&uf=XX&", Here(site));
            Assert.EndsWith("&convenio=siape&localidade=&regiao=&telefones=1", Here(site));
        }

        [Fact]
        public void MarinhaAndAeronauticaServeTheLeastServedClientWithADebtEndingSoon()
        {
            // The same check runs for both catalogs. Each pass uses a fresh account, so each
            // record is that account's first and shows 9.
            foreach (var m in new[] { new { Catalog = "appdb10", Convenio = 6, Link = "marinha" }, new { Catalog = "appdb09", Convenio = 2, Link = "aero" } })
            {
                // longe is created second and so has one fewer attendance than cliente (antes -
                // 1). cliente must still be served because its prazo ends sooner.
                Client cliente = Military(m.Catalog, m.Convenio, "1227"), longe = Military(m.Catalog, m.Convenio, "1250");
                int antes = Served(m.Catalog, "select atendimentos from matriculas where matricula = @arg1", cliente);
                var account = Account.NewActive();
                var site = account.SignIn();
                site.Get(Href(site, "atendimentocliente.aspx"));
                site.Get(Href(site, "atendimentocliente.aspx?op=getuf&convenio=" + m.Link));
                Assert.Equal(cliente.Nome, site.Text("txtNome"));
                // These convênios pick no state or city, and the hidden fields carry XX for both.
                Assert.Equal("XX", Hidden(site, "hdfUF"));
                Assert.Equal("XX", Hidden(site, "hdfCidade"));
                Assert.Equal("9", Left(site));
                Assert.Equal(antes + 1, Served(m.Catalog, "select atendimentos from matriculas where matricula = @arg1", cliente));
                // longe, though the least served, is left untouched.
                Assert.Equal(antes - 1, Served(m.Catalog, "select atendimentos from matriculas where matricula = @arg1", longe));
                Assert.Equal(1, Logged(UserId(account), cliente));
            }
        }

        [Fact]
        public void ExercitoStateServesTheLeastServedClientOfThatState()
        {
            // cliente (SP) gets least - 1 and outroEstado (RJ) gets least - 2. The RJ client is
            // the less served overall, but SP's record must still serve cliente, whose count rises
            // to least.
            int least = Convert.ToInt32(Site.ScalarIn("appdb07", "select least(0, coalesce(min(atendimentos), 0)) from matriculas"));
            Client cliente = NewClient(3), outroEstado = NewClient(3);
            Site.Execute("appdb07", "insert into matriculas (cpf, matricula, uf, atendimentos) values (@arg1, @arg2, 'SP', @arg3), (@arg4, @arg5, 'RJ', @arg6)",
                cliente.Cpf, cliente.Matricula, least - 1, outroEstado.Cpf, outroEstado.Matricula, least - 2);
            var account = Account.NewActive();
            var site = account.SignIn();
            FromMenuToState(site, "mex", "SP", "clientescad.aspx?op=express&uf=XX&convenio=3");
            Assert.Equal(cliente.Nome, site.Text("txtNome"));
            Assert.Equal(least, Served("appdb07", "select atendimentos from matriculas where matricula = @arg1", cliente));
            Assert.Equal(least - 2, Served("appdb07", "select atendimentos from matriculas where matricula = @arg1", outroEstado));
            Assert.Equal(1, Logged(UserId(account), cliente));
        }

        [Fact]
        public void FilterMatchingNoClientServesNoneAndShowsAnEmptyRecord()
        {
            string cidade = Site.Unique("Vazia ");
            // Born too early for the 30–65 range requested below, so no AC client of this city
            // matches.
            Client velho = Inss(cidade, 1, 19400101, 0);
            int local = NewId();
            Client outroBanco = Siape(local, NewId(), 1, 0);
            var site = Account.NewActive().SignIn();
            site.Get("clientescad.aspx?op=express&uf=AC&cidade=" + cidade + "&idademinima=30&idademaxima=65&consignaveis=1&convenio=1&banco=0&porcentagem=30&localidade=&regiao=&telefones=0");
            // The record opens with empty fields instead of failing.
            Assert.Equal("", site.Text("txtNome"));
            Assert.Equal("", site.Text("txtCPF"));
            Assert.Equal("9", Left(site));
            // The unmatched client's atendido stays 0.
            Assert.Equal(0, Served("appdb05", "select atendido from campanhainss where matricula = @arg1", velho));

            var account = Account.NewActive();
            site = account.SignIn();
            // A random bank id that no campaign row uses, so the SIAPE client of this city does
            // not match either.
            site.Get("clientescad.aspx?op=express&uf=RS&cidade=X&idademinima=0&idademaxima=0&consignaveis=0&convenio=5&banco=" + NewId() + "&porcentagem=30&localidade=" + local + "&regiao=&telefones=0");
            Assert.Equal("", site.Text("txtNome"));
            Assert.Equal("", site.Text("txtMatricula"));
            Assert.Equal("9", Left(site));
            Assert.Equal(0, Served("appdb15", "select aparicoes from campanha where matricula = @arg1", outroBanco));
            // Nothing is logged for this account when no client was served.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from logcampanha where usuario = @arg1", UserId(account))));

            site = Account.NewActive().SignIn(); // a state with no SIAPE registration
            site.Get("clientescad.aspx?op=express&uf=ZZ&convenio=5");
            Assert.Equal("", site.Text("txtNome"));
            Assert.Equal("9", Left(site));
        }
    }
}
