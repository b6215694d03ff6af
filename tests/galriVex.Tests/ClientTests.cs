/*
 * Exercises the client record pages against data seeded directly into the catalogs: search, record
 * view, margin and loans, post-it, coefficient, INSS Max, the detalhamento frame and call-back
 * scheduling. Outside-server data is supplied by appending lines to the stubs' people.tsv. NewCpf
 * produces CPFs with correct check digits. Client carries its CPF, a formatted form and the record
 * address used to open it. Each test signs in a freshly activated account and asserts on the
 * returned HTML or on rows read back.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace galriVex.Tests
{
    public class ClientTests
    {
        static readonly Random random = new Random();

        /// <summary>A new valid CPF (11 digits, check digits computed).</summary>
        static string NewCpf()
        {
            // First digit is 1–9, so the CPF never starts with 0. Eight more random digits make
            // nine.
            string s = (random.Next(1, 10)).ToString();
            while (s.Length < 9) s += random.Next(10);
            // Two check digits, for n = 9 and then n = 10. Digit i is weighted n + 1 - i, and the
            // check digit is 0 when sum % 11 < 2, otherwise 11 - sum % 11. For example, 111444777
            // gives sum 162, remainder 8, digit 3. Then 1114447773 gives 204, remainder 6, digit
            // 5, so the result is 11144477735.
            for (int n = 9; n < 11; n++)
            {
                int sum = 0;
                for (int i = 0; i < n; i++) sum += (s[i] - '0') * (n + 1 - i);
                // Appending an int to the string adds its decimal digit.
                s += sum % 11 < 2 ? 0 : 11 - sum % 11;
            }
            return s;
        }

        class Client
        {
            /// <summary>
            /// Matricula is "1" followed by nine digits, ten characters in all.
            /// </summary>
            public string Cpf = NewCpf(), Matricula = "1" + random.Next(100000000, 999999999), Nome = Site.Unique("CLIENTE TESTE ");
            /// <summary>
            /// Formats 11144477735 as 111.444.777-35.
            /// </summary>
            public string Formatted { get { return Cpf.Substring(0, 3) + "." + Cpf.Substring(3, 3) + "." + Cpf.Substring(6, 3) + "-" + Cpf.Substring(9); } }
            public string Record { get { return "clientescad.aspx?op=view&cpf=" + Cpf + "&matricula=" + Matricula + "&convenio=1"; } }
        }

        /// <summary>An INSS client in the name index and the INSS registrations.</summary>
        static Client NewInssClient()
        {
            var c = new Client();
            Site.Execute("appdb13", "insert into nomes (cpf, matricula, nome, convenio) values (@arg1, @arg2, @arg3, 1)", c.Cpf, c.Matricula, c.Nome);
            Site.Execute("appdb04", "insert into matriculas (cpf, matricula, nome, especie, nascimento) values (@arg1, @arg2, @arg3, '41', 520831)", c.Cpf, c.Matricula, c.Nome);
            return c;
        }

        /// <summary>Its payslip in the DataPrev cache: income 2.000,00 (as rubric 101 too, unless told otherwise), contribution
        /// 110,00 and a 250,00 loan, margin 317,00.</summary>
        static Client NewInssClientWithPayslip(bool incomeRubric = true)
        {
            var c = NewInssClient();
            // Pads every line of the pre block to 80 characters before its newline.
            string Row(string s) { return s.PadRight(80) + "\n"; }
            string html = "<html><body><pre>\n" + Row("NB <input name=\"NB\" value=\"" + c.Matricula + "\">" + c.Nome + " Situacao: ATIVO Ult.Atualiz: 05/06/2013")
                + Row("MR: 2.000,00 Valor Liquido") + Row("Cpt 05/2013 Periodo: 01/05/2013") + Row("OP 1 Vld 31/12/2013")
                + Row("Banco:00237 CEP: 01001-000 MACICA") + Row("|".PadRight(57) + "MACICA")
                + (incomeRubric ? Row("  101VALOR TOTAL DO MR      2.000,00  +") : "") + Row("  201CONTRIB. PREVID.         110,00  -")
                + Row("  216CONSIGNACAO EMPREST      250,00  -") + Row(" Val. Bruto") + "Liq. R$ 1.640,00   |\n</pre></body></html>";
            // Stored under today's year, month and day, keyed by the matricula.
            Site.Execute("appdb12", "insert into drv (ano, mes, dia, matricula, html) values (@arg1, @arg2, @arg3, @arg4, @arg5)",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, c.Matricula, html);
            return c;
        }

        /// <summary>A person of the outside servers' data file (stubs/OutsideServers/people.tsv) with the client's CPF and benefit.</summary>
        static void Person(Client c, string name, string gross, string rubrics, string phone, string bank)
        {
            // One tab-separated line per person. The rubrics field holds
            // code:value:sign:description entries separated by ';'.
            File.AppendAllText("/tmp/galrivex/stubs/people.tsv", string.Join("\t", c.Cpf, c.Matricula, name, "15/08/1952", "41", "ATIVO", gross,
                rubrics, phone, "RUA A", "1", "", "CENTRO", "01001000", "SAO PAULO", "SP", "F", bank) + "\n");
        }

        /// <summary>The master's search box, from the page the site is on.</summary>
        static void Search(Site site, string text)
        {
            // An image button is clicked by posting its .x and .y coordinates. The answer must
            // land on localizar.aspx.
            site.Post("ctl00$s", text, "ctl00$btnBuscaConsulta.x", "1", "ctl00$btnBuscaConsulta.y", "1");
            Assert.EndsWith("localizar.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void SearchByCpfAndByMatriculaListsTheClientAndViewOpensTheRecord()
        {
            var c = NewInssClient();
            var site = Account.NewActive().SignIn();
            Search(site, c.Matricula);
            Assert.Contains(c.Nome, site.Html);
            Search(site, c.Cpf);
            Assert.Contains("<td>" + c.Formatted + "</td><td>" + c.Matricula + "</td><td>" + c.Nome + "</td><td>INSS</td>", site.Html);
            // Fires the grid's View command on row 0, the first result.
            site.PostEvent("ctl00$ContentPlaceHolder1$dgvMais", "View$0");
            Assert.EndsWith("clientescad.aspx", site.Url.AbsolutePath);
            Assert.Equal(c.Nome, site.Text("txtNome"));
            Assert.Equal(c.Formatted, site.Text("txtCPF"));
            Assert.Equal("31/08/1952", site.Text("txtNascimento"));
        }

        [Fact]
        public void RecordShowsTheLoansAndTheMargin()
        {
            var c = NewInssClientWithPayslip();
            var site = Account.NewActive().SignIn();
            site.Get(c.Record);
            // The margin comes from the seeded payslip, and the 250,00 loan is listed as a row.
            Assert.Equal("317,00", site.Text("txtMargem"));
            Assert.Matches("<td>-</td><td>250,00</td>", site.Html);
            site.Get(NewInssClientWithPayslip(false).Record); // the margin is then worked out from the gross
            Assert.Equal("317,00", site.Text("txtMargem"));
        }

        [Fact]
        public void PostItIsSavedAndShownAgain()
        {
            var c = NewInssClient();
            var site = Account.NewActive().SignIn();
            site.Get(c.Record);
            string note = Site.Unique("ligar de manha ");
            // Saved through the image button. It is then checked by reloading the record, not from
            // the post's own answer.
            site.Post("ctl00$ContentPlaceHolder1$txtPostit", note, "ctl00$ContentPlaceHolder1$ImageButton1.x", "1", "ctl00$ContentPlaceHolder1$ImageButton1.y", "1");
            site.Get(c.Record);
            Assert.Matches("<textarea[^>]*txtPostit\"[^>]*>\\s*" + note + "</textarea>", site.Html);
        }

        [Fact]
        public void CoefficientGivesTheNovoValue()
        {
            var c = NewInssClientWithPayslip();
            var site = Account.NewActive().SignIn();
            site.Get(c.Record);
            site.Post("ctl00$ContentPlaceHolder1$txtCoeficiente", "0,02", "ctl00$ContentPlaceHolder1$btnCoeficiente.x", "1", "ctl00$ContentPlaceHolder1$btnCoeficiente.y", "1");
            // Coefficient 0,02 applied to the seeded payslip.
            Assert.Equal("15850,00", site.Text("txtNovo"));
        }

        [Fact]
        public void InssMaxShowsTheBenefitFromDataPrev()
        {
            var c = NewInssClient();
            string name = Site.Unique("BENEFICIARIA DATAPREV ");
            Person(c, name, "3.000,00", "101:3.000,00:+:VALOR TOTAL DO MR;216:400,00:-:CONSIGNACAO EMPREST", "1132105000", "00237");
            var site = Account.NewActive().SignIn();
            site.Get(c.Record);
            site.Post("ctl00$ContentPlaceHolder1$Button3", "INSS Max");
            // INSS Max moves to the record with convenio=-1 and shows the DataPrev person's name
            // instead of the index's.
            Assert.Contains("convenio=-1", site.Url.Query);
            Assert.Contains(name, site.Html);
            Assert.Equal("500,00", site.Text("txtMargem"));
            Assert.Matches("<td>-</td><td>400,00</td>", site.Html);
        }

        [Fact]
        public void DetalhamentoFrameShowsTheBenefitsFigures()
        {
            var c = NewInssClient();
            Person(c, c.Nome, "2.500,00", "101:2.500,00:+:VALOR TOTAL DO MR;201:120,00:-:CONTRIB. PREVID.;216:300,00:-:CONSIGNACAO EMPREST", "1132105000", "00341");
            var site = Account.NewActive().SignIn();
            site.Get(c.Record);
            // The link to detalhamento carries the matricula and an eight-digit data value.
            site.Get(Regex.Match(site.Html, "detalhamento\\.aspx\\?matricula=" + c.Matricula + "&data=\\d{8}").Value);
            // The frame's content is fetched with a fresh WebClient outside the site's session, so
            // its src has to be a full address.
            string frame = new WebClient().DownloadString(Regex.Match(site.Html, "<iframe id=\"conteudo\" src=\"([^\"]+)\"").Groups[1].Value);
            Assert.Contains("<td>Banco</td><td>00341</td>", frame);
            Assert.Contains("<td>Valor bruto</td><td>2.500,00</td>", frame);
            Assert.Contains("<td>216 CONSIGNACAO EMPREST</td><td>300,00 -</td>", frame);
            // The liquid value is the gross minus the two debits: 2.500,00 - 120,00 - 300,00 =
            // 2.080,00.
            Assert.Contains("<td>Valor liquido</td><td>2.080,00</td>", frame);
        }

        [Fact]
        public void UnknownCpfsAreLookedUpInConfirmeOnlineOneAfterAnother()
        {
            var site = Account.NewActive().SignIn();
            // Three unknown CPFs in a row in one session. Each is listed with matricula 0000000000
            // as "Pessoal", and the phone comes from the stub.
            for (int i = 0; i < 3; i++)
            {
                var c = new Client();
                string phone = random.Next(30000000, 39999999).ToString();
                Person(c, c.Nome, "1.000,00", "101:1.000,00:+:VALOR TOTAL DO MR", "21" + phone, "00104");
                Search(site, c.Cpf);
                Assert.Contains("<td>" + c.Formatted + "</td><td>0000000000</td><td>" + c.Nome + "</td><td>Pessoal</td>", site.Html);
                site.PostEvent("ctl00$ContentPlaceHolder1$dgvMais", "View$0");
                // Eight digits after area code 21 are shown with a hyphen after the fourth. For
                // example, "2134567890" appears as "(21) 3456-7890".
                Assert.Equal("(21) " + phone.Insert(4, "-"), site.Text("txtTelefone1"));
            }
        }

        [Fact]
        public void CallBackIsScheduledListedAndMarkedAttended()
        {
            var c = NewInssClient();
            var site = Account.NewActive().SignIn();
            // Due five minutes ago, so the call-back is already due when the record is opened.
            DateTime due = DateTime.Now.AddMinutes(-5);
            site.Get("clientes_agendamento.aspx?cpf=" + c.Cpf + "&matricula=" + c.Matricula);
            site.Post("hdfData", due.ToString("dd/MM/yyyy"), "hdfAgenda", due.ToString("HH:mm"), "btnAgendar", "Agendar");
            Assert.Contains("Agendamento incluso", site.Html);
            site.Get(c.Record);
            // The link may render '&' as "&amp;" or as plain '&', and the pattern accepts both.
            // The CPF in it is the formatted one, escaped for its dots.
            string link = Regex.Match(site.Html, "clientescad\\.aspx\\?op=agendamento&(amp;)?matricula=" + c.Matricula + "&(amp;)?cpf=" + Regex.Escape(c.Formatted) + "&(amp;)?agid=(\\d+)").Value;
            Assert.NotEqual("", link);
            site.Get(link.Replace("&amp;", "&"));
            Assert.Equal(c.Nome, site.Text("txtNome"));
            // min(atendido) = 1 means every scheduling row for this CPF is marked attended once
            // the link is opened.
            Assert.Equal(1, Convert.ToInt32(Site.Scalar("select min(atendido) from clientesagendamentos where cpf = @arg1", c.Cpf)));
            Assert.DoesNotContain("op=agendamento&amp;matricula=" + c.Matricula, site.Html);
        }

        [Fact]
        public void SearchForTextThatMatchesNothingListsNothing()
        {
            var site = Account.NewActive().SignIn();
            // A unique text that no client's CPF, matricula or name can match.
            Search(site, Site.Unique("nadaconsta"));
            Assert.Contains("Nenhum registro encontrado.", site.Html);
            Assert.DoesNotContain("View$0", site.Html);
        }
    }
}
