/*
 * Looks up benefit data for a person from a remote form service and reconciles it with the
 * client's stored debts. Each of the three GetHTML variants first returns a copy cached today in
 * its own table of the INFBEN database session. Otherwise it posts a fixed form with the
 * zero-padded key, caches the reply only if it contains an expected marker word, and returns the
 * reply. Any exception yields an empty string. GetHiscByBeneficio uses GetHTML to build a
 * Holerites, then rewrites the client's Dividas list and leaves the holerite it used in the
 * Holerite property.
 */
using System;
using System.Collections.Generic;
using galriVex.Veloz.Framework;
using System.Net;
using System.IO;
using galriVex.Framework.Business;

namespace galriVex.JALNOTO.Framework
{
    /// <summary>
    /// Each instance is bound to the Session given to its constructor, and every lookup reaches the
    /// cache tables through that session's Connections.INFBENDBSession.
    /// </summary>
    public class TunelINSS
    {

        /// <summary>
        /// Set only by the constructor and read only to reach Connections.INFBENDBSession.
        /// </summary>
        private Session Session;
        public TunelINSS(Session SLDSession)
        {
            this.Session = SLDSession;
        }

        public TunelINSSCadastro Cadastro { get; set; }

        private List<TunelINSSEmprestimo> Emprestimos
        {
            get;
            set;
        }

        /// <summary>
        /// Fetches the page for a registration number, cached per calendar day in dinfben. A reply
        /// is stored only when it contains "Dependentes"; any other reply is still returned, but
        /// the next call posts again.
        /// </summary>
        public string GetHTML3(string matricula)
        {
            try
            {
                Session s = Session.Connections.INFBENDBSession;

                // The cache key is the number plus today's day, month and year, so yesterday's row
                // never matches and the page is fetched again once per day.
                if (s.ExecuteScalar("select count(*) from dinfben where matricula = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4", 
                    new object[] { matricula, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year }) > 0)
                {
                    return s.GetFirstString("select html from dinfben where matricula = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4", 
                    new object[] { matricula, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year });
                }

                // Left-pads with zeros and keeps the last 10 characters: "12345" becomes
                // "0000000000012345" and then "0000012345". A number longer than 10 keeps only its
                // last 10 characters.
                string benef = "00000000000" + matricula;
                benef = benef.Substring(benef.Length - 10, 10);

                // Form fields are joined without URL encoding, so benef is expected to hold only
                // digits.
                string postData = "C_1=BLB00.22&C_2=&C_3=" + benef + "&layout=8,69,10&submit=Transmite";
                var request = (HttpWebRequest)WebRequest.Create("http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP");

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                // The body has to be fully written and the writer disposed before GetResponse,
                // which sends the request and waits for the reply.
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(postData);
                }

                var response = (HttpWebResponse)request.GetResponse();

                string responseString;
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = reader.ReadToEnd();
                }

                // Only replies with this marker are cached. With insert ignore, a row that clashes
                // on a unique key is skipped instead of raising an error.
                if (responseString.Contains("Dependentes"))
                {
                    s.ExecuteNonQuery("insert ignore into dinfben (ano, mes, dia, matricula, html) values (@arg1,@arg2,@arg3,@arg4,@arg5)", 
                    new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, matricula, responseString });
                }
                return responseString;

            }
            catch
            {
                // Network, reading and database errors all end here, so a caller cannot tell a
                // failure from an empty reply.
                return "";
            }
        }


        /// <summary>
        /// Same cache-then-fetch flow as GetHTML3, keyed by CPF in dtitula, padded to 11 digits,
        /// and cached only when the reply contains "Nome".
        /// </summary>
        public string GetHTML2(double CPF)
        {
            try
            {

                Session s = Session.Connections.INFBENDBSession;

                if (s.ExecuteScalar("select count(*) from dtitula where cpf = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4",
                      new object[] { CPF, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year }) > 0)
                {
                    return s.GetFirstString("select html from dtitula where cpf = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4",
                    new object[] { CPF, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year });
                }

                // A CPF of 1234567890 becomes "00000000000" + "1234567890", and the last 11
                // characters give "01234567890".
                string benef = "00000000000" + CPF.ToString();
                benef = benef.Substring(benef.Length - 11, 11);

                string postData = "C_1=BLB00.17&C_2=&C_3=" + benef + "&layout=8,69,11,1&submit=Transmite";
                var request = (HttpWebRequest)WebRequest.Create("http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP");

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(postData);
                }

                var response = (HttpWebResponse)request.GetResponse();

                string responseString;
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = reader.ReadToEnd();
                }

                if (responseString.Contains("Nome"))
                {
                    s.ExecuteNonQuery("insert ignore into dtitula (ano, mes, dia, cpf, html) values (@arg1,@arg2,@arg3,@arg4,@arg5)",
                    new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, CPF, responseString });
                }
                return responseString;

            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Same flow again, keyed by ben in drv with a 10-character key, and cached only when the
        /// reply contains "CEP". GetHiscByBeneficio uses this variant.
        /// </summary>
        public string GetHTML(string ben)
        {
            try
            {
                Session s = Session.Connections.INFBENDBSession;

                /* verifica a existencia do html na base de dados para evitar gasto com transmissao de pacote */
                if (s.ExecuteScalar("select count(*) from drv where matricula = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4",
                    new object[] { ben, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year }) > 0)
                {
                    return s.GetFirstString("select html from drv where matricula = @arg1 and dia = @arg2 and mes = @arg3 and ano = @arg4",
                    new object[] { ben, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year });
                }


                // With a 10-zero prefix, any ben of up to 10 characters ends up exactly 10 long:
                // "987" gives "0000000987".
                string benef = "0000000000" + ben;
                benef = benef.Substring(benef.Length - 10, 10);

                string postData = "C_1=BLR00.11&C_2=&C_3=" + benef + "&layout=8,69,10&submit=Transmite";
                var request = (HttpWebRequest)WebRequest.Create("http://www010.dataprev.gov.br/CWS/BIN/CWS91.ASP");

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(postData);
                }

                var response = (HttpWebResponse)request.GetResponse();

                string responseString;
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = reader.ReadToEnd();
                }

                if (responseString.Contains("CEP"))
                {
                    s.ExecuteNonQuery("insert ignore into drv (ano, mes, dia, matricula, html) values (@arg1,@arg2,@arg3,@arg4,@arg5)",
                     new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ben, responseString });
                }
                return responseString;

            }
            catch (Exception)
            {

                return "";
            }

        }

        /// <summary>
        /// Rebuilds u.Dividas from either the fetched paycheck or the stored debts. The returned
        /// Hiscon is a new instance that this method never fills, so callers must read u.Dividas
        /// and the Holerite property afterwards. It also mutates u: it may switch Orgao from
        /// INSS_PLUS to INSS and mark debts with Banco "-1".
        /// </summary>
        internal Hiscon GetHiscByBeneficio(Clientes u)
        {
            TunelINSS ws = new TunelINSS(u.session);

            List<Pagamentos> dividas = new List<Pagamentos>();
            Hiscon res = new Hiscon();

            // Starts as a holerite bound only to the session and is replaced only when a page was
            // fetched. When no page was fetched, the credits read below come from this default
            // instance.
            Holerites holerite = new Holerites(u.session);


            string html = "";

            //se for do Banespa mas que passa pela Dataprev, o html deve ser criado a partir do link ws
            if (u.Orgao == Convenios.INSS_PLUS)
            {
                // Only INSS_PLUS clients trigger a remote lookup; for any other agreement html
                // stays empty.
                html = GetHTML((string)u.Matricula);

            }

            if (html != "")
                holerite = new Holerites(html, u.session, (string)u.CPF);




            // With no page, the stored debts are the starting list. An INSS_PLUS client whose
            // lookup failed is switched to INSS before Dividas is read again. That switch also
            // sends the client down the deduplication branch instead of the rubric matching.
            if (html == "")
            {
                dividas = u.Dividas;

                if (u.Orgao == Convenios.INSS_PLUS)
                {
                    u.Orgao = Convenios.INSS;
                    dividas = u.Dividas; // o mesmo convenio ja passou no processo anterior
                }

            }

            // The INSS_PLUS branch below is reached only when a page was fetched, because the
            // other path has already changed Orgao to INSS.
            Rubricas[] rubricas = holerite.Creditos.ToArray();

            /*
             * Regra é a de que, caso a rubrica não tenha divida nenhuma que tenhamos em base, trazê-la, desde que esteja
             * dentro da categoria das 216. será o pagamento "-"
             */
            if (u.Orgao == Convenios.INSS_PLUS)
            {


                // Each credit line is matched to a stored debt of equal value. Debts already
                // marked "-1" are skipped. An expired match is marked "-1" and the search goes on,
                // so a later current debt of the same value can still match. Example: an expired
                // 150 and a current 150 against a 150 credit add only the current one.
                foreach (Rubricas r in rubricas)
                {
                    bool inseriu = false;
                    //procura existir o pagamento, pois na nova extração o pagamento e layout são outros
                    foreach (Pagamentos d in u.Dividas)
                    {
                        if ((real)d.Valor == r.Valor && d.Banco != "-1")
                        {
                            if (d.Prazo.Data >= DateTime.Now) // se o emprestimo ainda estiver em vigor
                            {
                                dividas.Add(d);
                                inseriu = true;
                            }
                            else
                            {
                                d.Banco = "-1"; //marca como sendo dado velho, para nao aparecer
                            }

                        }

                        if (inseriu)
                            break;
                    }

                    //faz a associacao da rubrica com o convenio de referencia para informar ao 
                    //cliente uma margem real de emprestimos
                    if (!inseriu && r.Codigo == "216")
                    {
                        // A code 216 credit with no current matching debt is listed as a payment
                        // with bank "-", the credit's value and zero for the other fields, so it
                        // appears without a stored debt behind it.
                        dividas.Add(new Pagamentos("-", (string)r.Valor, "0000", "0", 0));
                    }
                }


            }
            else
            {
                Util u1 = new Util();
                // Compares every debt with each earlier one. A later debt with the same bank and
                // value as an earlier one is marked "-1", so only the earliest copy stays
                // unmarked. Example: [A 100, B 50, A 100, A 100] marks indexes 3 and 2 and keeps
                // index 0.
                for (int i = (u.Dividas.Count - 1); i >= 0; i--)
                {
                    for (int j = (i - 1); j >= 0; j--)
                    {
                        if (u.Dividas[i].Banco != "-1" && u.Dividas[j].Banco != "-1"
                            && u.Dividas[i].Banco == u.Dividas[j].Banco && u.Dividas[j].Valor == u.Dividas[i].Valor)
                        {
                            u.Dividas[i].Banco = "-1";
                            break;
                        }

                    }

                }


            }

            // For INSS_PLUS the result is the matched and placeholder payments. Otherwise it is
            // the list read before the deduplication loop.
            u.Dividas = dividas;

            Holerite = holerite;

            return res;
        }

        /// <summary>
        /// Set by GetHiscByBeneficio to the holerite it used, fetched or default; null until that
        /// method has run.
        /// </summary>
        public Holerites Holerite
        {
            get;
            set;
        }



    }
}
