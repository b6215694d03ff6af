// Stand-in for the outside servers: DataPrev CWS91.ASP screens, ConfirmeOnline look-up, the consultation server's benefit detail and the PagSeguro checkout page, from a data file (see people.tsv).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;

/// <summary>
/// Answers HTTP requests with pages built from a tab-separated data file, one row per benefit,
/// handling one request at a time and closing each response even when building it throws. Answer
/// picks the reply by the end of the request path: form posts to CWS91.ASP choose a screen by field
/// C_1 and the number by C_3, while the detail, look-up and checkout paths read the query string.
/// Every data-backed reply finds its rows through Rows, which compares only the digits of the key
/// column with leading zeros dropped, so "012.3" matches "123" and an empty or all-zero number
/// matches nothing. Payslip and Detail both total the rubrics through Rubrics, where a "+" sign
/// adds the value and any other sign subtracts it. Write sends each reply as ASCII bytes with its
/// content length set.
/// </summary>
class OutsideServers
{
    static string dataFile;
    static readonly CultureInfo ptBR = new CultureInfo("pt-BR");
    const string NotFound = "<html><body><pre>\nREGISTRO NAO ENCONTRADO\n</pre></body></html>";

    static void Main(string[] args)
    {
        Uri prefix = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:8091/");
        dataFile = args.Length > 1 ? args[1] : "/tmp/galrivex/stubs/people.tsv";
        HttpListener listener = new HttpListener();
        // Mono's HttpListener refuses other Host headers unless the prefix host is a wildcard (which binds every address).
        listener.Prefixes.Add("http://*:" + prefix.Port + prefix.AbsolutePath);
        listener.Start();
        Console.WriteLine("listening on port " + prefix.Port + ", data " + dataFile);
        while (true)
        {
            HttpListenerContext c = listener.GetContext();
            try
            {
                Answer(c);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            c.Response.Close();
        }
    }

    static void Answer(HttpListenerContext c)
    {
        string path = c.Request.Url.AbsolutePath;
        if (path.EndsWith("/CWS/BIN/CWS91.ASP", StringComparison.OrdinalIgnoreCase))
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string body = new StreamReader(c.Request.InputStream).ReadToEnd();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            string screen = form.ContainsKey("C_1") ? form["C_1"] : "";
            string number = form.ContainsKey("C_3") ? form["C_3"] : "";
            string html = screen == "BLR00.11" ? Payslip(number) : screen == "BLB00.17" ? Benefits(number) : screen == "BLB00.22" ? BenefitData(number) : null;
            Write(c, "text/html", html ?? NotFound);
        }
        else if (path.EndsWith("/admin/consulta_dataprev.php", StringComparison.OrdinalIgnoreCase))
            Write(c, "text/html", Detail(c.Request.QueryString["nb"] ?? "") ?? NotFound);
        else if (path.EndsWith("/Integracao/index.jsp", StringComparison.OrdinalIgnoreCase))
            Write(c, "text/xml", Confirme(c.Request.QueryString["CC"] ?? ""));
        else if (path.EndsWith("/pagseguro/checkout", StringComparison.OrdinalIgnoreCase))
        {
            string code = Path.GetFileName(c.Request.QueryString["code"] ?? "");
            string file = "/tmp/galrivex/pagseguro/" + code + ".txt";
            string record = File.Exists(file) ? File.ReadAllText(file) : "no record";
            Write(c, "text/html", "<html><body><h3>PagSeguro checkout (stand-in)</h3><p>Transaction " + SecurityElement.Escape(code) + "</p><pre>" + SecurityElement.Escape(record) + "</pre></body></html>");
        }
        else
        {
            c.Response.StatusCode = 404;
            Write(c, "text/plain", "not found");
        }
    }

    static void Write(HttpListenerContext c, string type, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        c.Response.ContentType = type + "; charset=" + (type == "text/xml" ? "ISO-8859-1" : "us-ascii");
        c.Response.ContentLength64 = bytes.Length;
        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    // Data file rows, one per benefit; columns as in people.tsv's header comment.
    static List<string[]> Rows(int keyColumn, string number)
    {
        List<string[]> rows = new List<string[]>();
        if (!File.Exists(dataFile)) return rows;
        foreach (string line in File.ReadAllLines(dataFile))
        {
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            string[] cols = line.Split('\t');
            if (cols.Length > 1 && Key(cols[keyColumn]) == Key(number) && Key(number) != "") rows.Add(cols);
        }
        return rows;
    }

    static string Key(string s)
    {
        StringBuilder b = new StringBuilder();
        foreach (char ch in s) if (char.IsDigit(ch)) b.Append(ch);
        return b.ToString().TrimStart('0');
    }

    static string F(string[] cols, int i) { return i < cols.Length ? cols[i].Trim() : ""; }

    static string Digits(string s)
    {
        StringBuilder b = new StringBuilder();
        foreach (char ch in s) if (char.IsDigit(ch)) b.Append(ch);
        return b.ToString();
    }

    static string Line(string s) { return s.PadRight(80) + "\n"; }

    static string Fit(string s, int n) { return s.Length > n ? s.Substring(0, n) : s; }

    // BLR00.11: payslip of a benefit (read by Holerites.LerHtml).
    static string Payslip(string nb)
    {
        List<string[]> rows = Rows(1, nb);
        if (rows.Count == 0) return null;
        string[] p = rows[0];
        DateTime now = DateTime.Now;
        StringBuilder b = new StringBuilder("<html><body><pre>\n");
        b.Append(Line("NB <input name=\"NB\" value=\"" + F(p, 1) + "\">" + F(p, 2) + " Situacao: " + F(p, 5) + " Ult.Atualiz: " + now.ToString("dd/MM/yyyy")));
        b.Append(Line("MR: " + F(p, 6) + " Valor Liquido"));
        b.Append(Line("Cpt " + now.ToString("MM/yyyy") + " Periodo: 01/" + now.ToString("MM/yyyy")));
        b.Append(Line("OP 1 Vld 31/12/" + now.Year));
        b.Append(Line("Banco:" + F(p, 17).PadRight(5) + " CEP: " + F(p, 13) + " MACICA"));
        b.Append(Line("|".PadRight(57) + "MACICA"));
        decimal net;
        foreach (string[] r in Rubrics(p, out net))
            b.Append(Line(Fit(r[0], 5).PadLeft(5) + Fit(r[3], 20).PadRight(20) + Fit(r[1], 11).PadLeft(11) + "  " + r[2]));
        b.Append(Line(" Val. Bruto"));
        b.Append("Liq. R$ " + net.ToString("#,##0.00", ptBR) + "   |\n</pre></body></html>");
        return b.ToString();
    }

    // BLB00.17: benefits of a CPF (read by Holerites.GetMatricula: Split(':'), blocks of 10 parts from part 4).
    static string Benefits(string cpf)
    {
        List<string[]> rows = Rows(0, cpf);
        if (rows.Count == 0) return null;
        StringBuilder b = new StringBuilder("Consulta: " + Digits(F(rows[0], 0)) + " Situacao: " + F(rows[0], 5) + ":");
        foreach (string[] p in rows)
            b.Append(" Nome: " + F(p, 2) + " NIT.: " + Digits(F(p, 0)) + " Sexo: " + F(p, 16) + ": Nasc.: " + F(p, 3) + " DIB.:  Esp: " + F(p, 4) + " OL .:  Ag: 001 NB: *" + F(p, 1) + "*");
        return b.Append(" fim: -: -").ToString();
    }

    // BLB00.22: data of a benefit (read by Holerites.GetCPFByMAtricula: Split(':') parts 4, 8, 10 and the CPF. label).
    static string BenefitData(string nb)
    {
        List<string[]> rows = Rows(1, nb);
        if (rows.Count == 0) return null;
        string[] p = rows[0];
        string cpf = Digits(F(p, 0)).PadLeft(11, '0');
        cpf = cpf.Substring(0, 3) + "." + cpf.Substring(3, 3) + "." + cpf.Substring(6, 3) + "-" + cpf.Substring(9, 2);
        return "NB: " + F(p, 1) + " Situacao: " + F(p, 5) + ": Beneficiario: " + F(p, 2) + " Nome da Mae: -: -: Nasc:" + F(p, 3) + " Sexo: " + F(p, 16) + ":" + F(p, 4)
            + " Esp: : Ag: CPF.: " + cpf + " Nacionalidade: : Dependentes: 0";
    }

    // The benefit's rubrics (code, value, sign, description) and the net they leave.
    static List<string[]> Rubrics(string[] p, out decimal net)
    {
        List<string[]> rubrics = new List<string[]>();
        net = 0;
        foreach (string rubric in F(p, 7).Split(';'))
        {
            string[] r = rubric.Split(':');
            if (r.Length < 3) continue;
            decimal value = decimal.Parse(r[1], ptBR);
            net += r[2].Trim() == "+" ? value : -value;
            rubrics.Add(new[] { r[0].Trim(), r[1].Trim(), r[2].Trim(), r.Length > 3 ? r[3] : "RUBRICA " + r[0] });
        }
        return rubrics;
    }

    // consulta_dataprev.php: the consultation server's detail of a benefit, shown in detalhamento.aspx's frame.
    static string Detail(string nb)
    {
        List<string[]> rows = Rows(1, nb);
        if (rows.Count == 0) return null;
        string[] p = rows[0];
        decimal net;
        List<string[]> rubrics = Rubrics(p, out net);
        StringBuilder b = new StringBuilder("<html><body><h3>Detalhamento do beneficio " + SecurityElement.Escape(F(p, 1)) + "</h3><table>\n");
        b.Append(Cells("Beneficiario", F(p, 2))).Append(Cells("Competencia", DateTime.Now.ToString("MM/yyyy"))).Append(Cells("Banco", F(p, 17)));
        b.Append(Cells("Valor bruto", F(p, 6)));
        foreach (string[] r in rubrics)
            b.Append(Cells(r[0] + " " + r[3], r[1] + " " + r[2]));
        b.Append(Cells("Valor liquido", net.ToString("#,##0.00", ptBR)));
        return b.Append("</table></body></html>").ToString();
    }

    static string Cells(string label, string value)
    {
        return "<tr><td>" + SecurityElement.Escape(label) + "</td><td>" + SecurityElement.Escape(value) + "</td></tr>\n";
    }

    // ConfirmeOnline: XML read element by element by VelozCad.ConsultaConfirmeOnline.
    static string Confirme(string cpf)
    {
        List<string[]> rows = Rows(0, cpf);
        StringBuilder b = new StringBuilder("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n<RETORNO>\n");
        if (rows.Count == 0) return b.Append("  <MSG>Registro Nao Localizado</MSG>\n</RETORNO>\n").ToString();
        string[] p = rows[0];
        b.Append("  <MSG>OK</MSG>\n  <REGISTRO>\n    <CONTADOR>1</CONTADOR>\n");
        string[][] fields = {
            new[] { "NOME", F(p, 2) }, new[] { "TELEFONE", Digits(F(p, 8)) }, new[] { "ENDERECO", F(p, 9) }, new[] { "NUMERO", F(p, 10) },
            new[] { "COMPLEMENTO", F(p, 11) }, new[] { "BAIRRO", F(p, 12) }, new[] { "CEP", Digits(F(p, 13)) }, new[] { "CIDADE", F(p, 14) },
            new[] { "UF", F(p, 15) }, new[] { "SEXO", F(p, 16) }, new[] { "NASC", F(p, 3) }, new[] { "EMAILS", "" } };
        foreach (string[] f in fields)
            b.Append("    <" + f[0] + ">" + (f[1] == "" ? "--" : SecurityElement.Escape(f[1])) + "</" + f[0] + ">\n");
        return b.Append("  </REGISTRO>\n</RETORNO>\n").ToString();
    }
}
