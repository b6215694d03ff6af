/*
 * Builds one client's record for a convênio by querying several databases in turn. It starts with
 * a names index keyed by CPF or matrícula. It then reads the convênio's own base: for INSS,
 * benefit data and the latest payslip HTML; otherwise the campaign base of Aeronáutica, Marinha,
 * SIAPE or Exército. Last comes the VelozCad registry, which supplies birth date, phones and
 * address. Open fills the instance's properties, and name, CPF and birth date come from the first
 * source that supplies them. InssMax fetches a benefit's payslip through TunelINSS and renders it
 * as an HTML panel.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using galriVex.JALNOTO.Framework;
using galriVex.Veloz.Framework;

namespace galriVex
{
    /// <summary>
    /// Cliente da ficha (clientescad, Consultas, TunelINSS), lido das bases de registros do seu convênio.
    /// </summary>
    public class Clientes
    {
        /// <summary>
        /// Every field starts at an empty or zero value: CPF 0, matrícula 0, Convenios.Nenhum and
        /// empty lists. Open relies on this, because its checks such as Nome == "" and CPF &lt;= 0
        /// read these values as not yet found. Open does not clear Telefones or Dividas, so a
        /// second Open on the same instance adds to them. Holerite stays null until InssMax sets
        /// it.
        /// </summary>
        public Clientes(Session session)
        {
            this.session = session;
            CPF = (CPF)0L;
            Matricula = (Matricula)0;
            Orgao = Convenios.Nenhum;
            Nome = "";
            Nascimento = new Nascimento(0);
            Telefones = new List<Telefone>();
            Dividas = new List<Pagamentos>();
            Especie = "";
            Email = "";
            Margem = new real(0);
            Logradouro = "";
            Bairro = "";
            CEP = "";
            Cidade = "";
            UF = "";
        }

        public Session session { get; private set; }
        public CPF CPF { get; set; }
        public Matricula Matricula { get; set; }
        public Convenios Orgao { get; set; }
        public string Nome { get; set; }
        public Nascimento Nascimento { get; set; }
        public List<Telefone> Telefones { get; set; }
        public List<Pagamentos> Dividas { get; set; }
        public string Especie { get; set; }
        public string Email { get; set; }
        public real Margem { get; set; }
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string CEP { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public Holerites Holerite { get; set; }

        public bool Open(CPF cpf, Matricula matricula, Convenios convenio)
        {
            // Null arguments fall back to zero values, which the lookups below treat as unknown.
            CPF = cpf ?? (CPF)0L;
            Matricula = matricula ?? (Matricula)0;
            Orgao = convenio;
            // INSS_PLUS is looked up as INSS everywhere below, while Orgao keeps the value passed
            // in.
            Convenios conv = convenio == Convenios.INSS_PLUS ? Convenios.INSS : convenio;

            //indice de nomes
            object[][] nomes = null;
            // With a CPF, the index query prefers the row whose matrícula matches, then the row
            // whose convênio matches, but still returns some row for that CPF when neither does.
            // Without a CPF it searches by matrícula alone. With neither, nomes stays null and the
            // index is skipped.
            if ((long)CPF > 0)
                nomes = session.Connections.MatriculasIndexerSession.GetObjects("select cpf,matricula,nome,convenio from nomes where cpf = @arg1 order by matricula = @arg2 desc, convenio = @arg3 desc limit 1", CPF.Value, Matricula.Value, conv);
            else if (Matricula.Value > 0)
                nomes = session.Connections.MatriculasIndexerSession.GetObjects("select cpf,matricula,nome,convenio from nomes where matricula = @arg1 order by convenio = @arg2 desc limit 1", Matricula.Value, conv);

            if (nomes != null && nomes.Length > 0)
            {
                // Columns are read by their position in the select: 0 cpf, 1 matricula, 2 nome, 3
                // convenio.
                if ((long)CPF <= 0) CPF = (CPF)nomes[0][0].ToString();
                Nome = nomes[0][2].ToString();
                // The index row decides the convênio, and overwrites Orgao, only when no convênio
                // was given. A matrícula that was passed in is kept even if the row holds a
                // different one.
                if (conv == Convenios.Nenhum)
                {
                    conv = (Convenios)int.Parse(nomes[0][3].ToString());
                    Orgao = conv;
                    if (Matricula.Value == 0) Matricula = (Matricula)nomes[0][1].ToString();
                }
            }

            //matriculas e dividas do convenio
            if (conv == Convenios.INSS)
            {
                object[][] mat = session.Connections.INSSDBSession.GetObjects("select nome,especie,nascimento from matriculas where matricula = @arg1 limit 1", Matricula.Value);
                if (mat.Length > 0)
                {
                    // The index name wins, and the INSS base supplies a name only when the index
                    // had none.
                    if (Nome == "") Nome = mat[0][0].ToString();
                    Especie = mat[0][1].ToString();
                    Nascimento = (Nascimento)mat[0][2].ToString();
                }

                // Takes the most recent payslip by year, month and day. An empty string means
                // there is none, and Margem and Dividas then keep their defaults.
                string html = session.Connections.INFBENDBSession.GetFirstString("select html from drv where matricula = @arg1 order by ano desc, mes desc, dia desc limit 1", Matricula.Value);
                if (html != "")
                {
                    Holerites holerite = new Holerites(html, session, (string)CPF);
                    Margem = new real(holerite.GetMargem());
                    foreach (Rubricas r in holerite.Creditos)
                    {
                        // Each credit rubrica with code "216" becomes one Pagamentos entry
                        // carrying that rubrica's value.
                        if (r.Codigo == "216")
                            Dividas.Add(new Pagamentos("-", (string)r.Valor, "0000", "0", 0));
                    }
                }
            }
            else
            {
                Session convenioSession = null;
                // Any other convênio leaves convenioSession null and skips this block. That
                // includes Nenhum when the index found nothing.
                if (conv == Convenios.Aeronautica) convenioSession = session.Connections.CampanhaAERODBSession;
                else if (conv == Convenios.Marinha) convenioSession = session.Connections.CampanhaMARINHADBSession;
                else if (conv == Convenios.SIAPE) convenioSession = session.Connections.CampanhaSIAPEDBSession;
                else if (conv == Convenios.Exercito) convenioSession = session.Connections.CampanhaMEXDBSession;

                if (convenioSession != null && Matricula.Value > 0)
                {
                    if ((long)CPF <= 0)
                        CPF = (CPF)convenioSession.GetFirstString("select cpf from matriculas where matricula = @arg1 limit 1", Matricula.Value);

                    // The SIAPE and Exército bases are read only for UF. The Aeronáutica and
                    // Marinha bases are read for debts, adding one Pagamentos per dividas row with
                    // its prazo (MMAA, see Prazo).
                    if (conv == Convenios.SIAPE || conv == Convenios.Exercito)
                    {
                        UF = convenioSession.GetFirstString("select uf from matriculas where matricula = @arg1 limit 1", Matricula.Value);
                    }
                    else
                    {
                        foreach (object[] divida in convenioSession.GetObjects("select prazo from dividas where matricula = @arg1", Matricula.Value))
                            Dividas.Add(new Pagamentos("-", "0", divida[0].ToString(), "0", 0));
                    }
                }
            }

            //cadastro, telefones e enderecos do VelozCad
            if ((long)CPF > 0)
            {
                object[][] cad = session.Connections.VelozCadDBSession.GetObjects("select nascimento,nome from cadastros where cpf = @arg1 limit 1", CPF.Value);
                if (cad.Length > 0)
                {
                    // Registry values only fill gaps: birth date if none is valid yet, and name if
                    // it is still empty.
                    if (!Nascimento.Valid) Nascimento = (Nascimento)cad[0][0].ToString();
                    if (Nome == "") Nome = cad[0][1].ToString();
                }

                VelozCad velozcad = new VelozCad(session);
                velozcad.CPF = CPF;

                foreach (Telefones t in velozcad.Telefones)
                {
                    Telefone telefone = t.Telefone;
                    // Phones whose Sistema is 2 are tagged ConfirmeOnline, and all others NI.
                    telefone.Origem = t.Sistema == 2 ? Telefone.Origens.ConfirmeOnline : Telefone.Origens.NI;
                    Telefones.Add(telefone);
                }

                // Only the first address is used. Its UF replaces one read from the convênio base
                // only when it is not blank.
                if (velozcad.Enderecos.Count > 0)
                {
                    Enderecos endereco = velozcad.Enderecos[0];
                    Logradouro = endereco.Endereco;
                    Bairro = endereco.Bairro;
                    CEP = (string)endereco.CEP;
                    Cidade = endereco.Cidade;
                    if (endereco.UF != "") UF = endereco.UF;
                }
            }

            // Success means some source produced a name; the other fields may still be empty.
            return Nome != "";
        }

        /// <summary>
        /// Fetches the benefit history for the given cliente and stores the resulting payslip on
        /// that cliente, not on this instance. It returns an HTML fragment in which every value is
        /// HtmlEncoded before insertion.
        /// </summary>
        public string InssMax(Clientes cliente)
        {
            TunelINSS tunel = new TunelINSS(session);
            tunel.GetHiscByBeneficio(cliente);
            cliente.Holerite = tunel.Holerite;

            Holerites h = cliente.Holerite;
            StringBuilder builder = new StringBuilder();
            builder.Append("<div id=\"pnlInssMax\"><h3>INSS Max</h3>");

            // Without a benefit number the panel holds only a not-found message, closed with both
            // div tags.
            if (h.Beneficio == null)
            {
                builder.Append("<div>Benefício não encontrado na DataPrev.</div></div>");
                return builder.ToString();
            }

            builder.Append("<table><tbody>");
            builder.Append("<tr><td class=\"trHeader\">Benefício:</td><td>" + WebUtility.HtmlEncode(h.Beneficio) + "</td></tr>");
            builder.Append("<tr><td class=\"trHeader\">Nome:</td><td>" + WebUtility.HtmlEncode(h.Nome) + "</td></tr>");
            builder.Append("<tr><td class=\"trHeader\">Situação:</td><td>" + WebUtility.HtmlEncode(h.Situacao) + "</td></tr>");
            builder.Append("<tr><td class=\"trHeader\">Competência:</td><td>" + WebUtility.HtmlEncode((h.Competencia ?? "").Trim()) + "</td></tr>");
            builder.Append("<tr><td class=\"trHeader\">Banco:</td><td>" + WebUtility.HtmlEncode(h.Banco) + "</td></tr>");

            foreach (Rubricas r in h.Creditos)
            {
                builder.Append("<tr><td>" + WebUtility.HtmlEncode(r.Codigo + " " + r.Descrição) + "</td><td class=\"trAValor\">" +
                    (r.Tipo == TipoDeRubrica.Credito ? "+" : "-") + WebUtility.HtmlEncode(r.Valor.ToString()) + "</td></tr>");
            }

            builder.Append("<tr><td class=\"trHeader\">Margem:</td><td>" + WebUtility.HtmlEncode((string)new real(h.GetMargem())) + "</td></tr>");
            builder.Append("</tbody></table></div>");
            return builder.ToString();
        }
    }
}
