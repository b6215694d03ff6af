/*
 * Reads and writes person data keyed by CPF (birth date, name, addresses and phones) through the
 * VelozCadDBSession connection, and fills gaps from a remote XML lookup. VelozCad.Open first calls
 * ConsultaConfirmeOnline. That method fetches XML and stores each parsed registro through Insert,
 * InsertTelefone and InsertEndereco, but only when the lookup is enabled in configs and the CPF
 * has no cadastros row and no system-2 phones or addresses. Open then reads the cadastros row into
 * the properties. Enderecos and Telefones load and cache their lists on first read, and the insert
 * methods clear those caches. Filtro holds optional lower, upper or exact match values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace galriVex.Veloz.Framework
{
    /// <summary>
    /// One person's data loaded by CPF. The Session passed to the constructor supplies the
    /// VelozCadDBSession connection used by every query.
    /// </summary>
    public class VelozCad
        {
            Session Session;
            public VelozCad(Session SLDSession)
            {
                Session = SLDSession;
            }

            public JALNOTO.Framework.Nascimento Nascimento { get; set; }
            public string Nome { get; set; }
            public JALNOTO.Framework.CPF CPF { get; set; }

            /// <summary>
            /// Address cache. Null means not yet loaded, and InsertEndereco sets it back to null so
            /// the next read reloads from the table.
            /// </summary>
            List<Enderecos> _Enderecos;
            public List<Enderecos> Enderecos
            {
                get
                {
                    // Without a positive CPF value, a fresh empty list is returned and nothing is
                    // cached.
                    if (this.CPF.Value > 0)
                    {
                        if (_Enderecos == null)
                        {
                            _Enderecos = new List<Enderecos>();
                            var Dados = Session.Connections.VelozCadDBSession.GetObjects("select logradouro,bairro,cep,cidade,uf,sistema from enderecos where cpf = @arg1", CPF.Value);
                            // Columns are read by position in select order: logradouro, bairro,
                            // cep, cidade, uf, sistema.
                            if (Dados != null && Dados.Length > 0) foreach (var Linha in Dados)
                                {
                                    var Registro = new Enderecos();
                                    Registro.Endereco = Linha[0].ToString();
                                    Registro.Bairro = Linha[1].ToString();
                                    // cep is parsed as int and cast to Cep, so a non-numeric value
                                    // throws. The cache field was already assigned, so rows added
                                    // before the exception stay cached.
                                    Registro.CEP = (JALNOTO.Framework.Cep)int.Parse(Linha[2].ToString());
                                    Registro.Cidade = Linha[3].ToString();
                                    Registro.UF = Linha[4].ToString();
                                    Registro.Sistema = int.Parse(Linha[5].ToString());
                                    _Enderecos.Add(Registro);
                                }
                        }
                        return _Enderecos;
                    }
                    return new List<Enderecos>();
                }
            }

            List<Telefones> _Telefones;
            public List<Telefones> Telefones
            {
                get
                {
                    // Same positive-CPF rule as Enderecos, tested through a cast of CPF to long.
                    if ((long)this.CPF > 0)
                    {
                        if (_Telefones == null)
                        {
                            _Telefones = new List<Telefones>();
                            var Dados = Session.Connections.VelozCadDBSession.GetObjects("select cpf,ddd,telefone,sistema from telefones where cpf = @arg1", CPF.Value);
                            if (Dados != null && Dados.Length > 0)
                                foreach (var Linha in Dados)
                                {
                                    var Registro = new Telefones();
                                    // The stored cpf text is parsed as double, then cast back to
                                    // CPF.
                                    Registro.CPF = (JALNOTO.Framework.CPF)double.Parse(Linha[0].ToString());
                                    // The ddd and telefone columns are combined into a single
                                    // Telefone value.
                                    Registro.Telefone = new JALNOTO.Framework.Telefone(Linha[1].ToString(), Linha[2].ToString());
                                    Registro.Sistema = int.Parse(Linha[3].ToString());
                                    _Telefones.Add(Registro);
                                }
                        }
                        return _Telefones;
                    }
                    return new List<Telefones>();
                }
            }

            public bool Open(double CPF)
            {

                try
                {
                    // Any lookup exception is swallowed so the local read still runs. That
                    // includes the "Usuário inexistente" exception that ConsultaConfirmeOnline
                    // rethrows.
                    ConsultaConfirmeOnline((JALNOTO.Framework.CPF)CPF);
                }
                catch {  }

                // "limit 1" returns at most one row. Its columns are nascimento, nome and cpf, in
                // that order.
                var Dados = Session.Connections.VelozCadDBSession.GetObjects("select nascimento,nome,cpf from cadastros where cpf = @arg1 limit 1", CPF);
                if (Dados != null && Dados.Length >= 1)
                {
                    Nascimento = (JALNOTO.Framework.Nascimento)Dados[0][0].ToString();
                    Nome = Dados[0][1].ToString();
                    this.CPF = (JALNOTO.Framework.CPF)double.Parse(Dados[0][2].ToString());
                    return true;
                }
                else
                {
                    // When no row is found, the properties are reset to empty or zero, so values
                    // from an earlier Open do not linger.
                    Nascimento = (JALNOTO.Framework.Nascimento)"";
                    Nome = "";
                    this.CPF = (JALNOTO.Framework.CPF)0L;
                    return false;
                }
            }

            public bool Insert(string Nascimento, string Nome, double CPF)
            {
                // Default birth date, used when the argument is exactly "". For example,
                // Insert("", "Ana", 123) stores the Value of "19000101". A null argument is not ""
                // and goes to the cast as is.
                var n = (JALNOTO.Framework.Nascimento)"19000101";

                if (Nascimento != "")
                {
                    n = (JALNOTO.Framework.Nascimento)Nascimento;
                }

                // "insert ignore" skips rows the table rejects, such as duplicate keys. Those
                // affect 0 rows, so the method returns false.
                return Session.Connections.VelozCadDBSession.ExecuteNonQuery("insert ignore into cadastros (nascimento,nome,cpf) values (@arg1,@arg2,@arg3)", n.Value, Nome, CPF) > 0;
            }

            public bool InsertEndereco(double CPf, string Endereco, string Bairro, string cep, string Cidade, string UF, int Sistema)
            {
                double CEP = 0;
                if (cep == null) { cep = ""; }
                // Common separators are stripped. For example, "12.345-678" becomes "12345678" and
                // parses to 12345678.
                cep = cep.Replace("-", "");
                cep = cep.Replace(".", "");
                cep = cep.Replace("(", "");
                cep = cep.Replace(")", "");
                cep = cep.Replace("\\", "");
                cep = cep.Replace("/", "");
                cep = cep.Replace("_", "");
                cep = cep.Replace(" ", "");
                cep = cep.Trim();
                // The leading "0" makes an empty string parse as 0. Any other character left over,
                // such as a letter, makes double.Parse throw.
                CEP = double.Parse("0" + cep);
                // Clearing the cache makes the next Enderecos read reload, including this row.
                _Enderecos = null;
                return Session.Connections.VelozCadDBSession.ExecuteNonQuery("insert ignore into enderecos (cpf,logradouro,bairro,cEP,cidade,uf,sistema) values (@arg1,@arg2,@arg3,@arg4,@arg5,@arg6,@arg7)", CPf, Endereco, Bairro, CEP, Cidade, UF, Sistema) > 0;

            }

            public bool InsertTelefone(double CPF, string ddd, string telefone, int Sistema)
            {
                int DDD = 0;
                if (ddd == null) { ddd = ""; }
                ddd = ddd.Replace("-", "");
                ddd = ddd.Replace(".", "");
                ddd = ddd.Replace("(", "");
                ddd = ddd.Replace(")", "");
                ddd = ddd.Replace("\\", "");
                ddd = ddd.Replace("/", "");
                ddd = ddd.Replace("_", "");
                ddd = ddd.Replace(" ", "");
                ddd = ddd.Trim();
                // Same cleanup as InsertEndereco's cep: "(11)" becomes "11" and parses to 11, and
                // an empty value becomes 0.
                DDD = int.Parse("0" + ddd);
                int telefonei = 0;
                if (telefone == null) { telefone = ""; }
                telefone = telefone.Replace("-", "");
                telefone = telefone.Replace(".", "");
                telefone = telefone.Replace("(", "");
                telefone = telefone.Replace(")", "");
                telefone = telefone.Replace("\\", "");
                telefone = telefone.Replace("/", "");
                telefone = telefone.Replace("_", "");
                telefone = telefone.Replace(" ", "");
                telefone = telefone.Trim();
                // Parsed as int. For example, "9876-5432" gives 98765432, while digits above
                // int.MaxValue (2147483647) throw OverflowException.
                telefonei = int.Parse("0" + telefone);
                _Telefones = null;
                return Session.Connections.VelozCadDBSession.ExecuteNonQuery("insert ignore into telefones (cpf,ddd,telefone,sistema) values (@arg1,@arg2,@arg3,@arg4)", CPF, DDD, telefonei, Sistema) > 0;
            }

            public string GetCUUser()
            {
                // Reads the lookup user name stored in configs under 'confirmeus'.
                return Session.Connections.VelozCadDBSession.Connections.VelozCadDBSession.GetFirstString("select valor from configs where nome = 'confirmeus'");
            }

            public string GetCUPassword()
            {
                // Reads the lookup password stored in configs under 'confirmeps'.
                return Session.Connections.VelozCadDBSession.GetFirstString("select valor from configs where nome = 'confirmeps'");
            }

            public void ConsultaConfirmeOnline(JALNOTO.Framework.CPF cpf)
            {
                // A second VelozCad on the same Session serves IsActive and the credential reads.
                var vc = new VelozCad(Session);
                // Only sistema = 2 rows are counted. This method writes that same value below, so
                // results from an earlier lookup mark the CPF as already done.
                var jacomtelefone = Session.Connections.VelozCadDBSession.ExecuteScalar("select count(*) from telefones where cpf = @arg1 and sistema = 2", cpf.Value) > 0;

                var jacomendereco = Session.Connections.VelozCadDBSession.ExecuteScalar("select count(*) from enderecos where cpf = @arg1 and sistema = 2", cpf.Value) > 0;

                var jacomcadastro = Session.Connections.VelozCadDBSession.ExecuteScalar("select count(*) from cadastros where cpf = @arg1", cpf.Value) > 0;

                // The remote lookup runs only when there is no system-2 phone, no system-2 address
                // and no cadastros row, and IsActive is true.
                if ((jacomendereco == false && jacomtelefone == false) )
                {
                    if (jacomcadastro == true)
                    {
                        return;
                    }

                    if (vc.IsActive())
                    {
                        var cu = vc.GetCUUser();
                        var cp = vc.GetCUPassword();
                        var Registros = new List<registro>();

                        try
                        {
                            var cpfi = cpf.ValueWithoutCharacters();

                            // The credentials and the CPF value from ValueWithoutCharacters go
                            // into the query string of the request URL.
                            var requisicaoWeb = "http://consulta2.confirmeonline.com.br/Integracao/index.jsp?US=" + cu + "&PS=" + cp + "&SG=CONFI&PP=10&OP=1&CC=" + cpfi + "&GR=0&PG=1&C=1&Z=1";

                            // Given a URL, XmlTextReader fetches and streams the response. A null
                            // XmlResolver stops it resolving external resources such as DTDs.
                            var reader = new XmlTextReader(requisicaoWeb);
                            reader.XmlResolver = null;

                            string currentElement = "";
                            string currentValue = "";
                            registro r = null;

                            using (reader)
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // Each element name picks a field of the current registro. An
                                    // EMAILS element adds the current registro to Registros and
                                    // starts a new one.
                                    currentElement = reader.Name;

                                    // Advances one node and takes that node's Value as the
                                    // element's text.
                                    reader.Read();
                                    // Removes "--", "null" and "NULL" and trims, so placeholder
                                    // values become "".
                                    currentValue = reader.Value.Replace("--", "").Replace("null", "").Replace("NULL", "").Trim();

                                    // This message ends the method with nothing stored. "Usuario
                                    // Inexistente" instead throws, and the catch below rethrows
                                    // only that message.
                                    if (currentElement == "MSG" && currentValue == "Registro Nao Localizado") return;
                                    if (currentElement == "MSG" && currentValue == "Usuario Inexistente") throw new Exception("Usuário inexistente");
                                    // A CONTADOR above 0 starts a new registro. A field element
                                    // seen while r is still null raises NullReferenceException,
                                    // which the catch below swallows.
                                    if (currentElement == "CONTADOR" && int.Parse("0" + currentValue) > 0) r = new registro();
                                    else if (currentElement == "NOME") r.Nome = currentValue;
                                    else if (currentElement == "TELEFONE")
                                    {
                                        // Longer values are split into the first two characters as
                                        // DDD and the last eight as the number. For example,
                                        // "11987654321" gives "11" and "87654321".
                                        if (currentValue.Length > 8)
                                        {
                                            r.DDD = currentValue.Substring(0, 2);
                                            r.Telefone = currentValue.Substring(currentValue.Length - 8, 8);
                                        }
                                        else
                                        {
                                            r.Telefone = currentValue;
                                        }
                                    }
                                    else if (currentElement == "ENDERECO") { r.Endereco = currentValue; }
                                    else if (currentElement == "NUMERO") { r.Numero = currentValue; }
                                    else if (currentElement == "COMPLEMENTO") { r.Complemento = currentValue; }
                                    else if (currentElement == "BAIRRO") { r.Bairro = currentValue; }
                                    else if (currentElement == "CEP") { r.cep = currentValue; }
                                    else if (currentElement == "CIDADE") { r.Cidade = currentValue; }
                                    else if (currentElement == "UF") { r.uf = currentValue; }
                                    else if (currentElement == "SEXO") { r.sexo = currentValue; }
                                    else if (currentElement == "NASC") 
                                    { 
                                        r.nascimento = currentValue; 
                                    }
                                    else if (currentElement == "EMAILS") { Registros.Add(r); r = new registro(); }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Other failures, such as network, XML or parse errors, are swallowed,
                            // and any records gathered before the failure are still stored below.
                            if (ex.Message.Contains("Usuário inexistente"))
                                throw ex;
                        }

                        // Each record is stored under the queried CPF with sistema 2. The inserts
                        // use "insert ignore", so repeated records add nothing.
                        foreach (var r in Registros)
                        {
                            Insert(r.nascimento, r.Nome, (double)cpf);
                            InsertTelefone((double)cpf, r.DDD, r.Telefone, 2);
                            InsertEndereco((double)cpf, r.Endereco, r.Bairro, r.cep, r.Cidade, r.uf, 2);
                        }
                    }
                }
            }

            /// <summary>
            /// The lookup is enabled only when configs 'confirmeup' holds exactly "1".
            /// </summary>
            private bool IsActive()
            {
                return this.Session.Connections.VelozCadDBSession.GetFirstString("select valor from configs where nome = 'confirmeup'") == "1";
            }

        }

/// <summary>
/// Address row as filled by VelozCad.Enderecos, which sets every property except CPF.
/// </summary>
public class Enderecos
        {
            public JALNOTO.Framework.CPF CPF { get; set; }
            public string Endereco { get; set; }
            public string Bairro { get; set; }
            public JALNOTO.Framework.Cep CEP { get; set; }
            public string Cidade { get; set; }
            public string UF { get; set; }
            public int Sistema { get; set; }
        }

        /// <summary>
        /// Phone row that VelozCad.Telefones builds from the cpf, ddd, telefone and sistema
        /// columns.
        /// </summary>
        public class Telefones
        {
            public JALNOTO.Framework.CPF CPF { get; set; }
            public JALNOTO.Framework.Telefone Telefone { get; set; }
            public int Sistema { get; set; }
        }

        /// <summary>
        /// Holds one record parsed from the lookup XML. Any field whose element never appeared
        /// stays null.
        /// </summary>
        public class registro
        {
            public string Nome { get; set; }
            public string Telefone { get; set; }
            public string DDD { get; set; }
            public string Endereco { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string cep { get; set; }
            public string Cidade { get; set; }
            public string uf { get; set; }
            public string sexo { get; set; }
            public string nascimento { get; set; }
        }

        /// <summary>
        /// Classe filtro
        /// </summary>
        public class Filtro
        {
            /// <summary>
            /// All three values start null, so Ativo is false until one is set.
            /// </summary>
            public Filtro()
            {
                Menor = null;
                Maior = null;
                Exato = null;
            }

            public object Menor { get; set; }
            public object Maior { get; set; }
            public Object[] Exato { get; set; }

            /// <summary>
            /// True once any of Menor, Maior or Exato is non-null. An empty Exato array still
            /// counts.
            /// </summary>
            public bool Ativo
            {
                get
                {
                    return Menor != null || Maior != null || Exato != null;
                }
            }

        }

}
