/*
 * Shows one client's record (name, CPF, matricula, birth date and age, address, up to ten phones,
 * debts grid, margin and a post-it note) and, in "express" mode, first picks the next campaign
 * lead from a database chosen by agreement. Page_Load reads op and convenio from the query string
 * and relabels the matricula caption. For op=view it opens the given CPF and matricula; for
 * op=express it copies the filters into hidden fields and calls one Campanha* picker, which stores
 * the lead in hidden fields and session and then calls Open. Open loads a Clientes object, fills
 * every control and keeps the debts in session for later postbacks. State lives in the ASP.NET
 * session under "session", "lu", "regscli", "ultimocpf" and "hdfultimamatricula": while
 * UltimaMatricula is nonzero a picker reopens that lead, and Button4_Click sets it to zero to get
 * the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using galriVex.JALNOTO.Framework;
using galriVex.JALNOTO;
using System.Web.UI.HtmlControls;
using Usuarios = galriVex.Framework.Business.Usuarios;

namespace galriVex.JALNOTO
{
    public class clientescad : System.Web.UI.Page
    {
        /// <summary>
        /// The hidden fields from here down to hdfRegiao carry the query-string filters (phone
        /// flag, bank, locality, region) across postbacks, so the campaign pickers read them
        /// instead of the request.
        /// </summary>
        protected HiddenField hdfConsultaTelefone;
        protected HiddenField hdfBanco;
        protected HiddenField hdfLocalidade;
        protected HiddenField hdfRegiao;
        /// <summary>
        /// CPF of the client being shown, set from the query or by a picker. FillPostit and the
        /// post-it save handler look up the note with this value, not with the CPF label.
        /// </summary>
        protected HiddenField hdfCPF;
        protected HiddenField hdfMatricula;
        /// <summary>
        /// Set from txtCoeficiente by btnCoeficiente_Click. AddPagamentos reads it when it builds a
        /// payment row.
        /// </summary>
        protected HiddenField hdfCoeficiente;
        /// <summary>
        /// hdfOrigem is never read or written in this class.
        /// </summary>
        protected HiddenField hdfOrigem;
        protected HiddenField hdfUF;
        /// <summary>
        /// Integer form of the agreement taken from the query string. Button4_Click and the INSS
        /// picker parse it back with int.Parse, so it must hold digits when either of them runs.
        /// </summary>
        protected HiddenField hdfConvenio;
        protected HiddenField hdfCidade;
        protected HiddenField hdfIdadeMinima;
        protected HiddenField hdfIdadeMaxima;
        protected HiddenField hdfConsignaveis;
        /// <summary>
        /// Open sets this to "1" for INSS_PLUS. Open runs before Page_Load builds the side menu in
        /// the same load, so the INSS Max entry is already labelled as consulted on that pass.
        /// </summary>
        protected HiddenField hdfConsultadoInss;
        protected HiddenField hdfUltimaMatricula;
        /// <summary>
        /// Raw HTML for the side menu. Page_Load clears it before Open runs, then appends its own
        /// links after Open may have added the detail link.
        /// </summary>
        protected Literal ltrSideMenus;
        protected TextBox txtPostit;
        protected ImageButton ImageButton1;
        protected Button btnConsultaDetalhamento;
        protected Button Button3;
        protected Button Button4;
        protected ScriptManager ScriptManager1;
        protected Literal ltrNavigate;
        protected UpdatePanel UpdatePanel1;
        protected Panel pnlControls;
        protected Label txtNome;
        protected Label lblMatricula;
        protected Label txtCPF;
        protected Label txtMatricula;
        protected HtmlGenericControl pnlMatricula;
        protected Label txtNascimento;
        protected Label txtIdade;
        protected Label txtLogradouro;
        protected Label txtBairro;
        protected Label txtCidade;
        protected Label ddlUF;
        protected Label txtCEP;
        protected Label txtEmail;
        /// <summary>
        /// The ten phone labels are filled by index 0 to 9 in Open. Each slot has an imgTel icon,
        /// shown for origin ConfirmeOnline, and an imgTelMax icon, shown for origin INSSMax.
        /// </summary>
        protected Label txtTelefone1;
        protected Image imgTel1;
        protected Image imgTelMax1;
        protected HtmlGenericControl pnlLinhasTel1;
        protected Label txtTelefone2;
        protected Image imgTel2;
        protected Image imgTelMax2;
        protected HtmlGenericControl pnlLinhasTel2;
        protected Label txtTelefone3;
        protected Image imgTel3;
        protected Image imgTelMax3;
        protected HtmlGenericControl pnlLinhasTel3;
        protected Label txtTelefone4;
        protected Image imgTel4;
        protected Image imgTelMax4;
        protected HtmlGenericControl pnlLinhasTe4;
        /// <summary>
        /// Captions for phones 5 to 10. DisplayTelefones makes them visible together with their
        /// groups.
        /// </summary>
        protected Label lblTelefone5;
        protected Label lblTelefone6;
        protected Label lblTelefone7;
        protected Label lblTelefone8;
        protected Label txtTelefone5;
        protected Image imgTel5;
        protected Image imgTelMax5;
        protected HtmlGenericControl pnlLinhasTel5;
        protected Label txtTelefone6;
        protected Image imgTel6;
        protected Image imgTelMax6;
        protected HtmlGenericControl pnlLinhasTel6;
        protected Label txtTelefone7;
        protected Image imgTel7;
        protected Image imgTelMax7;
        protected HtmlGenericControl pnlLinhasTel7;
        protected Label txtTelefone8;
        protected Image imgTel8;
        protected Image imgTelMax8;
        protected HtmlGenericControl pnlLinhasTel8;
        protected Label lblTelefone9;
        protected Label lblTelefone10;
        protected Label txtTelefone9;
        protected Image imgTel9;
        protected Image imgTelMax9;
        protected HtmlGenericControl pnlLinhasTel9;
        protected Label txtTelefone10;
        protected Image imgTel10;
        protected Image imgTelMax10;
        protected HtmlGenericControl pnlLinhasTel10;
        protected Label lblEspecie;
        protected Label lblMargem;
        protected Label lblNovo;
        protected Label ddlOrgao;
        protected Label ddlIndicativo;
        protected HtmlGenericControl pnlIndicativo;
        protected Label txtMargem;
        protected HtmlGenericControl pnlMargem;
        protected Label txtNovo;
        protected HtmlGenericControl pnlNovo;
        protected HtmlGenericControl pnlCoeficiente;
        /// <summary>
        /// Bound to registros by Fill. Page_Load hides it for any agreement outside the five it
        /// names.
        /// </summary>
        protected GridView dgvDividas;
        protected Panel Panel1;
        protected TextBox txtCoeficiente;
        protected ImageButton btnCoeficiente;
        /// <summary>
        /// Receives the HTML string built from cliente.InssMax at the end of Open. It is empty
        /// unless the agreement is INSS_PLUS.
        /// </summary>
        protected Literal ltrInssMax;
        protected Literal ltrContent;

        /// <summary>
        /// Creates the framework session through Global.GetSession on first use and caches it in
        /// ASP.NET session under "session". When the cached session is not Active, it passes
        /// Global.SetUltimaPagina this page's URL, rebuilt from nine query parameters, and still
        /// returns the inactive session.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                {
                    Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session ret = (galriVex.Veloz.Framework.Session)Session["session"];
                if (!ret.Active)
                {
                    Global.SetUltimaPagina(Session, "clientescad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"] + "&campanha=" + Request["campanha"] + "&origem=" + Request["origem"] + "&uf=" + Request["uf"] + "&cpf=" + Request["cpf"] + "&matricula=" + Request["matricula"] + "&convenio=" + Request["convenio"]);
                }

                return ret;
            }
            set
            {
                Session["session"] = value;
            }
        }

        /// <summary>
        /// Caches the Usuarios record of the logged user under "lu". If the cached ID no longer
        /// matches SLDSession.LoggedUser.ID, it clears the cache and calls itself once. The second
        /// call reloads the record for the current ID, so the IDs then match and the recursion
        /// stops.
        /// </summary>
        public Usuarios LoggedUser
        {
            get
            {
                if (Session["lu"] == null)
                {
                    Usuarios usr = new Usuarios(this.SLDSession);
                    usr.Open(SLDSession.LoggedUser.ID);
                    Session["lu"] = usr;
                }

                if (((Usuarios)Session["lu"]).ID != SLDSession.LoggedUser.ID)
                {
                    this.LoggedUser = null;
                    return LoggedUser;
                }

                return (Usuarios)Session["lu"];
            }
            set
            {
                Session["lu"] = value;
            }
        }

        /// <summary>
        /// Open uses it to pad day, month and year for the detail link.
        /// </summary>
        public Util util = new Util();

        /// <summary>
        /// Debts of the client shown last, kept under "regscli" so btnCoeficiente_Click can change
        /// their coefficient on a postback without reloading the client. It is null until Open has
        /// run in this session.
        /// </summary>
        private Pagamentos[] registros
        {
            get
            {
                return (Pagamentos[])Session["regscli"];
            }
            set
            {
                Session["regscli"] = value;
            }
        }

        /// <summary>
        /// CPF of the last client opened, as text; returns an empty string when nothing is stored.
        /// Open compares it with the loaded CPF so that an access row is written only when the
        /// client changes.
        /// </summary>
        private String UltimoCPF
        {
            get
            {
                if (Session["ultimocpf"] != null)
                {
                    return Session["ultimocpf"].ToString();
                }
                return "";
            }

            set
            {
                Session["ultimocpf"] = value;
            }
        }

        /// <summary>
        /// Current campaign lead, stored in session as a string and converted back through the
        /// explicit Matricula conversion; returns a default Matricula when nothing is stored. The
        /// pickers pick a new lead only while this is zero. Button4_Click sets it to 0 to move on.
        /// </summary>
        private Matricula UltimaMatricula
        {
            get
            {
                if (Session["hdfultimamatricula"] == null)
                {
                    return new Matricula();
                }

                else
                {
                    return (Matricula)Session["hdfultimamatricula"].ToString();
                }
            }

            set
            {
                Session["hdfultimamatricula"] = value.ToString();
            }
        }

        /// <summary>
        /// Runs on every request. Caption and grid visibility are set each time; loading data and
        /// building the side menu happen only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(this.SLDSession, this.Response, Request);

            // Stays Nenhum when no convenio parameter arrives. Open later replaces Nenhum with the
            // client's own agreement.
            Convenios convenio = Convenios.Nenhum;

            // A schedule link from the side list marks that schedule row as attended, then
            // redirects to view mode. The agreement comes from the client's first matricula. The
            // return skips the rest of the load, because the redirect already ends this response's
            // page work.
            if (Request["op"] == "agendamento")
            {
                this.SLDSession.ExecuteNonQuery("update clientesagendamentos set atendido = 1 where id = @arg1", Request["agid"]);
                Response.Redirect("clientescad.aspx?op=view&cpf=" + Request["cpf"] + "&matricula=" + Request["matricula"] + "&convenio=" + getConvenio(Request["cpf"], Request["matricula"]));
                return;
            }

            if (Request["convenio"] != null && Request["convenio"] != "")
            {
                // A non-numeric value makes int.Parse throw. Any integer is accepted and cast to
                // Convenios as it is, then kept in hdfConvenio for later postbacks.
                int iconv = int.Parse(Request["convenio"].ToString());
                convenio = (Convenios)iconv;
                hdfConvenio.Value = iconv.ToString();
            }

            // The matricula caption depends on the agreement. Any other value, Nenhum included,
            // hides both the caption and the debts grid.
            if (convenio == Convenios.INSS || convenio == Convenios.INSS_PLUS)
            {
                this.lblMatricula.Text = "Benefício";
            }

            else if (convenio == Convenios.Marinha)
            {
                lblMatricula.Text = "OM";
            }

            else if (convenio == Convenios.Exercito)
            {
                lblMatricula.Text = "Prec-CP";
            }

            else if (convenio == Convenios.SIAPE)
            {
                lblMatricula.Text = "Inscrição";
            }

            else if (convenio == Convenios.Aeronautica)
            {
                lblMatricula.Text = "Matrícula";
            }
            else
            {
                lblMatricula.Visible = false;
                dgvDividas.Visible = false;
            }

            // The block below runs only on the first GET. Button postbacks keep the controls
            // through view state and rely on the session values.
            if (!this.IsPostBack)
            {
                // Query values seed the hidden fields; an empty or missing value leaves a field as
                // it was.
                if (Request["cpf"] != null && Request["cpf"] != "")
                {
                    this.hdfCPF.Value = Request["cpf"];
                }

                if (Request["matricula"] != null && Request["matricula"] != "")
                {
                    this.hdfMatricula.Value = Request["matricula"];
                }

                this.ltrSideMenus.Text = "";

                // View mode converts the hidden-field strings to CPF and Matricula and opens that
                // client directly, without touching campaign state.
                if (Request["op"] == "view")
                {
                    CPF cpf = (CPF)this.hdfCPF.Value;
                    Matricula matricula = (Matricula)this.hdfMatricula.Value;
                    Open(cpf, matricula, convenio, this.SLDSession);
                }

                else if (Request["op"] == "express")
                {
                    // Express mode copies each non-empty filter into its hidden field, then hands
                    // control to the picker for the agreement.
                    if (Request["uf"] != null && Request["uf"] != "")
                    {
                        this.hdfUF.Value = Request["uf"];
                    }

                    if (Request["cidade"] != null && Request["cidade"] != "")
                    {
                        this.hdfCidade.Value = Request["cidade"];
                    }

                    if (Request["idademinima"] != null && Request["idademinima"] != "")
                    {
                        this.hdfIdadeMinima.Value = Request["idademinima"];
                    }

                    if (Request["idademaxima"] != null && Request["idademaxima"] != "")
                    {
                        this.hdfIdadeMaxima.Value = Request["idademaxima"];
                    }

                    if (Request["consignaveis"] != null && Request["consignaveis"] != "")
                    {
                        this.hdfConsignaveis.Value = Request["consignaveis"];
                    }

                    if (Request["consignaveis"] != null && Request["consignaveis"] != "")
                    {
                        this.hdfConsignaveis.Value = Request["consignaveis"];
                    }

                    if (Request["banco"] != null && Request["banco"] != "")
                    {
                        this.hdfBanco.Value = Request["banco"];
                    }

                    if (Request["telefones"] != null && Request["telefones"] != "")
                    {
                        this.hdfConsultaTelefone.Value = Request["telefones"];
                    }

                    if (Request["localidade"] != null && Request["localidade"] != "")
                    {
                        this.hdfLocalidade.Value = Request["localidade"];
                    }

                    if (Request["regiao"] != null && Request["regiao"] != "")
                    {
                        this.hdfRegiao.Value = Request["regiao"];
                    }

                    // INSS and INSS_PLUS share one picker. INSS_PLUS only changes how the lead is
                    // reopened, through hdfConvenio.
                    if (convenio == Convenios.INSS || convenio == Convenios.INSS_PLUS)
                    {
                        CampanhaExpessaINSS();
                    }
                    else if (convenio == Convenios.Marinha)
                    {
                        CampanhaExpressaMarinha();
                    }

                    else if (convenio == Convenios.Exercito)
                    {
                        CampanhaExpressaMEX();
                    }

                    else if (convenio == Convenios.SIAPE)
                    {
                        // SIAPE uses the filtered picker when region, locality, bank, phone flag
                        // or either age bound is set to anything other than empty or "0".
                        // Otherwise the plain UF picker runs.
                        if ((this.hdfRegiao.Value != "" && this.hdfRegiao.Value != "0") || (this.hdfLocalidade.Value != "" && this.hdfLocalidade.Value != "0") || (this.hdfBanco.Value != "" && this.hdfBanco.Value != "0") ||
                            (this.hdfConsultaTelefone.Value != "" && this.hdfConsultaTelefone.Value != "0") || (this.hdfIdadeMinima.Value != "" && this.hdfIdadeMinima.Value != "0") ||
                            (this.hdfIdadeMaxima.Value != "" && this.hdfIdadeMaxima.Value != "0"))
                        {
                            CampanhaPlusSiape();
                        }
                        else
                        {
                            CampanhaExpressaSiape();
                        }
                    }

                    else if (convenio == Convenios.Aeronautica)
                    {
                        CampanhaExpressaAero();
                    }

                    // Inserts or refreshes this user's access row for the lead held in UltimoCPF
                    // and UltimaMatricula; on a duplicate key only the date and filter change. If
                    // the picker returned early, these are whatever values were already in
                    // session. The quota counts below read this table.
                    this.SLDSession.ExecuteNonQuery("insert into acessoscampanha(cpf,matricula,usuario,empresa,data,filtro) "
                            + "values (@arg1,@arg2, @arg3, @arg4,NOW(),0) ON DUPLICATE KEY UPDATE data = NOW() , filtro = 0", this.UltimoCPF, this.UltimaMatricula.Value,
                            this.SLDSession.LoggedUser.ID,
                            this.SLDSession.LoggedEmpresa);
                }

                // The schedule link runs CPF and matricula through Uri.EscapeDataString before it
                // puts them into the popup URL.
                string identificacao = "<a href=\"#\" onclick=\"window.open('clientes_agendamento.aspx?cpf=" + Uri.EscapeDataString(this.hdfCPF.Value) +
                    "&matricula=" + Uri.EscapeDataString(this.hdfMatricula.Value) + "'  ,'_blank','height=500,location=0,menubar=0,scroolbars=0,status=0,toolbar=0,width=400')\" ><li><img src=\"images/clock.png\">Agendar atendimento</img></li></a>";

                // INSS agreements add an INSS Max entry. It clicks Button3 by its generated client
                // id, and Button3_Click reloads the page with convenio INSS_PLUS.
                if (convenio == Convenios.INSS || convenio == Convenios.INSS_PLUS)
                {
                    if (hdfConsultadoInss.Value == "1")
                    {
                        identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button3').click();\"><li><img src=\"images/rubby.png\">INSS Max (Consultado)</img></li></a>";
                    }
                    else
                    {
                        identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button3').click();\"><li><img src=\"images/rubby.png\">INSS Max</img></li></a>";
                    }

                }

                if (Request["op"] == "express")
                {
                    // LoggedPlanCampanha sets the quota and the counting period. Plan 0 counts all
                    // of the user's rows against 10. Plans 1 to 6 count the current month against
                    // 100, 250, 500, 1000, 1500 and 2000. Plans 7 to 9 count the current day
                    // against 50, 100 and 200.
                    if(this.SLDSession.LoggedPlanCampanha == 0)
                    {
                        int total = 10;
                        // Remaining = quota minus this user's rows, e.g. 10 - 7 = 3. The lead
                        // opened in this request was inserted just above, so it is already
                        // counted.
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1", this.SLDSession.LoggedUser.ID);

                        // Zero remaining still shows the next-client link. Only a negative result,
                        // such as 10 - 11 = -1, shows the closed message instead.
                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            // When the count is over the quota only the message is added, with no
                            // next-client link.
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 1)
                    {
                        int total = 100;
                        // The year and month filters compare data with now(), so rows from earlier
                        // months don't count: with 40 rows this month, 100 - 40 = 60 remain.
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 2)
                    {
                        int total = 250;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 3)
                    {
                        int total = 500;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 4)
                    {
                        int total = 1000;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 5)
                    {
                        int total = 1500;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 6)
                    {
                        int total = 2000;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 7)
                    {
                        int total = 50;
                        // Plans 7 to 9 also compare the day, so the count starts again each day:
                        // with 12 rows today, 50 - 12 = 38 remain.
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now()) and day(data) = day(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 8)
                    {
                        int total = 100;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now()) and day(data) = day(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }
                    else if (this.SLDSession.LoggedPlanCampanha == 9)
                    {
                        int total = 200;
                        int mesatualcons = total - this.SLDSession.ExecuteScalar("select count(*) from acessoscampanha where usuario = @arg1 and year(data) = year(now()) and month(data) = month(now()) and day(data) = day(now())", this.SLDSession.LoggedUser.ID);

                        if (mesatualcons >= 0)
                        {
                            identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                            identificacao += "<div class=\"campanhaplacar\"><div><h4>Consultas restantes</h4></div><div><h1>" + mesatualcons + "</h1></div></div>";
                        }
                        else
                        {
                            identificacao += "<div class=\"campanhaplacar\">A amostra do LanvoTor Campanhas encerrou. Não perca clientes! Solicite sua senha campanhas pelo email comercial@exemplo.example </div>";
                        }
                    }

                    else
                    {
                        // Any plan number outside 0 to 9 gets the next-client link with no count
                        // and no limit.
                        identificacao += "<a href=\"javascript:document.getElementById('ctl00_ContentPlaceHolder1_Button4').click();\"><li><img src=\"images/play_green.png\">Próximo cliente</img></li></a>";
                    }
                }

                // Pending schedules are rows owned by the logged user, not yet attended, whose
                // time is now or earlier.
                Agendamentos agclis = new Agendamentos(this.SLDSession);

                object[] agendamentosPendentes = agclis.ActiveItens("owner = @arg1 and atendido = 0 and agendamento <= now()", this.SLDSession.LoggedUser.ID);

                if (agendamentosPendentes.Length > 0)
                {
                    string itensAgendamento = "";
                    // alterna flips before each item is written, so items get the suffixes 0, 1,
                    // 0, 1 in turn, which gives alternating row ids.
                    int alterna = 1;

                    foreach (Agendamentos ap in agendamentosPendentes)
                    {
                        if (alterna == 1)
                        {
                            alterna = 0;
                        }
                        else
                        {
                            alterna = 1;
                        }

                        // Each item links back to this page with op=agendamento and its id, so
                        // clicking it goes through the attend-and-redirect branch at the top of
                        // Page_Load.
                        itensAgendamento += "<a href=\"clientescad.aspx?op=agendamento&matricula=" + ap.Matricula + "&cpf=" + (string)ap.CPF + "&agid=" + ap.ID + "\"><div id=\"pnlClientesCadAgendamentosItem" + alterna + "\">" +
                                 "<div id=\"pnlClientesCadAgendamentosItemFieldCPF\">" + (string)ap.CPF + "</div>" +
                                 "<div id=\"pnlClientesCadAgendamentosItemFieldMatricula\">" + ap.Matricula + "</div>" +
                                 "<div id=\"pnlClientesCadAgendamentosItemFieldAgendamento\">" + ap.Agendamento + "</div>" +
                                 "</div></a>";
                    }

                    identificacao += "<div id=\"pnlClientesCadAgendamentos\"><div><h3>Agendamentos</h3></div>" +
                        "<div id=\"pnlClientesCadAgendamentosItens\">" + itensAgendamento + "</div></div>";
                }

                // Appended rather than assigned, so a detail link that Open added earlier in this
                // load stays at the front.
                this.ltrSideMenus.Text += identificacao;
            }
        }

        /// <summary>
        /// Loads the client's matriculas through Consultas and returns the Orgao of the first one
        /// as an int. An empty list makes the index throw.
        /// </summary>
        private int getConvenio(string cpf, string matricula)
        {
            Consultas consulta = new Consultas(cpf, matricula, SLDSession);
            return (int)consulta.Matriculas[0].Orgao;
        }

        /// <summary>
        /// Birth value passed to Nascimento in Open when the client's own birth date is invalid. It
        /// starts at 0.
        /// </summary>
        int nascimentoinsss = 0;

        /// <summary>
        /// Marinha picker. It joins matriculas with dividas and keeps rows whose prazo date is less
        /// than 1100 days ahead or already past. It takes the row with the fewest atendimentos,
        /// counts the visit, stores the lead as current, opens it and logs it. If a lead is already
        /// current, it only reopens that one.
        /// </summary>
        private void CampanhaExpressaMarinha() //campanha Marinha
        {
            // A nonzero value means the user has not asked for the next client, so a refresh shows
            // the same lead instead of using up another.
            if (this.UltimaMatricula == 0)
            {
                hdfUF.Value = Request["uf"];

                galriVex.Veloz.Framework.Session SessionMarinha = this.SLDSession.Connections.CampanhaMARINHADBSession;

                Cep correios = new Cep();
                Object[][] ret = null;

                // prazo is read as MMYY: for "0627", substr(prazo,3,2) gives "27" and
                // substr(prazo,1,2) gives "06", which builds '2027/06/01'. datediff then gives
                // that date's distance in days from now.
                ret = SessionMarinha.GetObjects("select matriculas.cpf,matriculas.matricula from matriculas,dividas where matriculas.matricula = dividas.matricula and (datediff((CONCAT('20', substr(prazo,3,2),'/', substr(prazo,1,2),'/01')),now()) < 1100) order by atendimentos limit 1");


                // When no row matches, the method returns without opening or logging, and the page
                // stays blank.
                if (ret.Length == 0) return;

                string cpf_ = ret[0][0].ToString();
                string matricula_ = ret[0][1].ToString();

                // Raising atendimentos moves this lead behind the others in the order by
                // atendimentos, so the next pick moves on.
                SessionMarinha.ExecuteNonQuery("update matriculas set atendimentos = atendimentos + 1 where cpf = @arg1 and matricula = @arg2", cpf_, matricula_);

                this.hdfCPF.Value = cpf_;
                this.hdfMatricula.Value = matricula_;

                CPF cpf = (CPF)this.hdfCPF.Value;
                Matricula matricula = (Matricula)this.hdfMatricula.Value;

                // Stored before Open so that a refresh or postback reopens this lead rather than
                // picking again.
                this.UltimaMatricula = matricula;

                Open(cpf, matricula, Convenios.Marinha, this.SLDSession);

                // UltimoCPF is the value Open just stored from the loaded client. With insert
                // ignore, the first log row for a key stays and repeats are dropped.
                this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
            }
            else
            {
                // Reopens the current lead from session. The CPF is converted back from the
                // UltimoCPF text.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, Convenios.Marinha, this.SLDSession);
            }
        }

        /// <summary>
        /// INSS picker. It queries campanhainss for rows with telefone &gt; 0 and arquivos &gt; 0,
        /// adds optional filters for UF, city, consignable flag and age, and takes the least served
        /// row first by order by atendido.
        /// </summary>
        private void CampanhaExpessaINSS() //campanha Inss
        {
            if (this.UltimaMatricula.Value == 0)
            {
                galriVex.Veloz.Framework.Session SessionInss = this.SLDSession.Connections.CampanhaINSSDBSession;

                Object[][] ret = null;
                // Placeholder counter, so each added filter gets the @argN that matches its place
                // in param. With UF and city both set, UF is @arg1 and city is @arg2.
                int parametro = 1;

                    string uf = "";
                    string cidade = "";
                    string consignaveis = "";
                    List<object> param = new List<object>();

                    // "XX" stands for all UFs, so no UF filter is added. The same holds for city.
                    if (hdfUF.Value != "XX")
                    {
                        uf = " and uf = @arg" + parametro.ToString();
                        param.Add(hdfUF.Value);
                        parametro++;
                    }

                    if (hdfCidade.Value != "XX")
                    {
                        cidade = " and cidade = @arg" + parametro.ToString();
                        param.Add(hdfCidade.Value);
                        parametro++;
                    }

                    if (hdfConsignaveis.Value == "1")
                    {
                        consignaveis = " and consignavel = 1 ";
                    }

                    // The "0" prefix lets an empty field parse as 0 ("" becomes "0", "65" becomes
                    // "065" = 65). Any non-digit still makes int.Parse throw.
                    int idademinima = int.Parse("0" + hdfIdadeMinima.Value);
                    int idademaxima = int.Parse("0" + hdfIdadeMaxima.Value);

                    string nascimentomin = "";
                    string nascimentomax = "";

                    if (idademinima > 0)
                    {
                        // nascimento is compared as a number with the year in its leading digits.
                        // With current year Y and minimum age 30 the bound is (Y - 30) * 10000, so
                        // only births before the start of year Y - 30 match.
                        nascimentomin = " and nascimento < " + ((DateTime.Now.Year - idademinima) * 10000);
                    }

                    if (idademaxima > 0)
                    {
                        // Maximum age works the same way from the other side: births after the
                        // start of year Y - idademaxima.
                        nascimentomax = " and nascimento > " + ((DateTime.Now.Year - idademaxima) * 10000);
                    }

                    // The filter fragments appear in the SQL in the same order their values were
                    // added to param.
                    ret = SessionInss.GetObjects("select cpfnu,cpfdv, matricula from campanhainss where telefone > 0 " + uf + cidade + consignaveis + nascimentomin + nascimentomax + " and arquivos > 0 order by atendido limit 1",param.ToArray());

                    if (ret != null && ret.Length > 0)
                    {
                        // Increments atendido for every row with that matricula, so the lead sinks
                        // in the order for later picks.
                        SessionInss.ExecuteNonQuery("update campanhainss set atendido = atendido + 1 where matricula = @arg1", ret[0][2].ToString());
                    }

                // With no row, nothing is opened or logged and the page stays blank.
                if (ret != null && ret.Length > 0)
                {
                    string cpfnu = ret[0][0].ToString();
                    // The check digits are padded to two places: "7" becomes "007" and then its
                    // last two characters "07", which are appended to cpfnu to form the full CPF
                    // text.
                    string cpfdv = "00" + ret[0][1].ToString();
                    string matricula = ret[0][2].ToString();

                    cpfdv = cpfdv.Substring(cpfdv.Length - 2, 2);

                    cpfnu += cpfdv;

                    this.hdfCPF.Value = cpfnu;
                    this.hdfMatricula.Value = matricula;

                    CPF cpf = (CPF)this.hdfCPF.Value;
                    Matricula matricula_ = (Matricula)this.hdfMatricula.Value;

                    this.UltimaMatricula = matricula_;

                    // The first pick always opens with Convenios.INSS. Reopening uses the
                    // agreement in hdfConvenio, so INSS_PLUS from Button3_Click takes effect on
                    // the reopen.
                    Open(cpf, matricula_, Convenios.INSS, this.SLDSession);

                    this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
                }
            }
            else
            {
                // Reopens the current lead with whatever agreement came in the query, INSS or
                // INSS_PLUS; hdfConvenio must be numeric here.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, (Convenios)(int.Parse(this.hdfConvenio.Value)), this.SLDSession);
            }
        }

        /// <summary>
        /// Aeronautica picker. It works like the Marinha one, with the same MMYY prazo parsing, but
        /// uses a window of 1530 days and opens the lead as Aeronautica.
        /// </summary>
        private void CampanhaExpressaAero() //campanha Aeronáutica
        {
            if (this.UltimaMatricula == 0)
            {
                hdfUF.Value = Request["uf"];

                galriVex.Veloz.Framework.Session SessionAero= this.SLDSession.Connections.CampanhaAERODBSession;

                Cep correios = new Cep();
                Object[][] ret = null;

                // Same prazo-to-date expression as the Marinha query; only the day limit differs.
                ret = SessionAero.GetObjects("select matriculas.cpf, matriculas.matricula from matriculas,dividas where matriculas.matricula = dividas.matricula and (datediff((CONCAT('20', substr(prazo,3,2),'/', substr(prazo,1,2),'/01')),now()) < 1530) order by atendimentos limit 1");


                // With no lead the method returns before any update, open or log.
                if (ret.Length == 0) return;

                string cpf_ = ret[0][0].ToString();
                string matricula_ = ret[0][1].ToString();

                // Counts the visit so the least-served order moves on to another row next time.
                SessionAero.ExecuteNonQuery("update matriculas set atendimentos = atendimentos + 1 where cpf = @arg1 and matricula = @arg2", cpf_, matricula_);

                this.hdfCPF.Value = cpf_;
                this.hdfMatricula.Value = matricula_;

                CPF cpf = (CPF)this.hdfCPF.Value;
                Matricula matricula = (Matricula)this.hdfMatricula.Value;

                // Kept as current before Open, so a reload reopens this lead.
                this.UltimaMatricula = matricula;

                Open(cpf, matricula, Convenios.Aeronautica, this.SLDSession);

                this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
            }
            else
            {
                // Reopens the stored lead as Aeronautica.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, Convenios.Aeronautica, this.SLDSession);
            }
        }

        /// <summary>
        /// Plain SIAPE picker. It takes the matriculas row with the fewest atendimentos, optionally
        /// limited to one UF, counts the visit, stores it, opens it and logs it.
        /// </summary>
        private void CampanhaExpressaSiape() //campanha SIAPE
        {
            if (this.UltimaMatricula == 0)
            {
                hdfUF.Value = Request["uf"];

                galriVex.Veloz.Framework.Session SessionSIAPE = this.SLDSession.Connections.CampanhaSIAPEDBSession;

                Cep correios = new Cep();
                Object[][] ret = null;

                // "XX" means all UFs and runs the query with no parameters. Any other value
                // filters on the uf from the request, which is the same value just copied into
                // hdfUF.
                if (hdfUF.Value == "XX")
                {
                    ret = SessionSIAPE.GetObjects("select cpf,matricula from matriculas order by atendimentos limit 1", null);
                }

                else
                {
                    ret = SessionSIAPE.GetObjects("select cpf,matricula from matriculas where uf = @arg1 order by atendimentos limit 1", Request["uf"]);
                }

                // With no row the method returns without opening or logging.
                if (ret.Length == 0) return;

                string cpf_ = ret[0][0].ToString();
                string matricula_ = ret[0][1].ToString();

                SessionSIAPE.ExecuteNonQuery("update matriculas set atendimentos = atendimentos + 1 where cpf = @arg1 and matricula = @arg2", cpf_, matricula_);

                this.hdfCPF.Value = cpf_;
                this.hdfMatricula.Value = matricula_;

                CPF cpf = (CPF)this.hdfCPF.Value;
                Matricula matricula = (Matricula)this.hdfMatricula.Value;

                // Stored before Open so a reload reopens the same lead.
                this.UltimaMatricula = matricula;

                Open(cpf, matricula, Convenios.SIAPE, this.SLDSession);

                this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
            }
            else
            {
                // Reopens the stored lead as SIAPE.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, Convenios.SIAPE, this.SLDSession);
            }
        }

        /// <summary>
        /// Exercito picker. It takes the matriculas row with the fewest atendimentos, optionally
        /// limited to one UF ("XX" means all), counts the visit, opens it and logs it.
        /// </summary>
        private void CampanhaExpressaMEX() //campanha Exército
        {
            if (this.UltimaMatricula.Value == 0)
            {
                hdfUF.Value = Request["uf"];

                galriVex.Veloz.Framework.Session SessionEx = this.SLDSession.Connections.CampanhaMEXDBSession;

                Cep correios = new Cep();
                Object[][] ret = null;

                if (hdfUF.Value == "XX")
                {
                    ret = SessionEx.GetObjects("select cpf,matricula from matriculas order by atendimentos limit 1", null);
                }

                else
                {
                    ret = SessionEx.GetObjects("select cpf,matricula from matriculas where uf = @arg1 order by atendimentos limit 1", Request["uf"]);
                }

                // With no row the method returns before anything is updated or opened.
                if (ret.Length == 0) return;

                string cpf_ = ret[0][0].ToString();
                string matricula_ = ret[0][1].ToString();

                SessionEx.ExecuteNonQuery("update matriculas set atendimentos = atendimentos + 1 where cpf = @arg1 and matricula = @arg2", cpf_, matricula_);

                this.hdfCPF.Value = cpf_;
                this.hdfMatricula.Value = matricula_;

                CPF cpf = (CPF)this.hdfCPF.Value;
                Matricula matricula = (Matricula)this.hdfMatricula.Value;

                // Here Open runs before UltimaMatricula is stored. If Open throws, the lead is not
                // kept as current, and the next load picks again.
                Open(cpf, matricula, Convenios.Exercito, this.SLDSession);
                this.UltimaMatricula = matricula;
                this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
            }
            else
            {
                // Reopens the stored lead as Exercito.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, Convenios.Exercito, this.SLDSession);
            }
        }

        /// <summary>
        /// Filtered SIAPE picker. It reads the campanha table in IndexadorSIAPE and takes the
        /// matricula with the fewest aparicoes, optionally filtered by bank, birth-year range,
        /// locality or region, and phone presence. It counts the appearance, stores the lead, opens
        /// it and logs it.
        /// </summary>
        private void CampanhaPlusSiape() //campanha SIAPE
        {
            if (this.UltimaMatricula == 0)
            {
                hdfUF.Value = Request["uf"];

                galriVex.Veloz.Framework.Session SessionSIAPE = this.SLDSession.Connections.CampanhaSIAPEDBSession;

                Cep correios = new Cep();
                Object[][] ret = null;

                string telefones = "";
                List<object> param = new List<object>();
                int parametro = 1;

                // Any phone flag other than empty or "0" keeps only rows with telefones > 0.
                if (this.hdfConsultaTelefone.Value != "" && this.hdfConsultaTelefone.Value != "0")
                {
                    telefones = " and telefones > 0 ";
                }

                string local = "";

                // Locality takes precedence over region: when both are set, only local is
                // filtered.
                if (this.hdfLocalidade.Value != "" && this.hdfLocalidade.Value != "0")
                {
                    local = " and local = @arg" + parametro.ToString() + " ";
                    param.Add(this.hdfLocalidade.Value);
                    parametro++;
                }
                else if (this.hdfRegiao.Value != "" && this.hdfRegiao.Value != "0")
                {
                    local = " and regiao = @arg" + parametro.ToString() + " ";
                    param.Add(this.hdfRegiao.Value);
                    parametro++;
                }

                string idade = "";

                // ano holds a two-digit birth year. With a maximum age of 60 and Y - 60 = 1965,
                // Substring(2,2) gives "65" and the filter becomes ano >= 65.
                if (this.hdfIdadeMaxima.Value != "" && this.hdfIdadeMaxima.Value != "0")
                {
                    // A non-numeric age makes int.Parse throw; the empty catch drops that bound
                    // and the query runs without it.
                    try
                    {
                        int idmax = int.Parse(this.hdfIdadeMaxima.Value);
                        int anoMinimo = DateTime.Now.Year - idmax;
                        idade = " and ano >= " + anoMinimo.ToString().Substring(2,2);
                    }
                    catch
                    {

                    }
                }

                // The minimum age gives an upper bound on the two-digit year: Y - 25 = 2000 gives
                // "00" and the filter ano < 00.
                if (this.hdfIdadeMinima.Value != "" && this.hdfIdadeMinima.Value != "0")
                {
                    try
                    {
                        int idmin = int.Parse(this.hdfIdadeMinima.Value);
                        int anoMaximo = DateTime.Now.Year - idmin;
                        idade = idade + " and ano < " + anoMaximo.ToString().Substring(2, 2);
                    }
                    catch
                    {

                    }
                }

                string qbanco = "";

                if (this.hdfBanco.Value != "" && this.hdfBanco.Value != "0")
                {
                    qbanco = " and banco = @arg" + parametro.ToString() + " ";
                    param.Add(this.hdfBanco.Value);
                    parametro++;
                }

                // Placeholders are numbered in the order their values went into param (locality or
                // region first, then bank), whatever order their fragments have in the SQL. When
                // nothing was added, null is passed in place of an empty array.
                ret = this.SLDSession.Connections.IndexadorSIAPE.GetObjects("select matricula from campanha where matricula > 0 " + qbanco + idade + local + telefones + " order by aparicoes limit 1", param.Count > 0 ? param.ToArray() : null);
                string matricula_ = "";

                // Only a matricula comes back. The CPF passed to Open is whatever hdfCPF already
                // holds, and Open then takes the CPF from the loaded client.
                if (ret.Length > 0)
                {
                    matricula_ = ret[0][0].ToString();
                }
                else
                {
                    return;
                }

                // Counting aparicoes moves this matricula behind the others for the next pick.
                this.SLDSession.Connections.IndexadorSIAPE.ExecuteNonQuery("update campanha set aparicoes = aparicoes + 1 where matricula = @arg1", matricula_);

                this.hdfMatricula.Value = matricula_;

                CPF cpf = (CPF)this.hdfCPF.Value;
                Matricula matricula = (Matricula)this.hdfMatricula.Value;

                this.UltimaMatricula = matricula;

                Open(cpf, matricula, Convenios.SIAPE, this.SLDSession);

                this.SLDSession.ExecuteNonQuery("insert ignore into logcampanha(cpf,matricula,usuario,empresa,data,filtro) values (@arg1,@arg2, @arg3, @arg4,NOW(),0)", this.UltimoCPF, this.UltimaMatricula.Value, this.SLDSession.LoggedUser.ID, this.SLDSession.LoggedEmpresa);
            }
            else
            {
                // Reopens the stored lead as SIAPE.
                Open((CPF)this.UltimoCPF, this.UltimaMatricula, Convenios.SIAPE, this.SLDSession);
            }
        }

        private void GetNextCliente(String idCampahha)
        {
            Response.Redirect("atendimentocliente.aspx");
        }

        /// <summary>
        /// Loads the client and fills the whole page from it: access log, agreement-specific
        /// fields, identity labels, post-it, debts grid, birth date, phones with origin icons, age
        /// and INSS Max HTML. Callers must set hdfCPF beforehand, because FillPostit reads it.
        /// </summary>
        private void Open(CPF cpf, Matricula matricula, Convenios convenio, galriVex.Veloz.Framework.Session session)
        {
            String inssMax = "";

            Clientes cliente = new Clientes(this.SLDSession);
            cliente.Open(cpf, matricula, convenio);

            // The loaded client's CPF replaces the argument, so every later step and UltimoCPF use
            // the value held by the client.
            cpf = cliente.CPF;

            // An access row is written only when the CPF differs from the last one opened in this
            // session, so reloading the same client doesn't log it again.
            if (this.UltimoCPF != cpf.Value.ToString())
            {
                this.SLDSession.ExecuteNonQuery("insert into acessos (data,usuario,cliente) values (@arg1,@arg2,@arg3)", DateTime.Now, this.SLDSession.LoggedUser.ID, cpf.Value);
            }

            this.UltimoCPF = cpf.Value.ToString();

            // With no agreement given, the client's own Orgao decides which fields are shown.
            if (convenio == Convenios.Nenhum)
            {
                convenio = cliente.Orgao;
            }

            if (convenio == Convenios.INSS_PLUS || convenio == Convenios.INSS)
            {
                // The Contains check keeps the detail link from being added twice to the same
                // literal. The birth date is passed as day, month and year run through
                // util.FillLeft with widths 2, 2 and 4, joined in that order.
                if (!ltrSideMenus.Text.Contains("detalhamento.aspx"))
                {
                    ltrSideMenus.Text += "<a href=\"javascript: window.open ('detalhamento.aspx?matricula=" + cliente.Matricula.ToString() + "&data=" + util.FillLeft("0", 2, cliente.Nascimento.Data.Day.ToString()) + util.FillLeft("0", 2, cliente.Nascimento.Data.Month.ToString()) + util.FillLeft("0", 4, cliente.Nascimento.Data.Year.ToString()) + "','mywindow','menubar=1,resizable=1,width=600,height=500');\"><li><img src=\"images/pagelighthining.png\">Consulta Detalhamento</img></li></a>";
                }

                lblEspecie.Text = "Especie";
            }

            // INSS keeps every field visible. Each other agreement hides or relabels fields below.
            if (convenio != Convenios.INSS)
            {
                if (convenio == Convenios.INSS_PLUS)
                {
                    // INSS_PLUS marks the client as consulted and sets Orgao to INSS_PLUS while
                    // InssMax and the holerite margin run. It then sets Orgao back to INSS for the
                    // rest of Open.
                    hdfConsultadoInss.Value = "1";
                    cliente.Orgao = Convenios.INSS_PLUS;
                    inssMax += cliente.InssMax(cliente);
                    this.txtMargem.Text = (string)new real(cliente.Holerite.GetMargem());
                    cliente.Orgao = Convenios.INSS;
                }

                else if (convenio == Convenios.SIAPE)
                {
                    // SIAPE shows UPAG in the species caption and hides the margin and new-value
                    // fields.
                    this.lblEspecie.Text = "UPAG";

                    this.txtMargem.Visible = false;
                    this.pnlMargem.Visible = false;
                    this.lblMargem.Text = "";

                    this.txtNovo.Visible = false;
                    this.pnlNovo.Visible = false;
                    this.lblNovo.Text = "";
                }

                else if (convenio == Convenios.Marinha)
                {
                    this.lblEspecie.Text = "";
                    this.ddlIndicativo.Visible = false;
                    this.pnlIndicativo.Visible = false;

                    this.txtMargem.Visible = false;
                    this.pnlMargem.Visible = false;
                    this.lblMargem.Text = "";

                    this.txtNovo.Visible = false;
                    this.pnlNovo.Visible = false;
                    this.lblNovo.Text = "";
                }

                else if (convenio == Convenios.Aeronautica)
                {
                    this.lblEspecie.Text = "";
                    this.ddlIndicativo.Visible = false;
                    this.pnlIndicativo.Visible = false;

                    this.txtMargem.Visible = false;
                    this.pnlMargem.Visible = false;
                    this.lblMargem.Text = "";

                    this.txtNovo.Visible = false;
                    this.pnlNovo.Visible = false;
                    this.lblNovo.Text = "";
                }

                else if (convenio == Convenios.Exercito)
                {
                    this.lblEspecie.Text = "Indicativo";

                    this.txtMargem.Visible = false;
                    this.pnlMargem.Visible = false;
                    this.lblMargem.Text = "";

                    this.txtNovo.Visible = false;
                    this.pnlNovo.Visible = false;
                    this.lblNovo.Text = "";
                }

                else
                {
                    // Any other agreement, Nenhum included, also hides the indicator, the
                    // matricula and the coefficient panel.
                    this.lblEspecie.Text = "";
                    this.ddlIndicativo.Visible = false;
                    this.pnlIndicativo.Visible = false;

                    this.txtMargem.Visible = false;
                    this.pnlMargem.Visible = false;
                    this.lblMargem.Text = "";

                    this.txtNovo.Visible = false;
                    this.pnlNovo.Visible = false;
                    this.lblNovo.Text = "";

                    this.txtMatricula.Text = "";
                    this.lblMatricula.Text = "";
                    pnlMatricula.Visible = false;
                    this.txtMatricula.Visible = false;
                    this.pnlCoeficiente.Visible = false;
                }
            }
            // Removing "_PLUS" makes INSS_PLUS display as INSS.
            this.ddlOrgao.Text = convenio.ToString().Replace("_PLUS", "");
            this.txtMatricula.Text = (String)cliente.Matricula;
            this.txtNome.Text = cliente.Nome;
            this.txtCPF.Text = (string)cliente.CPF;

            this.FillPostit(cliente);

            // Stored in session so the grid and btnCoeficiente_Click can use the debts on later
            // postbacks.
            registros = cliente.Dividas.ToArray();

            this.Fill();

            // An invalid birth date is replaced with a Nascimento built from nascimentoinsss, so
            // the label and the age still have a value.
            if (!cliente.Nascimento.Valid)
            {
                cliente.Nascimento = new Nascimento(nascimentoinsss);
            }

            this.txtNascimento.Text = (string)(cliente.Nascimento);

            // Pads the list with "0" phones so indexes 0 to 9 exist. With 3 phones, entries 3
            // through 10 are added, which gives 11; a list with 10 or more is left as it is.
            if (cliente.Telefones.Count < 10)
            {
                for (int i = cliente.Telefones.Count; i < 11; i++)
                {
                    cliente.Telefones.Add((Telefone)"0");
                }
            }

            this.txtTelefone1.Text = (string)cliente.Telefones[0];
            this.txtTelefone2.Text = (string)cliente.Telefones[1];
            this.txtTelefone3.Text = (string)cliente.Telefones[2];
            this.txtTelefone4.Text = (string)cliente.Telefones[3];
            this.txtTelefone5.Text = (string)cliente.Telefones[4];
            this.txtTelefone6.Text = (string)cliente.Telefones[5];
            this.txtTelefone7.Text = (string)cliente.Telefones[6];
            this.txtTelefone8.Text = (string)cliente.Telefones[7];
            this.txtTelefone9.Text = (string)cliente.Telefones[8];
            this.txtTelefone10.Text = (string)cliente.Telefones[9];

            // Must run after the phone texts are set, because it decides visibility from their
            // length.
            DisplayTelefones();



            this.ddlIndicativo.Text = cliente.Especie;


            this.txtEmail.Text = cliente.Email;

            // Keeps the holerite margin set for INSS_PLUS. It falls back to the client's stored
            // margin when the label is empty, "0" or "0,00".
            if(this.txtMargem.Text == "" || this.txtMargem.Text == "0" || this.txtMargem.Text == "0,00")
            {
                this.txtMargem.Text = (string)cliente.Margem;
            }

            this.txtLogradouro.Text = cliente.Logradouro;
            this.txtBairro.Text = cliente.Bairro;
            this.txtCEP.Text = cliente.CEP;
            this.txtCidade.Text = cliente.Cidade;
            this.ddlUF.Text = cliente.UF;
            this.txtCPF.Text = (string)cliente.CPF;

            //Icones de origem do telefone
            imgTel1.Visible = false;
            imgTel2.Visible = false;
            imgTel3.Visible = false;
            imgTel4.Visible = false;
            imgTel5.Visible = false;
            imgTel6.Visible = false;
            imgTel7.Visible = false;
            imgTel8.Visible = false;
            imgTel9.Visible = false;
            imgTel10.Visible = false;

            // All twenty icons start hidden; the loop below turns on only those whose phone origin
            // matches.
            imgTelMax1.Visible = false;
            imgTelMax2.Visible = false;
            imgTelMax3.Visible = false;
            imgTelMax4.Visible = false;
            imgTelMax5.Visible = false;
            imgTelMax6.Visible = false;
            imgTelMax7.Visible = false;
            imgTelMax8.Visible = false;
            imgTelMax9.Visible = false;
            imgTelMax10.Visible = false;


            // Only indexes 0 to 9 are mapped to controls. An eleventh padded entry matches no
            // branch.
            for (int i = 0; i < cliente.Telefones.Count; i++) { 

            if (i == 0)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel1.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax1.Visible = true;
                }
            }

            if (i == 1)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel2.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax2.Visible = true;
                }
            }

            if (i == 2)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel3.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax3.Visible = true;
                }
            }

            if (i == 3)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel4.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax4.Visible = true;
                }
            }

            if (i == 4)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel5.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax5.Visible = true;
                }
            }

            if (i == 5)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel6.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax6.Visible = true;
                }
            }

            if (i == 6)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel7.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax7.Visible = true;
                }
            }

            if (i == 7)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel8.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax8.Visible = true;
                }
            }

            if (i == 8)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel9.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax9.Visible = true;
                }
            }

            if (i == 9)
            {
                if (cliente.Telefones[i].Origem == Telefone.Origens.ConfirmeOnline)
                {
                    imgTel10.Visible = true;
                }

                if (cliente.Telefones[i].Origem == Telefone.Origens.INSSMax)
                {
                    imgTelMax10.Visible = true;
                }
            }

            }


            // A positive age is shown in years; zero or less, for example from a fallback birth
            // date, shows "-".
            int dd = cliente.Nascimento.GetIdade();

            if (dd > 0)
            {
                this.txtIdade.Text = dd.ToString() + " Anos";
            }

            else
            {
                this.txtIdade.Text = "-";
            }

            // Empty unless the INSS_PLUS branch above filled inssMax.
            this.ltrInssMax.Text = inssMax;
        }

        /// <summary>
        /// Takes no action for any argument values.
        /// </summary>
        private void CadastraCliente(Clientes cliente, CPF cpf, Matricula matricula, Convenios convenio, galriVex.Veloz.Framework.Session session)
        {
            if (convenio != Convenios.Nenhum)
            {

            }
        }

        /// <summary>
        /// Hides phones 5 to 10, then shows 5 to 8 as one group when any of them has more than 5
        /// characters, and 9 and 10 likewise. The padded "0" entries don't count. Phones 1 to 4 are
        /// left as they are.
        /// </summary>
        private void DisplayTelefones()
        {
            
            this.pnlLinhasTel5.Visible = false;
            this.pnlLinhasTel6.Visible = false;
            this.pnlLinhasTel7.Visible = false;
            this.pnlLinhasTel8.Visible = false;
            this.pnlLinhasTel9.Visible = false;
            this.pnlLinhasTel10.Visible = false;

            if (this.txtTelefone5.Text.Length > 5 || this.txtTelefone6.Text.Length > 5 || this.txtTelefone7.Text.Length > 5 || this.txtTelefone8.Text.Length > 5)
            {
                this.pnlLinhasTel5.Visible = true;
                this.pnlLinhasTel6.Visible = true;
                this.pnlLinhasTel7.Visible = true;
                this.pnlLinhasTel8.Visible = true;

                this.lblTelefone5.Visible = true;
                this.txtTelefone5.Visible = true;
                this.lblTelefone6.Visible = true;
                this.txtTelefone6.Visible = true;
                this.lblTelefone7.Visible = true;
                this.txtTelefone7.Visible = true;
                this.lblTelefone8.Visible = true;
                this.txtTelefone8.Visible = true;
            }

            if (this.txtTelefone9.Text.Length > 5 || this.txtTelefone10.Text.Length > 5)
            {
                this.pnlLinhasTel9.Visible = true;
                this.pnlLinhasTel10.Visible = true;

                this.lblTelefone9.Visible = true;
                this.txtTelefone9.Visible = true;
                this.lblTelefone10.Visible = true;
                this.txtTelefone10.Visible = true;
            }
        }

        /// <summary>
        /// Runs only for a positive CPF. It finds the user's company (only among enabled users),
        /// then the post-it for hdfCPF in that company, and shows its summary.
        /// </summary>
        private void FillPostit(Clientes u)
        {
            if ((long)u.CPF > 0)
            {
                int EMPRESA = this.SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", this.SLDSession.LoggedUser.ID);
                PostIt pit = new PostIt(this.SLDSession);
                pit.Open(this.SLDSession.GetFirstInt("select id from postit where cliente = @arg1 and empresa = @arg2", this.hdfCPF.Value, EMPRESA));
                this.txtPostit.Text = pit.Resumo;
            }
        }

        /// <summary>
        /// Binds the debts kept in session to the grid. A null registros gives an empty grid.
        /// </summary>
        private void Fill()
        {
            this.dgvDividas.DataSource = registros;
            this.dgvDividas.DataBind();
        }

        /// <summary>
        /// Adds a payment row only when prazo is positive. The bank name is looked up in bancos by
        /// id, and the coefficient is the hdfCoeficiente value at the time of the call.
        /// </summary>
        private void AddPagamentos(System.Collections.Generic.List<Pagamentos> pagamentos, int banco, int prazo, real valor, int plano)
        {
            Pagamentos pag;

            string coeficiente = hdfCoeficiente.Value;

            if (prazo > 0)
            {
                pag = new Pagamentos(this.SLDSession.GetFirstString("select nome from bancos where id = @arg1", banco), valor.ToString(), prazo.ToString(), coeficiente, plano);
                pagamentos.Add(pag);
            }
        }

        private void FillIndicativo()
        {
        }

        private void FillCategoria()
        {
        }

        private void SetCampo(bool enabled)
        {
        }

        private void LiberaCampos()
        {
            this.SetCampo(true);
        }

        /// <summary>
        /// Blanks the text labels only; visibility, icons, post-it, grid and session state stay as
        /// they are.
        /// </summary>
        private void Clear()
        {
            this.txtBairro.Text = "";
            this.txtCEP.Text = "";

            this.txtCidade.Text = "";
            this.txtCPF.Text = "";
            this.txtEmail.Text = "";

            this.txtLogradouro.Text = "";
            this.txtMargem.Text = "";
            this.txtMatricula.Text = "";
            this.txtNascimento.Text = "";
            this.txtNome.Text = "";
            this.txtTelefone1.Text = "";
            this.txtTelefone10.Text = "";
            this.txtTelefone2.Text = "";
            this.txtTelefone3.Text = "";
            this.txtTelefone4.Text = "";
            this.txtTelefone5.Text = "";
            this.txtTelefone6.Text = "";
            this.txtTelefone7.Text = "";
            this.txtTelefone8.Text = "";
            this.txtTelefone9.Text = "";
        }

        /// <summary>
        /// Reloads with the same query but convenio forced to INSS_PLUS. UltimaMatricula is not
        /// reset, so in express mode the current lead is reopened with INSS Max data rather than a
        /// new one being picked. The SIAPE filter parameters are not passed on.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            Response.Redirect(
                "clientescad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"] +
                "&campanha=" + Request["campanha"] + "&origem=" + Request["origem"] + "&uf=" + Request["uf"] + "&cpf=" +
                Request["cpf"] + "&matricula=" + Request["matricula"] + "&convenio=" + (int)Convenios.INSS_PLUS + "&cidade=" + Request["cidade"] + "&idademaxima=" +
                Request["idademaxima"] + "&idademinima=" + Request["idademinima"] + "&consignaveis=" + Request["consignaveis"]);
        }

        /// <summary>
        /// Setting UltimaMatricula to 0 before the redirect makes the picker choose a new lead on
        /// the next load. The query carries every filter, SIAPE ones included, and int.Parse
        /// requires hdfConvenio to be numeric.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            this.UltimaMatricula = 0;
            Response.Redirect(
                "clientescad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"] +
                "&campanha=" + Request["campanha"] + "&origem=" + Request["origem"] + "&uf=" + Request["uf"] + "&cpf=" +
                Request["cpf"] + "&matricula=" + Request["matricula"] + "&convenio=" + int.Parse(this.hdfConvenio.Value) + "&cidade=" + Request["cidade"] + "&idademaxima=" +
                Request["idademaxima"] + "&idademinima=" + Request["idademinima"] + "&consignaveis=" + Request["consignaveis"] + "&localidade=" + Request["localidade"] + "&regiao=" + Request["regiao"] + "&banco=" + Request["banco"] + "&telefones=" + Request["telefones"]);
        }

        /// <summary>
        /// Saves the post-it summary for hdfCPF under the user's company. It opens the note found
        /// by the same lookup FillPostit uses, overwrites summary, client and company, then saves.
        /// </summary>
        protected void btnSalvaPostit_Click(object sender, EventArgs e)
        {
            int EMPRESA = this.SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", this.SLDSession.LoggedUser.ID);

            PostIt post = new PostIt(this.SLDSession);
            int ID = this.SLDSession.GetFirstInt("select id from postit where cliente = @arg1 and empresa = @arg2", this.hdfCPF.Value, EMPRESA);
            post.Open(ID);
            post.Resumo = this.txtPostit.Text;
            post.Cliente = new CPF(this.hdfCPF.Value).Value;
            post.Empresa = EMPRESA;
            post.Save();
        }

        /// <summary>
        /// Applies the typed coefficient to every debt in session and rebinds the grid. If no
        /// client was opened in this session, registros is null and the loop throws. The new value
        /// is then computed from the margin label and the coefficient.
        /// </summary>
        protected void btnCoeficiente_Click(object sender, EventArgs e)
        {
            hdfCoeficiente.Value = this.txtCoeficiente.Text;

            foreach (Pagamentos p in registros)
            {
                p.Coeficiente = this.hdfCoeficiente.Value;
            }

            Fill();
            CalculadoraDeCrédito calc = new CalculadoraDeCrédito();
            txtNovo.Text = calc.GetNovo((real)this.txtMargem.Text, hdfCoeficiente.Value);
        }

        /// <summary>
        /// Parses the birth label with DateTime.Parse under the server's current culture. On
        /// failure it reports through Global.DisparaErro and shows an invalid-date message in
        /// ltrNavigate.
        /// </summary>
        protected void btnConsultaDetalhamento_Click(object sender, EventArgs e)
        {
            Matricula matricula = (Matricula)hdfMatricula.Value;

            try
            {
                DateTime dtnascimento = DateTime.Parse(txtNascimento.Text);
                // Month and day are padded to two digits: month 3 becomes "003" and then its last
                // two characters "03".
                string mesnascimento = "00" + dtnascimento.Month.ToString();

                mesnascimento = mesnascimento.Substring(mesnascimento.Length - 2, 2);
                string diahmescnascimento = "00" + dtnascimento.Day.ToString();
                diahmescnascimento = diahmescnascimento.Substring(diahmescnascimento.Length - 2, 2);
            }
            catch (Exception ex)
            {
                Global.DisparaErro(ex, this.SLDSession, this.Session, Request, this);
                this.ltrNavigate.Text = "Data de nascimento inválida!";
                return;
            }
        }
    }
}
