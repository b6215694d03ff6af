/*
 * Builds an administrative dashboard page. On each load it runs count queries through a database
 * session object and writes the totals into link-button controls. It renders two HTML tables of
 * today's accesses, one per user and one per company, and builds a chart series whose time span is
 * chosen by the grp query value. SLDSession is created on first use and kept in ASP.NET session
 * state. Updt does all the work: the Get methods loop over time windows, count company updates in
 * each window, and join the results through GetDTRegister into a comma-separated list stored in
 * vardates. A timer tick reloads the page with the same grp, so every figure is recomputed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using galriVex.Veloz.Framework;

using galriVex.Interfaces;

namespace galriVex.JALNOTO {
    public partial class dash : System.Web.UI.Page {

        /// <summary>
        /// Holds the comma-separated series of date/value pairs from GetSemana, GetMes or
        /// GetSemestre; it stays null until Updt reaches its grp branch.
        /// </summary>
        public string vardates { get; set; }

        /// <summary>
        /// Every query in Updt and the Get methods reads this property, so the null check and the
        /// Active check below run again on each access.
        /// </summary>
        public Session SLDSession {
            get {
                // On first use a session is obtained from Global and cached under the "session"
                // key, so later reads in this request and later requests reuse it.
                if ((Session)Session["session"] == null ) {
                    Session["session"] = Global.GetSession(this.Session, this.Response);
                }
                Session s = (Session)Session["session"];
 
                // For an inactive session, the current page and its grp value are recorded through
                // Global, so the same dashboard view can be returned to later.
                if (!s.Active) {
                    Global.SetUltimaPagina(this.Session, "dash.aspx?grp=" + Request["grp"]);
                }

                return s;
            }
            set {
                Session["session"] = value;
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so each load repeats every query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Updt();
        }

        /// <summary>
        /// All company counts share master = 2. Rows with plano 3 or 0 are left out, except in the
        /// inactive counts, where plano = 0 is itself a match.
        /// </summary>
        private void Updt()
        {
            // Counts rows with version = 1, whatever their disabled flag or due date.
            lblEmpresasCadastradas.Text = SLDSession.ExecuteScalar(
                "select  count(*) from empresas " +
                "where version = 1 " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0",
                new object[] { }).ToString();

            // Active means disabled = 0 with proximovencimento still in the future. The next query
            // takes the complementary side (<= now), so the two split the enabled rows by due
            // date.
            lblEmpresasAtivas.Text = SLDSession.ExecuteScalar(
                "select count(*) from empresas " +
                "where disabled = 0 " +
                "and proximovencimento > now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0",
                new object[] { }).ToString();

            // Pending means enabled but with proximovencimento at or before the database's current
            // time.
            lblEmpresasPendentes.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where disabled = 0 " +
                "and proximovencimento <= now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0",
                new object[] { }).ToString();

            // Inactive means disabled = 3 or plano = 0. The plano != 3 filter is not applied here.
            lblEmpresasInativas.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where " +
                " (disabled = 3 or plano = 0) " +
                "and master = 2",
                new object[] { }).ToString();

            // The next four counts repeat the total, active, pending and inactive rules,
            // restricted to a fixed list of vendedor values that includes rows with no vendedor.
            lblProducaoInterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where version = 1 " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano !=0 " +
                "and (vendedor = 'GALRIVEX' or vendedor is null  or vendedor = 'carlos.lima' or vendedor='pedro.alves' or vendedor='lucas.costa')",
                new object[] { }).ToString();

            lblEmpresasAtivasInterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where disabled = 0 " +
                "and proximovencimento > now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0 " +
                "and (vendedor = 'GALRIVEX' or vendedor is null  or vendedor = 'carlos.lima' or vendedor = 'pedro.alves'  or vendedor='lucas.costa')",
                new object[] { }).ToString();

            lblEmpresasPendentesInterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where disabled = 0 " +
                "and proximovencimento <= now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0 " +
                "and (vendedor = 'GALRIVEX' or vendedor is null or vendedor = 'carlos.lima' or vendedor = 'pedro.alves'  or vendedor='lucas.costa')",
                new object[] { }).ToString();

            lblEmpresasInativasInterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where (plano = 0 or disabled = 3) " +
                "and (vendedor = 'GALRIVEX' or vendedor is null or vendedor = 'carlos.lima' or vendedor = 'pedro.alves'  or vendedor='lucas.costa')",
                new object[] { }).ToString();

            // The next four counts repeat the same rules for a second fixed list of two vendedor
            // values. Rows with a null vendedor are not counted here.
            lblEmpresasExterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where version = 1 " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0 " +
                "and (vendedor = 'provel' or vendedor = 'juliana')",
                new object[] { }).ToString();

            lblEmpresasAtivaExterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where disabled = 0 " +
                "and proximovencimento > now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0 " +
                "and (vendedor = 'provel' or vendedor = 'juliana')",
                new object[] { }).ToString();

            lblEmpresasPendentesExterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where disabled = 0 " +
                "and proximovencimento <= now() " +
                "and master = 2 " +
                "and plano != 3 " +
                "and plano != 0 " +
                "and (vendedor = 'provel' or vendedor = 'juliana')",
                new object[] { }).ToString();

            lblEmpresasInativasExterna.Text = SLDSession.ExecuteScalar(
                "select  count(*) " +
                "from empresas " +
                "where (disabled = 3 or plano = 0) " +
                "and (vendedor = 'provel' or vendedor = 'juliana')",
                new object[] { }).ToString();

            // Counts every row in acessos, with no date filter.
            lblConsultas.Text = SLDSession.ExecuteScalar("select count(*) from acessos", new object[] {}).ToString();
            // Half-open range from the first of this month to the first of next month. The year
            // comes from AddMonths(1), so in December the upper bound rolls into January of the
            // next year.
            lblConsultasMes.Text = SLDSession.ExecuteScalar("select count(*) from acessos where data >= @arg1 and data < @arg2", new object[] { new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month, 1) }).ToString();

            // DayOfWeek numbers Sunday as 0, so the week runs from the latest Sunday. For example,
            // on a Wednesday (3), Today minus 3 days gives Sunday at midnight, and adding 7 gives
            // the following Sunday as the exclusive end.
            int wday = (int)DateTime.Now.DayOfWeek;
            DateTime firstDayOfWeek = DateTime.Today.AddDays(wday * -1);
            DateTime lastDayOfWeek = firstDayOfWeek.AddDays(7);

            lblConsultasSemana.Text = SLDSession.ExecuteScalar("select count(*) from acessos  where data >= @arg1 and data < @arg2", new object[] { firstDayOfWeek, lastDayOfWeek }).ToString();
            // Today's range runs from midnight to the next midnight. Using AddDays(1) lets month
            // and year ends roll over correctly.
            lblConsultasDia.Text = SLDSession.ExecuteScalar("select count(*) from acessos where data >= @arg1 and data < @arg2", new object[] { new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), new DateTime(DateTime.Now.AddDays(1).Year, DateTime.Now.AddDays(1).Month, DateTime.Now.AddDays(1).Day) }).ToString();

            // Groups today's accesses by user, largest count first. Column 0 is the count and
            // column 1 is the login.
            object[][] o = SLDSession.GetObjects("select count(*) a, usuarios.login from acessos,usuarios where data >= @arg1 and data < @arg2 and acessos.usuario = usuarios.id group by usuario order by a desc", new object[] { new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), new DateTime(DateTime.Now.AddDays(1).Year, DateTime.Now.AddDays(1).Month, DateTime.Now.AddDays(1).Day) });
            ltr2.Text = "<table>";
            ltr2.Text += "<tr><td>Usuario</td><td>Acessos</td></tr>";
            // When there are no rows or the result is null, the table keeps only its header row.
            if (o != null && o.Length > 0)
            {
                foreach (object[] oo in o)
                {
                    // Both cells are HTML-encoded before being added to the Literal, whose text is
                    // written to the page as markup.
                    ltr2.Text += "<tr><td><h5>" + HttpUtility.HtmlEncode(Convert.ToString(oo[1])) + "</h5></td><td><h5>" + HttpUtility.HtmlEncode(Convert.ToString(oo[0])) + "</h5></td></tr>";
                }
            }
            ltr2.Text += "</table>";

            // Same layout as the user table, grouped by the company of the accessing user, with
            // the company's dominio in column 1.
            o = SLDSession.GetObjects("select count(*) a, empresas.dominio from acessos,usuarios,empresas where data >= @arg1 and data < @arg2 and acessos.usuario = usuarios.id and empresas.id = usuarios.empresa group by usuarios.empresa order by a desc", new object[] { new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), new DateTime(DateTime.Now.AddDays(1).Year, DateTime.Now.AddDays(1).Month, DateTime.Now.AddDays(1).Day) });
            ltr3.Text = "<table>";
            ltr3.Text += "<tr><td>Empresa</td><td>Acessos</td></tr>";
            if (o != null && o.Length > 0)
            {
                foreach (object[] oo in o)
                {
                    ltr3.Text += "<tr><td><h5>" + HttpUtility.HtmlEncode(Convert.ToString(oo[1])) + "</h5></td><td><h5>" + HttpUtility.HtmlEncode(Convert.ToString(oo[0])) + "</h5></td></tr>";
                }
            }
            ltr3.Text += "</table>";

            // Only one branch runs. Each branch sets the hidden start and end fields and the chart
            // series, then returns. A missing or unknown grp falls through to the weekly block at
            // the end.
            if (Request["grp"] == "semestre") {
                DateTime firstDate = DateTime.Now.AddMonths(-6);
                DateTime lastDate = DateTime.Now.AddMonths(1);

                // The date is written as year/month/day without zero padding. For example, month 3
                // and day 7 are written as 3/7 after the year.
                hdfInicio.Value = firstDate.Year + "/" + firstDate.Month + "/" + firstDate.Day;
                hdfFim.Value = lastDate.Year + "/" + lastDate.Month + "/" + lastDate.Day;

                this.vardates = GetSemestre();
                return;
            }

            // Monthly view: the hidden range runs from one month back to one month ahead, and the
            // series comes from GetMes.
            if (Request["grp"] == "mes") {
                DateTime firstDate = DateTime.Now.AddMonths(-1);
                DateTime lastDate = DateTime.Now.AddMonths(1);

                hdfInicio.Value = firstDate.Year + "/" + firstDate.Month + "/" + firstDate.Day;
                hdfFim.Value = lastDate.Year + "/" + lastDate.Month + "/" + lastDate.Day;

                this.vardates = GetMes();
                return;
            }

            // Weekly view: the hidden range runs from six days back to two days ahead, and the
            // series comes from GetSemana.
            if (Request["grp"] == "semana") {
                DateTime firstDate = DateTime.Now.AddDays(-6);
                DateTime lastDate = DateTime.Now.AddDays(2);

                hdfInicio.Value = firstDate.Year + "/" + firstDate.Month + "/" + firstDate.Day;
                hdfFim.Value = lastDate.Year + "/" + lastDate.Month + "/" + lastDate.Day;

                this.vardates = GetSemana();
                return;
            }

 
            {
                // Default view, identical to the weekly branch.
                DateTime firstDate = DateTime.Now.AddDays(-6);
                DateTime lastDate = DateTime.Now.AddDays(2);

                hdfInicio.Value = firstDate.Year + "/" + firstDate.Month + "/" + firstDate.Day;
                hdfFim.Value = lastDate.Year + "/" + lastDate.Month + "/" + lastDate.Day;

                this.vardates = GetSemana();
                return;
            }


        }

        /// <summary>
        /// Produces one point per calendar day for the last seven days plus today.
        /// </summary>
        private string GetSemana() {
            string ret = "";
            // i runs from -7 to 0, which gives 8 points, oldest first.
            for (int i = (7 * -1); i <= 0; i++) {
                DateTime dtDay = DateTime.Now.AddDays(i);
                DateTime date = new DateTime(dtDay.Year, dtDay.Month, dtDay.Day);
                DateTime date2 = date.AddDays(1);
                // Counts companies whose updatedate falls in the half-open day [date, date2), with
                // the same master and plano != 3 filters as the totals. Unlike those totals, plano
                // 0 is not excluded here.
                int value = SLDSession.ExecuteScalar(
                    "select  count(*) " +
                    "from empresas " +
                    "where version = 1 " +
                    "and master = 2 " +
                    "and plano != 3 " +
                    "and updatedate >= @arg1 and updatedate < @arg2 " +
                    "",
                    new object[] { date, date2 });

                // A comma goes in front of every entry except the first, so the result has no
                // leading or trailing comma.
                if (ret != "") {
                    ret += ",";
                }
                ret += GetDTRegister(date.Year, date.Month, date.Day, value);
            }

            return ret;
        }

        /// <summary>
        /// Formats one point as a JavaScript array literal of a Date constructor and a value.
        /// </summary>
        private string GetDTRegister(int ano, int mes, int dia, int valor) {
            // JavaScript Date months count from 0. For example, mes 3 becomes 2, which the
            // constructor reads as the third month.
            mes--;

            // A value of -1 is written as 0.
            if (valor == -1)
            {
                valor = 0;
            }
            return "[new Date(" + ano + ", " + mes + ", " + dia + "), " + valor + "]";
        }

        private string GetMes()
        {
            string ret = "";
            // i takes the values -30, -25, ..., 0, giving 7 points. Each point covers five days
            // starting on that day, so the last window extends four days past today.
            for (int i = (30 * -1); i <= 0; i += 5)
            {
                DateTime dtDay = DateTime.Now.AddDays(i);
                DateTime date = new DateTime(dtDay.Year, dtDay.Month, dtDay.Day);
                DateTime date2 = date.AddDays(5);
                int value = SLDSession.ExecuteScalar(
                    "select  count(*) " +
                    "from empresas " +
                    "where version = 1 " +
                    "and master = 2 " +
                    "and plano != 3 " +
                    "and updatedate >= @arg1 and updatedate < @arg2 " +
                    "",
                    new object[] { date, date2 });

                if (ret != "")
                {
                    ret += ",";
                }
                ret += GetDTRegister(date.Year, date.Month, date.Day, value);
            }

            return ret;
        }

        /// <summary>
        /// Produces one point per month for the last six months plus the current one.
        /// </summary>
        private string GetSemestre()
        {
            string ret = "";
            // i runs from -6 to 0, giving 7 points, oldest first.
            for (int i = (6 * -1); i <= 0; i++)
            {
                DateTime dtMonth = DateTime.Now.AddMonths(i);
                // Each window keeps today's day of the month rather than the first day. AddMonths
                // clamps the day when the target month is shorter, so on the 31st a 30-day month
                // starts on its 30th.
                DateTime date = new DateTime(dtMonth.Year, dtMonth.Month, dtMonth.Day);
                DateTime date2 = date.AddMonths(1);
                int value = SLDSession.ExecuteScalar(
                    "select  count(*) " +
                    "from empresas " +
                    "where version = 1 " +
                    "and master = 2 " +
                    "and plano != 3 " +
                    "and updatedate >= @arg1 and updatedate < @arg2 " +
                    "",
                    new object[] { date, date2 });

                if (ret != "")
                {
                    ret += ",";
                }
                ret += GetDTRegister(date.Year, date.Month, date.Day, value);
            }

            return ret;
        }

        /// <summary>
        /// Each timer tick reloads the page with the same grp, so Page_Load recomputes every count
        /// and the chart series.
        /// </summary>
        protected void Timer1_Tick(object sender, EventArgs e)
        {
            Response.Redirect("dash.aspx?grp=" + Request["grp"]);
        }

    }
}
