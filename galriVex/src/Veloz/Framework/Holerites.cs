/*
 * Models one payslip row of the "holerites" table, fills it by parsing a fixed-layout text page
 * fetched by HTTP POST, and derives a margin from the parsed line items. GetBeneficio drives the
 * usual path: LastHolerite asks Itens for a stored row for the benefit, and if none is found or it
 * is too old by the day-of-month rule, GetHTML fetches a page, the parsing constructor runs
 * LerHtml and computes Margem, GetMatricula finds or builds a Matriculas, and the values are
 * copied into this instance before PrintHolerite renders an HTML fragment. GetCPFByMAtricula and
 * GetMatricula(double) first read a cached page from the INFBEN session, fetch and cache it only
 * when absent, then split it on colons. Most failures are logged through LogError and swallowed,
 * so callers get defaults (null, 0, "" or partly filled properties) instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using galriVex.JALNOTO.Framework;
using galriVex.Interfaces;
using System.IO;
using System.Linq.Expressions;
using galriVex.Veloz.Framework;
using galriVex.Veloz.Framework.DataLayer;
using System.Data;

namespace galriVex.Veloz.Framework
{
    /// <summary>
    /// Only properties carrying DBColumnProperty map to columns of this table; the parsed text
    /// fields (Beneficio, Nome, Situacao, Competencia, OP, Banco) and the item lists carry no
    /// column attribute.
    /// </summary>
    [DBTableClass("holerites")]
    public class Holerites : DataClass
    {

        #region Construtor
        /// <summary>
        /// Leaves Session unset, so Inicialize(Session) must run before any method that uses
        /// Session; Itens does this for every row it returns.
        /// </summary>
        public Holerites()
        {

        }
        /// <summary>
        /// Passes the session to DataClass and then initializes this instance with it.
        /// </summary>
        public Holerites(Session session)
            : base(session)
        {
            Inicialize(session);
        }
        #endregion

        #region Campos

        /// <summary>
        /// Backing list for Creditos; it stays null until Creditos is read or assigned.
        /// </summary>
        private List<Rubricas> rubricas;
        /// <summary>
        /// Starts as an empty list, and no method here adds to it.
        /// </summary>
        private List<Rubricas> debitos = new List<Rubricas>();

        #endregion

        #region MyFields
        /// <summary>
        /// Gross amount taken from the text between "MR:" and "Valor" in LerHtml; it is also the
        /// fallback base used by GetRubricas.
        /// </summary>
        [DBColumnProperty("valorbruto", DBFieldTypes.dbBigint, 0, false, false)]
        public double ValorBruto { get; set; }

        /// <summary>
        /// Set in LerHtml as ValorBruto minus the net amount after "Liq."; stays 0 if that part of
        /// the page is not reached.
        /// </summary>
        [DBColumnProperty("valordescontos", DBFieldTypes.dbBigint, 0, false, false)]
        public double ValorDescontos { get; set; }
        /// <summary>
        /// Written by the parsing constructor using the same formula as GetMargem; copied onto this
        /// instance by GetBeneficio.
        /// </summary>
        [DBColumnProperty("margem", DBFieldTypes.dbBigint, 0, false, false)]
        public double Margem { get; set; }
        /// <summary>
        /// Year taken from the part of Competencia after its first slash; stays 0 when that part is
        /// not numeric.
        /// </summary>
        [DBColumnProperty("ano", DBFieldTypes.dbInt, 0, false, false)]
        public int Ano { get; set; }
        /// <summary>
        /// Month taken from the part of Competencia before its first slash.
        /// </summary>
        [DBColumnProperty("mes", DBFieldTypes.dbInt, 0, false, false)]
        public int Mes { get; set; }
        /// <summary>
        /// The lookups by benefit (Itens(string), Itens(string, int), LastHolerite) compare the
        /// benefit against this column.
        /// </summary>
        [DBColumnProperty("matricula", DBFieldTypes.dbVarChar, 20, false, false)]
        public string Matricula { get; set; }
        /// <summary>
        /// CPF held as a number; callers strip it with Util.RemoveCharacters before double.Parse.
        /// </summary>
        [DBColumnProperty("clienteCPF", DBFieldTypes.dbBigint, 0, false, false)]
        public double ClienteCPF { get; set; }
        /// <summary>
        /// Mapped to the "indicativo" column; the parser never sets it, and GetBeneficio only
        /// copies it from the new instance.
        /// </summary>
        [DBColumnProperty("indicativo", DBFieldTypes.dbBigint, 0, false, false)]
        public galriVex.Veloz.Framework.Especies Especie { get; set; }
        /// <summary>
        /// Holds every row parsed by LerHtml, both credits and discounts, told apart by
        /// Rubricas.Tipo. The getter swaps a null or empty list for a new empty list, so after
        /// assigning an empty list a later read returns a different instance.
        /// </summary>
        public List<Rubricas> Creditos
        {
            get
            {
                if (rubricas == null || rubricas.Count == 0)
                {
                    rubricas = new List<Rubricas>();
                    Rubricas novo = new Rubricas(Session);
                }
                return rubricas;
            }
            set { rubricas = value; }
        }
        /// <summary>
        /// Returns the field as it is, so a null assigned through the setter comes back as null.
        /// </summary>
        public List<Rubricas> Debitos
        {
            get
            {
                if (debitos == null || debitos.Count <= 0)
                {
                    Rubricas novo = new Rubricas(Session);
                }
                return debitos;
            }
            set { debitos = value; }
        }
        /// <summary>
        /// Benefit number read from the page, or copied from another instance in GetBeneficio.
        /// </summary>
        public string Beneficio
        {
            get;
            private set;
        }
        public string Nome
        {
            get;
            private set;
        }
        public string Situacao
        {
            get;
            private set;
        }
        public string Competencia
        {
            get;
            private set;
        }
        public string OP
        {
            get;
            private set;
        }
        public string Banco
        {
            get;
            private set;
        }
        #endregion
        #region metodos negocios

        /// <summary>
        /// Parsing constructor: it strips and parses the CPF, resets Creditos, runs LerHtml, splits
        /// Competencia into Mes and Ano, and stores the margin. Unlike Holerites(Session), it only
        /// assigns Session and does not call Inicialize.
        /// </summary>
        public Holerites(String html, Session session, string CPF)
        {
            Util util = new Util();
            // This sits outside the try block, so a CPF with no digits makes double.Parse throw
            // out of the constructor.
            ClienteCPF = double.Parse(util.RemoveCharacters(CPF));
            this.Session = session;
            try
            {
                // Creditos must be an empty list before LerHtml runs, because LerHtml appends to
                // it.
                Creditos = new List<Rubricas>();
                LerHtml(html, session);

                // Competencia is split at its first slash: the text before it becomes Mes and the
                // text after it becomes Ano, with the slash removed. An index of 0 (a leading
                // slash) is skipped.
                if (Competencia != null && Competencia.Contains("/"))
                {
                    int index = Competencia.IndexOf("/");
                    if (index > 0)
                    {
                        try
                        {
                            Ano = int.Parse(Competencia.Substring(index, Competencia.Length - index).Trim().Replace("/", ""));
                            Mes = int.Parse(Competencia.Substring(0, index).Trim().Replace("/", ""));
                        }
                        catch (Exception e)
                        {
                            // On a parse failure, Ano and Mes keep whatever they held (0 for a new
                            // instance), and the error is logged only when a session was given.
                            if (session != null) LogError.AddError(Session, e, this, "Holerites(string html, session session) {ano, mes}");
                        }
                    }
                }
                double m = 0;
                // Worked case: items with codes in the GetRubricas list total 2000, compulsory
                // items total 200, code-216 items total 150 and there is no code 217, so the
                // margin is (2000 - 200) * 0.30 - 150 = 390. With a code 217 present it is 1800 *
                // 0.20 - 150 = 210.
                double rubricas = GetRubricas(this);
                double compulsorios = GetCompulsorios(this);
                // Whether a code 217 item is present picks the factor below: 0.20 if present, 0.30
                // if not.
                bool contemrmc = ContemRMC(this);
                double consigemprestimo = GetConsigEmprestimos(this);

                double percentual = 0;
                if (contemrmc)
                {
                    percentual = 0.20d;
                }
                else
                {
                    percentual = 0.30;
                }

                m = (rubricas - compulsorios) * percentual - consigemprestimo;
                Margem = m;
            }
            catch (Exception e)
            {
                // Any other failure, such as a Substring running past the end of the page inside
                // LerHtml, lands here. Properties parsed before the failure keep their values, and
                // Margem is not assigned.
                if (session != null) LogError.AddError(Session, e, this, "Holerites(string html, session session)");
            }
        }

        /// <summary>
        /// Walks the page with a single cursor. Each field is bounded by a marker searched for from
        /// the end of the previous field, so the markers must appear in this order. When a marker
        /// is missing the method returns, leaving that field and all later fields unset. Every
        /// check treats a match at position 0 the same as no match.
        /// </summary>
        private void LerHtml(string html, Session session)
        {
            // Beneficio is the text from the first quote after "value=" (which follows "NB") up to
            // one character before the next ">", with quotes removed.
            int index = html.IndexOf("NB");
            if (index <= 0)
            {
                return;
            }
            index = html.IndexOf("value=", index);
            if (index <= 0)
            {
                return;
            }
            index = html.IndexOf("\"", index);
            if (index <= 0)
            {
                return;
            }
            // When no ">" follows, IndexOf returns -1 and ft becomes -2, so the check below stops
            // parsing.
            int ft = html.IndexOf(">", index) - 1;
            if (ft <= 0)
            {
                return;
            }
            Beneficio = html.Substring(index, ft - index).Trim().Replace("\"", "");
            // Skips one character past ft, which is the ">", so Nome starts just after the tag.
            index = ft + 2;

            ft = html.IndexOf("Situacao:", index);
            if (ft <= 0)
            {
                return;
            }
            Nome = html.Substring(index, ft - index).Trim().Replace(">", "");
            // Adding 9 steps over "Situacao:", which is 9 characters long, so Situacao starts
            // after the label.
            index = ft + 9;

            ft = html.IndexOf("Ult.", index);
            if (ft <= 0)
            {
                return;
            }
            Situacao = html.Substring(index, ft - index).Trim().Replace(":", "");
            // The cursor stays on "Ult.", so the search for "MR:" starts there.
            index = ft;

            index = html.IndexOf("MR:", index);
            if (index <= 0)
            {
                return;
            }
            ft = html.IndexOf("Valor", index);
            if (ft <= 0)
            {
                return;
            }
            try
            {
                // Session.GetDouble converts the text between "MR:" and "Valor"; if it fails,
                // ValorBruto keeps its value and parsing goes on.
                ValorBruto = Session.GetDouble(html.Substring(index, ft - index).Trim().Replace("MR:", "").Trim());
            }
            catch (Exception e)
            {
                if (session != null) LogError.AddError(Session, e, this, "Holerites (string html, session sesion) {valor bruto}");
            }
            index = ft;

            index = html.IndexOf("Cpt", index);
            if (index <= 0)
            {
                return;
            }
            ft = html.IndexOf("Per", index);
            if (ft <= 0)
            {
                return;
            }
            // Competencia is the text between "Cpt" and "Per" with "Cpt" removed; the constructor
            // later splits it at its first slash.
            Competencia = html.Substring(index, ft - index).Trim().Replace("Cpt", "");
            index = ft;

            index = html.IndexOf("OP", index);
            if (index <= 0)
            {
                return;
            }
            ft = html.IndexOf("Vld", index);
            if (ft <= 0)
            {
                return;
            }
            // OP is the text between "OP" and "Vld" with "OP" removed.
            OP = html.Substring(index, ft - index).Trim().Replace("OP", "");
            index = ft;

            index = html.IndexOf("Banco", index);
            if (index <= 0)
            {
                return;
            }
            // Reads a fixed 5-character field that starts 6 characters after the start of "Banco",
            // which skips the word and one following character.
            Banco = html.Substring(index + 6, 5).Trim();
            // Item rows follow the second "MACICA" that comes after a "|"; the first row starts 24
            // characters after that occurrence.
            index = html.IndexOf("MACICA", index);
            if (index <= 0)
            {
                return;
            }
            index = html.IndexOf("|", index);
            if (index <= 0)
            {
                return;
            }
            index = html.IndexOf("MACICA", index);
            if (index <= 0)
            {
                return;
            }
            index += 24;
            // Reads fixed-width rows: a 5-character code, a 20-character description, an
            // 11-character value, then a 3-character type inside a 45-character tail, so each row
            // starts 81 characters after the previous one. The loop ends only when a row starts
            // with " Val.".
            bool oknext = true;
            while (oknext)
            {
                if (html.Substring(index, 5) == " Val.")
                {
                    oknext = false;
                    break;
                }
                Rubricas r = new Rubricas(Session);
                string cd = html.Substring(index, 5).Trim();
                r.Codigo = cd;
                index += 5;
                r.Descrição = html.Substring(index, 20).Trim();
                index += 20;
                try
                {

                    // If Valor cannot be built from the 11-character text, the error is logged and
                    // the row is still kept.
                    r.Valor = new real(html.Substring(index, 11).Trim());
                }
                catch (Exception e)
                {
                    if (session != null) LogError.AddError(Session, e, this, "Holerites (string html, session session) {r.valor}");
                }
                index += 11;
                string tipo = html.Substring(index, 3).Trim();
                // Only a trimmed "+" marks a credit; any other text, including blank, marks a
                // discount.
                if (tipo == "+")
                {
                    r.Tipo = galriVex.Veloz.Framework.TipoDeRubrica.Credito;
                }
                else
                {
                    r.Tipo = galriVex.Veloz.Framework.TipoDeRubrica.Desconto;
                }
                // Rows with an empty code or code "ZZZ" (any letter case) are dropped, but the
                // cursor still moves past them.
                if (cd != "" && cd.ToUpper() != "ZZZ")
                {
                    Creditos.Add(r);
                }
                index = index + 45;
            }

            // The net amount is the text from 3 characters after the "R$" that follows "Liq." up
            // to 3 characters before the next "|".
            index = html.IndexOf("Liq.", index);
            if (index <= 0)
            {
                return;
            }
            index = html.IndexOf("R$", index) + 3;
            // If "R$" is missing, IndexOf gives -1 and index becomes 2, which fails this check.
            if (index <= 3)
            {
                return;
            }
            ft = html.IndexOf("|", index) - 3;
            if (ft <= 0)
            {
                return;
            }
            string valor = html.Substring(index, ft - index).Trim();
            try
            {
                double vl = Session.GetDouble(valor);
                // For example, a ValorBruto of 1500 and a net of 1200 give ValorDescontos 300.
                ValorDescontos = ValorBruto - vl;
            }
            catch (Exception e)
            {
                if (session != null) LogError.AddError(Session, e, this, "holerites(string html, session session) {liq, valordescontos}");
            }
        }

        /// <summary>
        /// Sums Valor over items with code 216. Every item's code goes through int.Parse, so the
        /// first non-numeric code throws; the error is logged and the sum gathered so far is
        /// returned.
        /// </summary>
        private double GetConsigEmprestimos(Holerites holerites)
        {
            real v = (real)0;
            try
            {
                foreach (Rubricas item in holerites.Creditos)
                {
                    if (int.Parse(item.Codigo) == 216)
                    {
                        v = new real(v.value + item.Valor.value);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.AddError(Session, e, this, "GetConsigEmprestimos(holerites holerites){v += item.valor}");
            }
            return (double)v;
        }

        /// <summary>
        /// Returns true at the first code 217. A non-numeric code before it throws, is logged, and
        /// the result is false.
        /// </summary>
        private bool ContemRMC(Holerites holerites)
        {

            try
            {
                foreach (Rubricas item in holerites.Creditos)
                {
                    int cod = int.Parse(item.Codigo);
                    if (cod == 217)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                LogError.AddError(Session, e, this, "ContemRMC(){item.codigo = 217}");
            }
            return false;
        }

        /// <summary>
        /// Sums Valor over items with codes 201 to 206 or 219 to 228. A non-numeric code stops the
        /// sum and returns the partial total after logging.
        /// </summary>
        private double GetCompulsorios(Holerites holerites)
        {
            real v = (real)0;
            try
            {
                foreach (Rubricas item in holerites.Creditos)
                {
                    int cod = int.Parse(item.Codigo);
                    if (cod == 201 || cod == 202 || cod == 203 || cod == 204 || cod == 205 || cod == 204 || cod == 205 ||
                        cod == 206 || cod == 219 || cod == 220 || cod == 221 || cod == 222 || cod == 223 || cod == 224 ||
                        cod == 225 || cod == 226 || cod == 227 || cod == 228)
                    {
                        v = new real(v.value + item.Valor.value);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.AddError(Session, e, this, "getcompulsorios(holerites holerites){item.valor}");
            }
            return (double)v;
        }

        /// <summary>
        /// Sums Valor over items whose code is in the listed set. If the total is not above zero
        /// (including when a non-numeric code stopped the loop before any match), it returns this
        /// instance's ValorBruto instead; for example, a page with no listed codes and ValorBruto
        /// 1500 gives 1500.
        /// </summary>
        public double GetRubricas(Holerites holerites)
        {
            real v = (real)0;
            try
            {
                foreach (Rubricas item in holerites.Creditos)
                {
                    int cod = int.Parse(item.Codigo);
                    if (cod == 101 || cod == 102 || cod == 105 || cod == 111 || cod == 113 || cod == 118 || cod == 119 || cod == 120 || cod == 133 || cod == 135 || cod == 145)
                    {
                        v = new real(v.value + item.Valor.value);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.AddError(Session, e, this, "GetRubricas(holerites holerites) {item.valor}");
            }
            if ((double)v > 0)
            {
                return (double)v;
            }
            else
            {
                try
                {
                    return ValorBruto;
                }
                catch (Exception e)
                {
                    LogError.AddError(Session, e, this, "GetRubricas(holerites holerites){return valor bruto}");
                    return 0;
                }
            }
        }

        /// <summary>
        /// Recomputes the margin from the current Creditos with the same formula as the parsing
        /// constructor and returns it as text using the default double formatting. Margem itself is
        /// left unchanged.
        /// </summary>
        public String GetMargem()
        {
            double m = 0;
            double rubricas = GetRubricas(this);
            double compulsorios = GetCompulsorios(this);
            bool contemrmc = ContemRMC(this);
            double consigemprestimo = GetConsigEmprestimos(this);

            double percentual = 0;
            if (contemrmc)
            {
                percentual = 0.20d;
            }
            else
            {
                percentual = 0.30;
            }

            m = (rubricas - compulsorios) * percentual - consigemprestimo;
            return m.ToString();

        }

        /// <summary>
        /// Fetches at most one row whose matricula column equals the benefit, using Itens(string,
        /// int). It returns that row, or null when nothing matches or the query throws (the error
        /// is logged).
        /// </summary>
        public Holerites LastHolerite(string Beneficio, int count)
        {
            try
            {
                DataClass[] ultimos = Itens(Beneficio, 1);
                if (ultimos != null && ultimos.Length > 0)
                {
                    return (Holerites)ultimos[0];
                }
            }
            catch (Exception e)
            {
                LogError.AddError(this.Session, e, this, "LastHolerite(string Beneficio, int Count)");
            }
            return null;
        }


        private void InsereConsulta(string Beneficio)
        {

        }

        /// <summary>
        /// Counts the rows for a matricula, year and month, and returns true when there is at least
        /// one; a query error is logged and gives false.
        /// </summary>
        private bool Contem(string Matricula, int ano, int mes)
        {
            try
            {
                string select = "select count(*) from holerites where matricula = @arg1 and ano =  @arg2 and mes = @arg3";
                return Session.ExecuteScalar(select, Matricula, ano, mes) > 0;
            }
            catch (Exception e)
            {
                LogError.AddError(Session, e, this, "Contem(matricula, ano, mes)");
                return false;
            }
        }

        /// <summary>
        /// Returns an HTML fragment for the benefit. A stored payslip is reused when the date rule
        /// below allows it. Otherwise the page is fetched and parsed, a registration is found or
        /// built, every value of the new instance is copied onto this one, and the new instance is
        /// rendered.
        /// </summary>
        public string GetBeneficio(string beneficio, string cpf)
        {
            // The CPF is stripped once here and reused for double.Parse in each path below, so it
            // must contain digits.
            cpf = new Util().RemoveCharacters(cpf);
            string html = "";
            Holerites holerite = new Holerites(Session);
            // A new Holerites bound to the same session is created only to run the lookup.
            Holerites lastholerite = holerite.LastHolerite(beneficio, 1);

            if (lastholerite == null)
            {
                html = GetHTML(beneficio);
                Holerites novo = new Holerites(html, Session, cpf.ToString());
                html = "";
                // Returns the first stored registration for the benefit; if there is none, it
                // builds one carrying this CPF and the parsed margin.
                Matriculas mm = GetMatricula(novo, beneficio, double.Parse(cpf));

                // Matricula becomes either the stored registration's value or, for a built one,
                // the benefit number itself.
                novo.Matricula = mm.Valor;
                novo.ClienteCPF = double.Parse(cpf);

                this.Ano = novo.Ano;
                this.Banco = novo.Banco;
                this.Beneficio = novo.Beneficio;
                this.Competencia = novo.Competencia;
                this.Especie = novo.Especie;
                this.Margem = novo.Margem;
                // Quotes and backslashes are stripped from the copied registration value.
                this.Matricula = novo.Matricula.Replace("\"", "").Replace("\\", "");
                this.Mes = novo.Mes;
                this.Nome = novo.Nome;
                this.OP = novo.OP;
                this.Situacao = novo.Situacao;
                this.ValorBruto = novo.ValorBruto;
                this.ValorDescontos = novo.ValorDescontos;

                html += html;
                html += PrintHolerite(novo);
                return html;
            }

            // Reuses the stored payslip when its month and year are the current ones, or when it
            // is for the previous month of the same year and today's day is before 25. For
            // example, on day 10 of month 6 a stored month-5 payslip is reused, while on day 26 it
            // is fetched again.
            if ((DateTime.Now.Day < 25 && ((lastholerite.Mes == (DateTime.Now.Month - 1) && lastholerite.Ano == DateTime.Now.Year))) || (lastholerite.Mes == DateTime.Now.Month && lastholerite.Ano == DateTime.Now.Year))
            {
                // On the reuse path, the properties of this instance are not updated.
                html += PrintHolerite(lastholerite);
                return html;
            }
            else
            {
                html = GetHTML(beneficio);
                Holerites novo = new Holerites(html, Session, cpf.ToString());
                Matriculas mm = GetMatricula(novo, beneficio, double.Parse(cpf.ToString()));

                novo.Matricula = mm.Valor;
                novo.ClienteCPF = double.Parse(cpf);

                this.Ano = novo.Ano;
                this.Banco = novo.Banco;
                this.Beneficio = novo.Beneficio;
                this.Competencia = novo.Competencia;
                this.Especie = novo.Especie;
                this.Margem = novo.Margem;
                this.Matricula = novo.Matricula.Replace("\"", "").Replace("\\", "");
                this.Mes = novo.Mes;
                this.Nome = novo.Nome;
                this.OP = novo.OP;
                this.Situacao = novo.Situacao;
                this.ValorBruto = novo.ValorBruto;
                this.ValorDescontos = novo.ValorDescontos;

                html += PrintHolerite(novo);
                return html;
            }
        }
        /// <summary>
        /// Same flow as the string-CPF overload, except the CPF is passed on as text and ClienteCPF
        /// comes from the registration. A registration built by the private GetMatricula carries
        /// CPF 0, which replaces the value parsed in the constructor.
        /// </summary>
        public string GetBeneficio(string beneficio, double CPF)
        {
            string html = "";
            Holerites holerite = new Holerites(Session);
            Holerites lastholerite = holerite.LastHolerite(beneficio, 1);

            if (lastholerite == null)
            {
                html = GetHTML(beneficio);
                Holerites novo = new Holerites(html, Session, CPF.ToString());
                html = "";
                Matriculas mm = GetMatricula(novo, beneficio);

                novo.Matricula = mm.Valor;
                novo.ClienteCPF = mm.ClienteCPF;

                this.Ano = novo.Ano;
                this.Banco = novo.Banco;
                this.Beneficio = novo.Beneficio;
                this.Competencia = novo.Competencia;
                this.Especie = novo.Especie;
                this.Margem = novo.Margem;
                this.Matricula = novo.Matricula.Replace("\"", "").Replace("\\", "");
                this.Mes = novo.Mes;
                this.Nome = novo.Nome;
                this.OP = novo.OP;
                this.Situacao = novo.Situacao;
                this.ValorBruto = novo.ValorBruto;
                this.ValorDescontos = novo.ValorDescontos;

                html += html;
                html += PrintHolerite(novo);
                return html;
            }

            if ((DateTime.Now.Day < 25 && ((lastholerite.Mes == (DateTime.Now.Month - 1) && lastholerite.Ano == DateTime.Now.Year))) || (lastholerite.Mes == DateTime.Now.Month && lastholerite.Ano == DateTime.Now.Year))
            {
                html += PrintHolerite(lastholerite);
                return html;
            }
            else
            {
                html = GetHTML(beneficio);
                Holerites novo = new Holerites(html, Session, CPF.ToString());
                Matriculas mm = GetMatricula(novo, beneficio);

                novo.Matricula = mm.Valor;
                novo.ClienteCPF = mm.ClienteCPF;

                this.Ano = novo.Ano;
                this.Banco = novo.Banco;
                this.Beneficio = novo.Beneficio;
                this.Competencia = novo.Competencia;
                this.Especie = novo.Especie;
                this.Margem = novo.Margem;
                this.Matricula = novo.Matricula.Replace("\"", "").Replace("\\", "");
                this.Mes = novo.Mes;
                this.Nome = novo.Nome;
                this.OP = novo.OP;
                this.Situacao = novo.Situacao;
                this.ValorBruto = novo.ValorBruto;
                this.ValorDescontos = novo.ValorDescontos;

                html += PrintHolerite(novo);
                return html;
            }
        }

        /// <summary>
        /// Returns the first stored registration for the benefit. If there is none, it returns one
        /// built here with convenio INSS, the parsed margin, the benefit as Valor, CPF 0 and
        /// especie "PENSIONISTA".
        /// </summary>
        private Matriculas GetMatricula(Holerites novo, string beneficio)
        {
            Matriculas matricula = new Matriculas(Session);
            Matriculas[] matriculas = matricula.Itens(beneficio);
            if (matriculas != null && matriculas.Length > 0)
            {
                return matriculas[0];
            }
            matricula.Convenio = galriVex.Veloz.Framework.Convenios.INSS;
            matricula.Margem = novo.Margem;
            matricula.Valor = beneficio;
            matricula.ClienteCPF = 0;
            matricula.Especie = "PENSIONISTA";
            return matricula;
        }
        /// <summary>
        /// Same as the private overload, except that a built registration carries the given CPF.
        /// </summary>
        public Matriculas GetMatricula(Holerites novo, string beneficio, double cpf)
        {
            Matriculas matricula = new Matriculas(Session);
            Matriculas[] matriculas = matricula.Itens(beneficio);
            if (matriculas != null && matriculas.Length > 0)
            {
                return matriculas[0];
            }
            matricula.Convenio = galriVex.Veloz.Framework.Convenios.INSS;
            matricula.Margem = novo.Margem;
            matricula.Valor = beneficio;
            matricula.ClienteCPF = cpf;
            matricula.Especie = "PENSIONISTA";
            return matricula;
        }

        /// <summary>
        /// Posts a form with the benefit number and returns the whole response body. Any exception
        /// is logged and gives "", on which LerHtml stops at once; the parsing constructor then
        /// ends with no items and a margin of 0 when ValorBruto is 0.
        /// </summary>
        public String GetHTML(string ben)
        {
            HttpWebRequest WebRequest;
            string url = "http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP";

            #region benefício

            StreamReader StreamReader;

            try
            {
                //preenche o beneficio com 0 a esquerda.
                string venificoFormatado = "0000000000" + ben;
                // Left-pads to exactly 10 characters: "12345" becomes "0000012345", and a longer
                // input keeps only its last 10 characters.
                venificoFormatado = venificoFormatado.Substring(venificoFormatado.Length - 10, 10);

                #region conteudo

                string conteudo = "C_1=BLR00.11&C_2=&C_3=" + venificoFormatado + "&layout=8,69,10&submit=Transmite";

                #endregion conteudo

                WebRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
                WebRequest.Method = "POST";
                WebRequest.ContentType = "application/x-www-form-urlencoded";
                StreamWriter requestWriter = new StreamWriter(WebRequest.GetRequestStream());
                requestWriter.Write(conteudo);
                requestWriter.Close();
                StreamReader = new StreamReader(WebRequest.GetResponse().GetResponseStream());
                string strstreamText = StreamReader.ReadToEnd();
                StreamReader.Close();
                return strstreamText;
            }
            catch (Exception ex)
            {
                LogError.AddError(Session, ex, this, "gethtml(string ben)");
                return "";
            }

            #endregion benefício
        }

        /// <summary>
        /// Resolves a CPF from a registration number. It uses the page cached in dinfben when there
        /// is one, otherwise it fetches the page and caches it when it contains "Dependentes". It
        /// then fills Nome, Nascimento and especie and parses the CPF after "CPF.". It returns
        /// ClienteCPF, which keeps its earlier value if no CPF is found, and returns 0 on any
        /// exception.
        /// </summary>
        public double GetCPFByMAtricula(string matricula)
        {
            string html = "";
            try
            {
                html = "";
                Session infben = Session.Connections.INFBENDBSession;
                if (infben.ExecuteScalar("select count(*) from dinfben where matricula = @arg1", matricula) > 0)
                {
                    html = infben.GetFirstString("select html from dinfben where matricula = @arg1", matricula);
                }
                else
                {
                    #region Matricula

                    StreamReader StreamReader;

                    string url = "http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP";

                    //preenche o beneficio com 0 a esquerda.
                    string matriculaFormatada = "00000000000" + matricula;
                    // Padding with 11 zeros and then keeping the last 10 characters gives a
                    // 10-character value, so "123" becomes "0000000123".
                    matriculaFormatada = matriculaFormatada.Substring(matriculaFormatada.Length - 10, 10);

                    #region conteudo

                    string conteudo = "C_1=BLB00.22&C_2=&C_3=" + matriculaFormatada + "&layout=8,69,10&submit=Transmite";

                    #endregion conteudo

                    HttpWebRequest WebRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
                    WebRequest.Method = "POST";
                    WebRequest.ContentType = "application/x-www-form-urlencoded";
                    StreamWriter requestWriter = new StreamWriter(WebRequest.GetRequestStream());
                    requestWriter.Write(conteudo);
                    requestWriter.Close();
                    StreamReader = new StreamReader(WebRequest.GetResponse().GetResponseStream());
                    html = StreamReader.ReadToEnd();
                    if (html.Contains("Dependentes"))
                    {
                        // "insert ignore" skips the row instead of failing when it would duplicate
                        // a key; the cache row is stamped with today's year, month and day.
                        infben.ExecuteNonQuery("insert ignore into dinfben (ano, mes, dia, matricula, html) values (@arg1,@arg2,@arg3,@arg4,@arg5)", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, matricula, html);
                    }
                    StreamReader.Close();

                    #endregion Matricula
                }

                #region processamento
                string[] beneficios = html.Split(':');
                // Needs more than 13 colon-separated pieces, because pieces 4, 8 and 10 are read.
                // Each piece has a fixed number of trailing characters cut off (6, 5 and 4).
                if (beneficios.Length > 13)
                {
                    // Removes the listed label fragments, longer forms before shorter ones and
                    // with trims in between, so a shorter fragment is not stripped out of what
                    // remains of a longer one.
                    this.Nome = beneficios[4].Substring(0, beneficios[4].Length - 6)
                        .Replace("Nome da Mãe", "")
                        .Replace("Nome da Mae", "")
                        .Replace("Nome da Mã", "")
                        .Replace("Nome da Ma", "")
                        .Replace("Nome da M", "")
                        .Trim()
                        .Replace("Nome da", "")
                        .Replace("Nome d", "")
                        .Trim()
                        .Replace("Nome", "")
                        .Replace("  Nom", "")
                        .Replace("   No", "").Replace("    N", "")
                        .Trim();
                    this.Nascimento = beneficios[8].Substring(0, beneficios[8].Length - 5);
                    this.especie = beneficios[10].Substring(0, beneficios[10].Length - 4);
                    // The CPF is the text after the first ":" following "CPF.", up to one
                    // character before "Nacio". Quotes, backslashes, hyphens and dots are removed
                    // before parsing, and a parse failure ends in the outer catch with 0.
                    int index = html.IndexOf("CPF.");
                    if (index > 0)
                    {

                        index = html.IndexOf(":", index) + 1;
                        int ft = html.IndexOf("Nacio", index) - 1;
                        if (ft > 0)
                        {
                            this.ClienteCPF = double.Parse(html.Substring(index, ft - index).Replace("\"", "").Replace("\\", "").Replace("-", "").Replace(".", "").Trim());
                        }
                    }
                }
                #endregion

                return ClienteCPF;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a two-panel HTML fragment: header fields, then one row per item in Creditos, then
        /// the margin. Text fields and item values are HTML-encoded, while ValorBruto and
        /// ValorDescontos are appended with default number formatting.
        /// </summary>
        private string PrintHolerite(Holerites novo)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<div id=\"Holerite\">");
            builder.Append("<div id=\"pnlCadastros\">");
            builder.Append("<table>");
            builder.Append("<tbody>");
            builder.Append("<tr>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("Nome:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(WebUtility.HtmlEncode(novo.Nome));
            builder.Append("</td>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("Situacao:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(WebUtility.HtmlEncode(novo.Situacao));
            builder.Append("</td>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("MR:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(novo.ValorBruto);
            builder.Append("</td>");
            builder.Append("</tr>");
            builder.Append("<tr>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("Mes/Ano:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(WebUtility.HtmlEncode(novo.Competencia));
            builder.Append("</td>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("Banco:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(WebUtility.HtmlEncode(novo.Banco));
            builder.Append("</td>");
            builder.Append("<td class=\"trHeader\">");
            builder.Append("Descontos:");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append(novo.ValorDescontos);
            builder.Append("</td>");
            builder.Append("</tr>");
            builder.Append("</tbody>");
            builder.Append("</table>");
            builder.Append("</div>");
            builder.Append("<div id=\"pnlRubricas\">");
            builder.Append("<table>");
            builder.Append("<tbody>");
            builder.Append("<tr class=\"trHeader\">");
            builder.Append("<td>");
            builder.Append("Desc");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append("Valor");
            builder.Append("</td>");
            builder.Append("<td>");
            builder.Append("Tipo");
            builder.Append("</td>");
            builder.Append("</tr>");
            // Alternates row classes starting with trA, so three items give trA, trB, trA.
            int kv = 0;

            foreach (galriVex.Veloz.Framework.Rubricas r in novo.Creditos)
            {
                if (kv == 0)
                {
                    kv = 1;
                    builder.Append("<tr class=\"trA\">");
                }
                else
                {
                    kv = 0;
                    builder.Append("<tr class=\"trB\">");
                }

                builder.Append("<td>");
                builder.Append(WebUtility.HtmlEncode(r.Descrição));
                builder.Append("</td>");
                builder.Append("<td class=\"trAValor\">");
                builder.Append(WebUtility.HtmlEncode(r.Valor.ToString()));
                builder.Append("</td>");
                builder.Append("<td>");
                if (r.Tipo == galriVex.Veloz.Framework.TipoDeRubrica.Credito)
                {
                    builder.Append("Credito");
                }
                else if (r.Tipo == galriVex.Veloz.Framework.TipoDeRubrica.Desconto)
                {
                    builder.Append("Debito");
                }
                else
                {
                    // A Tipo that is neither Credito nor Desconto is written through its ToString.
                    builder.Append(r.Tipo);
                }
                builder.Append("</td>");
                builder.Append("</tr>");
            }

            builder.Append("<tr>");
            builder.Append("<td style=\"height=10px;\">");
            builder.Append("</td>");
            builder.Append("</tr>");
            builder.Append("<tr>");
            builder.Append("<td>");
            builder.Append("Margem:");
            builder.Append("</td>");
            builder.Append("<td>");
            // The margin is always shown with two decimals, for example 390 becomes "390.00" under
            // a culture that uses a dot as the decimal separator.
            builder.Append(novo.Margem.ToString("0.00"));
            builder.Append("</td>");
            builder.Append("</tr>");
            builder.Append("</tbody>");
            builder.Append("</table>");
            builder.Append("</div>");
            builder.Append("</div>");
            return builder.ToString();
        }

        public Holerites[] Itens(double CPF, string Matricula, int ano, int mes)
        {

            Type thistype = GetType();
            string criteria = "clienteCPF = @arg1 and matricula = @arg2 and ano = @arg3 and mes = @arg4 ";
            object[] values = new object[] { CPF, Matricula, ano, mes };
            return Itens(thistype, criteria, values);
        }

        public Holerites[] Itens(double CPF, string Matricula)
        {

            Type thistype = GetType();
            string criteria = "clienteCPF = @arg1 and matricula = @arg2  ";
            object[] values = new object[] { CPF, Matricula };
            return Itens(thistype, criteria, values);
        }

        public Holerites[] Itens(string Beneficio, int Count)
        {
            Type thistype = GetType();
            // Count is an int appended as "limit N", so only a number can enter the SQL text here.
            string criteria = "matricula = @arg1 limit " + Count;
            object[] values = new object[] { Beneficio };
            return Itens(thistype, criteria, values);
        }
        public Holerites[] Itens(string Beneficio)
        {
            Type thistype = GetType();
            string criteria = "matricula = @arg1 ";
            object[] values = new object[] { Beneficio };
            return Itens(thistype, criteria, values);
        }
        public Holerites[] Itens(string conditional, params object[] conditionalparans)
        {
            return Itens(GetType(), conditional, conditionalparans);
        }
        /// <summary>
        /// Casts every object returned by SelectWhere to Holerites and binds it to this instance's
        /// session through Inicialize, so the returned rows can run their own queries.
        /// </summary>
        public Holerites[] Itens(Type objecttype, string conditional, params object[] conditionalparans)
        {
            object[] vetor = SelectWhere(objecttype, 0, conditional, conditionalparans);
            List<Holerites> retorno = new List<Holerites>();
            foreach (Holerites item in vetor)
            {
                item.Inicialize(Session);
                retorno.Add(item);
            }
            return retorno.ToArray();
        }

        /// <summary>
        /// Not column-mapped; filled by GetCPFByMAtricula and GetMatricula(double).
        /// </summary>
        public string Nascimento { get; set; }

        /// <summary>
        /// Distinct from the Especie column property; holds the raw text read from the registration
        /// pages.
        /// </summary>
        public string especie { get; set; }

        /// <summary>
        /// Finds the registrations for a CPF. It uses the page cached in dtitula when there is one,
        /// otherwise it fetches the page and caches it when it contains "Nome". Up to three
        /// registrations are parsed from it and each is inserted into matriculas and nomes, where
        /// "insert ignore" skips duplicates. Only the first registration's number is returned; any
        /// failure outside the per-record blocks gives "".
        /// </summary>
        public string GetMatricula(double CPF)
        {
            try
            {
                string html = "";
                Session infben = Session.Connections.INFBENDBSession;
                if (infben.ExecuteScalar("select count(*) from dtitula where cpf = @arg1", CPF) > 0)
                {
                    html = infben.GetFirstString("select html from dtitula where cpf = @arg1", CPF);
                }
                else
                {
                    Matricula = "";
                    #region Matricula

                    StreamReader StreamReader;

                    string url = "http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP";

                    //preenche o beneficio com 0 a esquerda.
                    string matriculaFormatada = "00000000000" + CPF.ToString();
                    // Left-pads to exactly 11 characters, so 123456789 becomes "00123456789".
                    matriculaFormatada = matriculaFormatada.Substring(matriculaFormatada.Length - 11, 11);

                    #region conteudo

                    string conteudo = "C_1=BLB00.17&C_2=&C_3=" + matriculaFormatada + "&layout=8,69,11,1&submit=Transmite";

                    #endregion conteudo

                    HttpWebRequest WebRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
                    WebRequest.Method = "POST";
                    WebRequest.ContentType = "application/x-www-form-urlencoded";
                    StreamWriter requestWriter = new StreamWriter(WebRequest.GetRequestStream());
                    requestWriter.Write(conteudo);
                    requestWriter.Close();
                    StreamReader = new StreamReader(WebRequest.GetResponse().GetResponseStream());
                    html = StreamReader.ReadToEnd();

                    StreamReader.Close();

                    #endregion Matricula

                    if (html.Contains("Nome"))
                    {
                        infben.ExecuteNonQuery("insert ignore into dtitula (ano, mes, dia, cpf, html) values (@arg1,@arg2,@arg3,@arg4,@arg5)", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, CPF, html);
                    }

                }

                Session inss = Session.Connections.INSSDBSession;
                Session MatriculasIndexer = Session.Connections.MatriculasIndexerSession;

                #region processamento
                // Needs more than 15 colon-separated pieces. Records sit 10 pieces apart, starting
                // at 4, 14 and 24: name at +0, birth at +4, especie at +6 and the benefit field at
                // +9. Each record has its own try with an empty catch, so a page with fewer
                // records still keeps the earlier ones.
                string[] beneficios = html.Split(':');
                if (beneficios.Length > 15)
                {
                    try
                    {
                        Nome = beneficios[4].Replace("NIT.", "").Trim();
                        Nascimento = beneficios[8].Replace("DIB.", "").Trim();
                        especie = beneficios[10].Replace("OL .", "").Replace("OL.", "").Trim();
                        // The registration number is the text between the first and second "*",
                        // and it is used only when the split yields more than two pieces.
                        string[] beneficio = beneficios[13].Split('*');
                        if (beneficio.Length > 2)
                        {
                            Matricula = beneficio[1];
                        }
                        if (Matricula != "")
                        {
                            // The same registration is written to the INSS matriculas table and to
                            // the indexer's nomes table, with the CPF and birth date converted
                            // through the CPF and Nascimento types.
                            inss.ExecuteNonQuery("insert ignore into matriculas (cpf,matricula,nome,especie,nascimento) values (@arg1,@arg2,@arg3,@arg4,@arg5)", new CPF(CPF).Value, Matricula, Nome, especie, new Nascimento(Nascimento).Value);
                            MatriculasIndexer.ExecuteNonQuery("insert ignore into nomes (cpf,matricula,nome,convenio) values (@arg1,@arg2,@arg3,@arg4)", new CPF(CPF).Value, Matricula, Nome, (int)Convenios.INSS);
                        }
                    }
                    catch { }
                    // The second and third records use local variables, so only the first record
                    // sets Nome, Nascimento, especie and the returned Matricula.
                    try
                    {
                        string nome = beneficios[14].Replace("NIT.", "").Trim();
                        string nascimento = beneficios[18].Replace("DIB.", "").Trim();
                        string especie = beneficios[20].Replace("OL .", "").Replace("OL.", "").Trim();
                        string[] beneficio = beneficios[23].Split('*');
                        string matricula = "";
                        if (beneficio.Length > 2)
                        {
                            matricula = beneficio[1];
                        }
                        if (matricula != "")
                        {
                            inss.ExecuteNonQuery("insert ignore into matriculas (cpf,matricula,nome,especie,nascimento) values (@arg1,@arg2,@arg3,@arg4,@arg5)", new CPF(CPF).Value, matricula, nome, especie, new Nascimento(nascimento).Value);
                            MatriculasIndexer.ExecuteNonQuery("insert ignore into nomes (cpf,matricula,nome,convenio) values (@arg1,@arg2,@arg3,@arg4)", new CPF(CPF).Value, matricula, nome, (int)Convenios.INSS);
                        }
                    }
                    catch { }
                    try
                    {
                        string nome = beneficios[24].Replace("NIT.", "").Trim();
                        string nascimento = beneficios[28].Replace("DIB.", "").Trim();
                        string especie = beneficios[30].Replace("OL .", "").Replace("OL.", "").Trim();
                        string matricula = "";
                        string[] beneficio = beneficios[33].Split('*');
                        if (beneficio.Length > 2)
                        {
                            matricula = beneficio[1];
                        }
                        if (matricula != "")
                        {
                            inss.ExecuteNonQuery("insert ignore into matriculas (cpf,matricula,nome,especie,nascimento) values (@arg1,@arg2,@arg3,@arg4,@arg5)", new CPF(CPF).Value, matricula, nome, especie, new Nascimento(nascimento).Value);
                            MatriculasIndexer.ExecuteNonQuery("insert ignore into nomes (cpf,matricula,nome,convenio) values (@arg1,@arg2,@arg3,@arg4)", new CPF(CPF).Value, matricula, nome, (int)Convenios.INSS);
                        }
                    }
                    catch { }
                }
                #endregion
                return Matricula;
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }
}
