/*
 * Maps a row of the clientes table: address fields length-checked on assignment, up to four DDD
 * and phone pairs, and a CPF. Lists of matrículas and acionamentos are loaded lazily by that CPF.
 * Each private filter helper turns one Filtro into a SQL fragment for a where clause over
 * clientes. The fragment starts with " and ", or is empty when the filter is inactive. Several
 * fragments refer to matriculas.valor or matriculas.convenio, so that clause needs matriculas
 * joined. List filters read Filtro.Exato; range filters use Maior as the lower bound and Menor as
 * the upper.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("clientes")]
    public class Clientes : BaseClass
    {
        private string endereco = "";

        private string bairro = "";

        private string cidade = "";

        private string cep = "";
        private string uf;
        private List<Matriculas> matriculas;

        private List<Acionamentos>
            acionamentos;

        private string nome = "";

        /// <summary>
        /// Nome and Nascimento carry no DBColumnProperty, unlike the other mapped fields.
        /// </summary>
        private DateTime nascimento;

        /// <summary>
        /// Parameterless construction only clears fields; it neither calls Inicialize nor attaches
        /// the Saving and Opening handlers, as the Session constructor does.
        /// </summary>
        public Clientes()
        {
            Clear();
        }

        /// <summary>
        /// Resets CPF, address, phones and both lists, while nome and nascimento keep their values.
        /// UF is assigned through its setter and so goes through Trim.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            acionamentos = new List<Acionamentos>();

            cpf = 0;

            matriculas = new List<Matriculas>();
            bairro = "";
            cep = "";
            cidade = "";
            DDD1 = "";
            DDD2 = "";
            DDD3 = "";
            DDD4 = "";
            Logradouro = "";
            Telefone1 = "";
            Telefone2 = "";
            Telefone3 = "";
            Telefone4 = "";
            UF = "";
        }

        public Clientes(Session session) : base(session)
        {
            Inicialize(session);
            Clear();
            Saving += Clientes_Saving;
            Opening += Clientes_Opening;
        }

        private void Clientes_Opening(object sender, BaseClassDataRequestEventArgs e)
        {
        }

        private void Clientes_Saving(object sender, BaseClassDataRequestEventArgs e)
        {
        }

        /// <summary>
        /// Each address setter passes the value through BaseClass.Trim together with a maximum
        /// length and a field name.
        /// </summary>
        [DBColumnProperty("logradouro", DBFieldTypes.dbVarChar, 60, false, false)]
        public string Logradouro
        {
            get { return endereco; }
            set { endereco = Trim(value, 60, "endereco"); }
        }

        [DBColumnProperty("bairro", DBFieldTypes.dbVarChar, 40, false, false)]
        public string Bairro
        {
            get { return bairro; }
            set { bairro = Trim(value, 50, "bairro"); }
        }


        [DBColumnProperty("cidade", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Cidade
        {
            get { return cidade; }
            set { cidade = Trim(value, 50, "cidade"); }
        }

        [DBColumnProperty("uf", DBFieldTypes.dbVarChar, 2, false, false)]
        public string UF
        {
            get { return uf; }
            set { uf = Trim(value, 2, "uf"); }
        }

        [DBColumnProperty("cep", DBFieldTypes.dbVarChar, 11, false, false)]
        public string CEP
        {
            get { return cep; }
            set { cep = Trim(value, 11, "cep"); }
        }

        /// <summary>
        /// CPF is held as a double although the column is bigint. OpenCPF and both lazy loaders
        /// pass this value as their query argument.
        /// </summary>
        [DBColumnProperty("cpf", DBFieldTypes.dbBigint, 0, false, false)]
        public double cpf { get; set; }

        [DBColumnProperty("ddd1", DBFieldTypes.dbVarChar, 5, false, false)]
        public string DDD1 { get; set; }

        [DBColumnProperty("telefone1", DBFieldTypes.dbVarChar, 14, false, false)]
        public string Telefone1 { get; set; }

        [DBColumnProperty("ddd2", DBFieldTypes.dbVarChar, 5, false, false)]
        public string DDD2 { get; set; }

        [DBColumnProperty("telefone2", DBFieldTypes.dbVarChar, 14, false, false)]
        public string Telefone2 { get; set; }

        [DBColumnProperty("ddd3", DBFieldTypes.dbVarChar, 5, false, false)]
        public string DDD3 { get; set; }

        [DBColumnProperty("telefone3", DBFieldTypes.dbVarChar, 14, false, false)]
        public string Telefone3 { get; set; }

        [DBColumnProperty("ddd4", DBFieldTypes.dbVarChar, 5, false, false)]
        public string DDD4 { get; set; }

        [DBColumnProperty("telefone4", DBFieldTypes.dbVarChar, 14, false, false)]
        public string Telefone4 { get; set; }

        /// <summary>
        /// Loads matrículas for cpf on the first read, and again on every read while the list is
        /// empty, so a client with none queries each time. cpf must be set before the first read,
        /// and assigning the property replaces the cached list.
        /// </summary>
        public List<Matriculas> Matriculas
        {
            get
            {
                if (matriculas == null || matriculas.Count <= 0)
                {
                    if (matriculas == null) matriculas = new List<Matriculas>();
                    var objB = new Matriculas(Session);
                    matriculas.AddRange(objB.Itens(cpf));
                }

                return matriculas;
            }
            set { matriculas = value; }
        }

        /// <summary>
        /// Follows the same caching rule as Matriculas, but queries through the session passed in
        /// and keeps the rows ActiveItens returns for clienteCPF = cpf. A non-empty cached list is
        /// returned as is, even when a different session is passed.
        /// </summary>
        public List<Acionamentos> GetAcionamentos(Session session)
        {
            if (acionamentos == null || acionamentos.Count <= 0)
            {
                var objB = new Acionamentos(session);
                var c = new List<BaseClass>(objB.ActiveItens("clienteCPF = @arg1 ", cpf));

                acionamentos = new List<Acionamentos>();

                foreach (var baseClass in c)
                {
                    acionamentos.Add((Acionamentos)baseClass);
                }
            }

            return acionamentos;
        }


        #region Filtros específicos

        /// <summary>
        /// For Exato {"INSS", "SIAPE"} this yields " and ( matriculas.convenio='INSS' or
        /// matriculas.convenio='SIAPE')". Blank entries are skipped, and each value is escaped with
        /// MySqlHelper.EscapeString.
        /// </summary>
        private string GetConveniosFiltro(Filtro Convenios)
        {
            string strSQL = "";
            var strSQLEnd = "";
            if (Convenios.Ativo)
            {
                strSQL += " and (";
                var fist = true;
                foreach (var x in Convenios.Exato)
                {
                    var str = MySqlHelper.EscapeString(x.ToString().Trim());
                    if (str != "")
                        if (fist)
                        {
                            strSQL += " matriculas.convenio='" + str + "'";
                            fist = false;
                        }
                        else
                        {
                            strSQL += " or matriculas.convenio='" + str + "'";
                        }
                }

                strSQL += ")";
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Only Exato[0] counts, compared in lower case. "contendo" keeps clients with at least one
        /// rubricas row for their CPF, and "não contendo" those with none. Any other text adds
        /// nothing, and an active filter needs a non-empty Exato.
        /// </summary>
        private string GetcontemDividas(Filtro Dividas)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Dividas.Ativo)
            {
                if (Dividas.Exato[0].ToString().ToLower() == "contendo")
                {
                    strSQL = " and (select count(*) from rubricas where clientes.cpf = rubricas.clienteCPF) > 0 ";
                }
                else if (Dividas.Exato[0].ToString().ToLower() == "não contendo")
                {
                    strSQL = " and (select count(*) from rubricas where clientes.cpf = rubricas.clienteCPF) <= 0 ";
                }
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Exato {"5", "7"} yields a count subquery over acionamentos with disabled 0 or 2 for the
        /// client's CPF. Its condition is "and ( ( ocorrenciaid='5' or ocorrenciaid='7')) ) &gt; 0
        /// ". The count subquery opens first, and strSQLEnd closes both the condition group and the
        /// subquery before the comparison.
        /// </summary>
        private static string GetAcionamentoFiltro(Filtro Acionamento)
        {
            var strSQL = "";
            var strSQLEnd = "";
            var strTerm = "";

            if (Acionamento.Ativo)
            {
                strSQL =
                    " and (select count(*) from acionamentos where (acionamentos.disabled = 0 or acionamentos.disabled = 2) and clientes.cpf = acionamentos.clienteCPF and (";
            }

            if (Acionamento.Ativo)
            {
                strSQL += " (";
                var fist = true;
                foreach (var x in Acionamento.Exato)
                {
                    var str = x.ToString().Trim();
                    if (str != "")
                        if (str == "(Não Acionados)")
                        {
                            strSQL += (fist ? "" : " or ") + "acionamentos.id > 0";
                            fist = false;
                            strTerm = " <= 0 ";
                        }
                        else if (str == "(Acionados)")
                        {
                            strSQL += (fist ? "" : " or ") + "acionamentos.id > 0";
                            fist = false;
                            strTerm = " > 0 ";
                        }
                        else
                        {
                            strTerm = " > 0 ";
                            if (fist)
                            {
                                strSQL += " ocorrenciaid='" + MySqlHelper.EscapeString(str) + "'";
                                fist = false;
                            }
                            else
                            {
                                strSQL += " or ocorrenciaid='" + MySqlHelper.EscapeString(str) + "'";
                            }
                        }
                }

                strSQL += ")";
                strSQLEnd = ") ) " + strTerm;
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// For Exato {"A", "B"} this yields " and (select count(*) from rubricas where clientes.cpf
        /// = rubricas.clienteCPF and ( ( nome='A' or nome='B')) ) &gt; 0 ". This keeps clients with
        /// a rubrica under any of those names.
        /// </summary>
        private static string GetBancosFiltro(Filtro Bancos)
        {
            var strSQL = "";
            var strSQLEnd = "";
            var strTerm = "";

            if (Bancos.Ativo)
            {
                strSQL = " and (select count(*) from rubricas where clientes.cpf = rubricas.clienteCPF and (";
            }

            if (Bancos.Ativo)
            {
                strSQL += " (";
                var fist = true;
                foreach (var x in Bancos.Exato)
                {
                    var str = MySqlHelper.EscapeString(x.ToString().Trim());
                    if (str != "")
                    {
                        strTerm = " > 0 ";
                        if (fist)
                        {
                            strSQL += " nome='" + str + "'";
                            fist = false;
                        }
                        else
                        {
                            strSQL += " or nome='" + str + "'";
                        }
                    }
                }

                strSQL += ")";
                strSQLEnd = ") ) " + strTerm;
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        private static string GetCampanhaFiltro(Filtro Campanha)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Campanha.Ativo)
            {
                bool fist;
                fist = true;

                foreach (var x in Campanha.Exato)
                {
                    var str = x.ToString().Trim();
                    if (str != "")
                        if (str != "(Sem Campanha)" && str != "(Em Campanha)")
                            if (fist)
                            {
                                fist = false;
                            }
                }
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Compares the birth year against the current year Y, with Maior exclusive and Menor
        /// inclusive. Maior 30 and Menor 40 give birth year &lt; Y - 30 and &gt;= Y - 40, which is
        /// ages 31 to 40 by year alone. An active filter with neither bound adds nothing.
        /// </summary>
        private static string GetIdadeFiltro(Filtro Idade)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Idade.Ativo)
            {
                strSQL = " and ";
            }

            if (Idade.Ativo)
            {
                if (Idade.Maior != null && Idade.Menor != null)
                    return " and YEAR(clientes.nascimento) <  (YEAR(CURDATE()) - " + Idade.Maior +
                           ")  and YEAR(clientes.nascimento) >=  (YEAR(CURDATE()) -" + Idade.Menor + ")";
                if (Idade.Menor != null)
                    return
                        " and YEAR(clientes.nascimento) >=  (YEAR(CURDATE()) -" + Idade.Menor + ")";
                if (Idade.Maior != null)
                    return " and YEAR(clientes.nascimento) <  (YEAR(CURDATE()) - " + Idade.Maior + ") ";
                return "";
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Keeps rows whose matrícula has at least one rubrica with valor in (Maior, Menor]: Maior
        /// 100 and Menor 500 accept 500 but not 100. The subquery is correlated to matriculas.valor
        /// of the outer query, and the bounds are inserted as text.
        /// </summary>
        private static string GetMRFiltro(Filtro MR)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (MR.Ativo)
            {
                strSQL = " and ";
            }

            if (MR.Ativo)
            {
                if (MR.Maior != null && MR.Menor != null)
                    return
                        " and (select count(rubricas.clienteCPF) from rubricas where rubricas.matricula = matriculas.valor and rubricas.valor > " +
                        MR.Maior + " and rubricas.valor <=  " + MR.Menor + " ) > 0 ";
                if (MR.Menor != null)
                    return
                        " and (select count(rubricas.clienteCPF) from rubricas where rubricas.matricula = matriculas.valor and  rubricas.valor <=  " +
                        MR.Menor + " ) > 0 ";
                if (MR.Maior != null)
                    return
                        " and (select count(rubricas.clienteCPF) from rubricas where rubricas.matricula  = matriculas.valor and rubricas.valor > " +
                        MR.Maior + " ) > 0 ";
                return "";
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Same shape as GetMRFiltro, applied to holerites.margem for the matrícula instead of
        /// rubrica values.
        /// </summary>
        private static string GetMargemFiltro(Filtro Margem)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Margem.Ativo)
            {
                strSQL = " and ";
            }

            if (Margem.Ativo)
            {
                if (Margem.Maior != null && Margem.Menor != null)
                    return
                        " and (select count(*) from holerites where  holerites.matricula  = matriculas.valor and holerites.margem > " +
                        Margem.Maior + " and holerites.margem <=  " + Margem.Menor + " ) > 0 ";
                if (Margem.Menor != null)
                    return
                        " and (select count(*) from holerites where holerites.matricula  = matriculas.valor and  holerites.margem <=  " +
                        Margem.Menor + " ) > 0 ";
                if (Margem.Maior != null)
                    return
                        " and (select count(*) from holerites where holerites.matricula = matriculas.valor and  holerites.margem  >  " +
                        Margem.Maior + " ) > 0 ";
                return "";
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// Each active filter becomes an OR list, the lists are ANDed and the whole is wrapped in "
        /// and (...)". "(Em Branco)" matches an empty column. For example, UF {"SP"} with Cidade
        /// {"(Em Branco)"} gives " and ( (uf='SP') and(cidade=''))".
        /// </summary>
        private static string GetEnderecoFiltro(Filtro UF, Filtro Cidade, Filtro Bairro)
        {
            var strSQL = "";
            var strSQLEnd = "";
            if (UF.Ativo || Cidade.Ativo || Bairro.Ativo)
            {
                strSQL = " and (";
                strSQLEnd = ")";
            }

            if (UF.Ativo)
            {
                strSQL += " (";
                var fist = true;
                foreach (var x in UF.Exato)
                {
                    var str = MySqlHelper.EscapeString(x.ToString().Trim());
                    if (str != "")
                    {
                        if (str == "(Em Branco)") str = "";
                        if (fist)
                        {
                            strSQL += "uf='" + str + "'";
                            fist = false;
                        }
                        else
                        {
                            strSQL += " or uf='" + str + "'";
                        }
                    }
                }

                strSQL += ")";
            }

            if (Cidade.Ativo)
            {
                // Cidade is joined with "and(" only when a UF group precedes it, and Bairro checks
                // for either earlier group.
                if (UF.Ativo)
                    strSQL += " and(";
                else
                    strSQL += " (";
                var fist = true;
                foreach (var x in Cidade.Exato)
                {
                    var str = MySqlHelper.EscapeString(x.ToString().Trim());
                    if (str != "")
                    {
                        if (str == "(Em Branco)") str = "";
                        if (fist)
                        {
                            strSQL += "cidade='" + str + "'";
                            fist = false;
                        }
                        else
                        {
                            strSQL += " or cidade='" + str + "'";
                        }
                    }
                }

                strSQL += ")";
            }

            if (Bairro.Ativo)
            {
                if (Cidade.Ativo || UF.Ativo)
                    strSQL += " and(";
                else
                    strSQL += " (";
                var fist = true;
                foreach (var x in Bairro.Exato)
                {
                    var str = MySqlHelper.EscapeString(x.ToString().Trim());
                    if (str != "")
                    {
                        if (str == "(Em Branco)") str = "";
                        if (fist)
                        {
                            strSQL += "bairro='" + str + "'";
                            fist = false;
                        }
                        else
                        {
                            strSQL += " or bairro='" + str + "'";
                        }
                    }
                }

                strSQL += ")";
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// "contendo" keeps clients with a non-empty logradouro, and "não contendo" those with an
        /// empty one. Either way, the result is a single logradouro test.
        /// </summary>
        private static string GetcontemEnderecoFiltro(Filtro Endereco)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Endereco.Ativo)
            {
                if (Endereco.Exato[0].ToString().ToLower() == "contendo")
                {
                    strSQL = " and logradouro != '' ";
                    strSQLEnd = " ";
                }
                else if (Endereco.Exato[0].ToString().ToLower() == "não contendo")
                {
                    strSQL = " ";
                    strSQLEnd = " and logradouro = '' ";
                }
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        /// <summary>
        /// "contendo" requires at least one of the four phone columns to be non-empty, and "não
        /// contendo" requires all four to be empty.
        /// </summary>
        private static string GetcontemTelefoneFiltro(Filtro Telefone)
        {
            var strSQL = "";
            var strSQLEnd = "";

            if (Telefone.Ativo)
            {
                if (Telefone.Exato[0].ToString().ToLower() == "contendo")
                {
                    strSQL =
                        " and (telefone1 != '' or telefone2 != '' or telefone3 != '' or telefone4 != '')";
                    strSQLEnd = " ";
                }
                else if (Telefone.Exato[0].ToString().ToLower() == "não contendo")
                {
                    strSQL =
                        " and (telefone1 = '' and telefone2 = '' and telefone3 = '' and telefone4 = '')";
                    strSQLEnd = " ";
                }
            }

            strSQL += strSQLEnd;
            return strSQL;
        }

        #endregion

        /// <summary>
        /// cpf is set before the query, so it keeps the requested value even when no row matches,
        /// and the lazy lists load by it. Only rows with disabled 0 or 2 are opened.
        /// </summary>
        public bool OpenCPF(double cpf)
        {
            this.cpf = cpf;
            return Open(this, "cpf = @arg1 and (disabled = 0 or disabled = 2)", cpf);
        }

        /// <summary>
        /// Runs the same query, with the same disabled conditions, as OpenCPF.
        /// </summary>
        public bool OpenCPFForInclude(double cpf)
        {
            this.cpf = cpf;
            return Open(this, "cpf = @arg1 and (disabled = 0 or disabled = 2)", cpf);
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public DateTime Nascimento
        {
            get { return nascimento; }
            set { nascimento = value; }
        }

        /// <summary>
        /// Subtracts years only, so someone born in December counts as a year older from January
        /// onward. With Nascimento unset, DateTime.MinValue in year 1, the result is the current
        /// year minus 1.
        /// </summary>
        public int GetIdade()
        {
            var dd = DateTime.Now;
            return dd.Year - Nascimento.Year;
        }

        public enum ModelosConsulta
        {
            SemCampanha,
            ComCampanha,
            Todos
        }
    }
}
