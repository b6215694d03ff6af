/*
 * Lists a company's users, or the subordinates of one user, in a paged grid with status bullets
 * and row actions. Page_Load builds the header, the side menu and the company dropdown, then calls
 * Carrega, which picks one of eight Usuarios queries and stores the result array in the ASP.NET
 * session through registros. fill binds the grid from that stored array, so paging rebinds without
 * querying again. Row commands, the dropdown and the search button all leave the page through
 * redirects whose query string (op, id, filter, showall) drives the next Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class usuarioslist : System.Web.UI.Page
    {
        /// <summary>
        /// Uses the same lazy session pattern as the other pages: the object is created on first
        /// use, cached under "session", and the current list URL is recorded as the return page
        /// when the session is inactive.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                    Session["session"] = Global.GetSession(Session, Response);

                Session _session = (Session)Session["session"];
                if (!_session.Active)
                    Global.SetUltimaPagina(Session, "usuarioslist.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);

                return _session;
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // The cookie refresh runs on every request, postbacks included, before any control
            // work.
            Global.GetFromCookie(SLDSession, Response, Request);

            if (!IsPostBack)
            {
                lblTitulo.Text = "Usuários";
                lblSubTitulo.Text = "Filtrar usuários com o termo:";

                imgIco.ImageUrl = "images/Userp_169_169.png";

                lblBrowseTitle.Text = "Usuários da empresa ";

                ltrSideMenus.Text = "";
                string strTemp = "";

                // The Novo link appears only while FreeUsers reports spare user slots above zero;
                // at zero the upgrade message is shown instead.
                if (Global.FreeUsers(SLDSession) > 0)
                    strTemp += "<a href=\"usuarioscad.aspx?object=usuarios&op=novo\"><li><img src=\"images/page_white_star.png\">Novo</img></li></a>";
                else                
                    ltrNavigate.Text = "Precisando cadastrar mais usuários? Contrate <a href=\"contato.aspx\">aqui</a> um upgrade do seu plano!";
                
                strTemp += "<a href=\"javascript: window.open ('usuarioslistprint.aspx','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/printer.png\">Imprimir</img></li></a>";
                strTemp += "<a href=\"ajudas/usuarioslist.aspx\"><li><img src=\"images/help.png\">Ajuda</img></li></a>";
           
                ltrSideMenus.Text = strTemp;

                galriVex.Framework.Business.Empresas _meusclientes = new galriVex.Framework.Business.Empresas(SLDSession);
                List<galriVex.Framework.Business.Empresas> _clientes = new List<galriVex.Framework.Business.Empresas>();

                _clientes.Add(new galriVex.Framework.Business.Empresas() { ID = -1, Version = -1, Dominio = "Todos" });
                _clientes.AddRange(_meusclientes.ActiveItens());
                ddlBrowse.DataSource = _clientes.ToArray();
                ddlBrowse.SelectedIndex = 0;
                ddlBrowse.DataBind();

                chkDisableds.Checked = (Request["showall"] == "true");

                // With op=empresas the company comes from the id parameter; otherwise it comes
                // from the dropdown's default entry.
                if (Request["op"] == "empresas")
                    Carrega(Request["id"], Request["filter"], Request["showall"]);
                else
                    Carrega(ddlBrowse.SelectedItem.Value, Request["filter"], Request["showall"]);

            }
        }

        /// <summary>
        /// Two request values select the query: ShowAll "true" uses Itens or Subalternos, and
        /// anything else uses the Active variants; op=list reads Request["id"] as the superior and
        /// ignores empresa. A nonblank filtro picks the filter overload, so showall=true, op=list,
        /// id=7 with an empty filter calls Subalternos(7). int.Parse throws on a missing or
        /// non-numeric id.
        /// </summary>
        private void Carrega(string empresa, string filtro, string ShowAll)
        {
            galriVex.Framework.Business.Usuarios _funcionarios = new galriVex.Framework.Business.Usuarios(SLDSession);

            if (ShowAll == "true")
            {

                if (Request["op"] == "list") //Subalternos
                    if (filtro != null && filtro.Trim() != "")
                        registros = _funcionarios.Subalternos(int.Parse(Request["id"]), filtro).ToArray();
                    else
                        registros = _funcionarios.Subalternos(int.Parse(Request["id"])).ToArray();
                else
                    if (filtro != null && filtro.Trim() != "")
                        registros = _funcionarios.Itens(int.Parse(empresa), filtro).ToArray();
                    else
                        registros = _funcionarios.Itens(int.Parse(empresa)).ToArray();

            }
            else
            {
                if (Request["op"] == "list") //Subalternos
                    if (filtro != null && filtro.Trim() != "")
                        registros = _funcionarios.ActiveSubalternos(int.Parse(Request["id"]), filtro).ToArray();
                    else
                        registros = _funcionarios.ActiveSubalternos(int.Parse(Request["id"])).ToArray();
                else
                    if (filtro != null && filtro.Trim() != "")
                        registros = _funcionarios.ActiveItens(int.Parse(empresa), filtro).ToArray();
                    else
                        registros = _funcionarios.ActiveItens(int.Parse(empresa)).ToArray();
            }

            fill();
        }

        protected void dgvRegistros_PreRender(object sender, EventArgs e)
        {

        }

        protected void dgvRegistros_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only for data rows. DataItem is set only while DataBind is running, so rows rebuilt
        /// from view state on a postback keep their existing cells.
        /// </summary>
        protected void dgvRegistros_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
                return;

            Image img = new Image();
            Label lblTmp = new Label();

            if (e.Row.DataItem != null)
            {
                BaseClass _registro = (BaseClass)e.Row.DataItem;

                // Green is used for Ativo, red for Excluido and orange for Inativo; any other
                // status leaves the image without a URL.
                if (_registro.Disabled == PublishStatus.Ativo)
                    img.ImageUrl = "images/bullet_green.png";
                else
                {
                    if (_registro.Disabled == PublishStatus.Excluido)
                        img.ImageUrl = "images/bullet_red.png";
                    if (_registro.Disabled == PublishStatus.Inativo)
                        img.ImageUrl = "images/bullet_orange.png";
                }

                lblTmp.Text = _registro.ToString();

                e.Row.Cells[2].Controls.Clear();
                e.Row.Cells[2].Controls.Add(img);

                e.Row.Cells[3].Controls.Clear();
                e.Row.Cells[3].Controls.Add(lblTmp);

                bool _follow = false;
                // The cast assumes every bound item is a Usuarios. Logins that start with "admin@"
                // and are longer than six characters get cells 5 and 6 emptied, which hides those
                // actions.
                string _acesso = ((galriVex.Framework.Business.Usuarios)e.Row.DataItem).Login;

                if (_acesso.Length > 6 && _acesso.Substring(0, 6) == "admin@")
                {
                    e.Row.Cells[5].Controls.Clear();
                    e.Row.Cells[6].Controls.Clear();
                }

                
                // _follow stays false, so cell 4 is emptied on every data row.
                if(!_follow)
                    e.Row.Cells[4].Controls.Clear();
            }
        }

        protected void dgvRegistros_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Only the index is set here; the rebind happens in PageIndexChanged.
            dgvRegistros.PageIndex = e.NewPageIndex;
        }

        protected void dgvRegistros_PageIndexChanged(object sender, EventArgs e)
        {
            fill();
        }

        private void fill()
        {
            dgvRegistros.DataSource = registros;
            dgvRegistros.DataBind();
        }

        /// <summary>
        /// Backed by the "dgvregistroslist" session key, so the array outlives the request and is
        /// shared with any page in this session that uses the same key. It is null until Carrega
        /// has run.
        /// </summary>
        private object[] registros
        {
            get
            {
                return (object[])Session["dgvregistroslist"];
            }

            set
            {
                Session["dgvregistroslist"] = value;
            }
        }

        protected void dgvRegistros_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is the row index within the current grid page, and cell 1 must
                // hold the numeric user ID; a non-numeric value throws and is passed to
                // Global.DisparaErro.
                int index = System.Convert.ToInt32(e.CommandArgument);
                GridViewRow selRow = dgvRegistros.Rows[index];
                int fieldValue = System.Convert.ToInt32(selRow.Cells[1].Text);

                // Redirect with false keeps the request running instead of aborting the thread
                // inside the try block.
                if (e.CommandName == "List")
                    Response.Redirect("usuarioslist.aspx?object=usuarios&op=list&id=" + fieldValue, false);
                else if (e.CommandName == "View")
                    Response.Redirect("usuarioscad.aspx?object=usuarios&op=view&id=" + fieldValue, false);
                else if (e.CommandName == "Edit")
                    Response.Redirect("usuarioscad.aspx?object=usuarios&op=edit&id=" + fieldValue, false);
                else if (e.CommandName == "Delete")
                    Response.Redirect("usuarioscad.aspx?object=usuarios&op=delete&id=" + fieldValue, false);
            }
            catch (Exception ex)
            {
                Global.DisparaErro(ex, SLDSession, Session, Request, this);
            }
        }

        protected void ddlBrowse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In subordinate mode, choosing a company redirects to op=empresas; otherwise the list
            // reloads in place with the search text and the current showall value.
            if (Request["op"] == "list") //Subalternos
                Response.Redirect("usuarioslist.aspx?object=usuarios&op=empresas&id=" + ddlBrowse.SelectedItem.Value.ToString());
            else
                Carrega(ddlBrowse.SelectedItem.Value, txtPesquisa.Text, Request["showall"]);
        }

        protected void dgvRegistros_RowEditing(object sender, GridViewEditEventArgs e)
        { 
        }

        protected void dgvRegistros_RowDeleting(object sender, GridViewDeleteEventArgs e)
        { 
        }

        protected void Unnamed1_Click(object sender, ImageClickEventArgs e)
        {
            // showall is added only when the box is ticked, so with the box unticked the next load
            // shows active users only.
            string showall = "";
            if (chkDisableds.Checked)
                showall = "&showall=true";

            // op=empresas is carried over so the next Page_Load reads the company from id.
            if (Request["op"] == "empresas")// Usuario
                Response.Redirect("usuarioslist.aspx?object=usuarios&op=empresas&id=" + ddlBrowse.SelectedItem.Value.ToString() + "&filter=" + txtPesquisa.Text.Trim() + showall);
            else
                Response.Redirect("usuarioslist.aspx?object=usuarios&id=" + ddlBrowse.SelectedItem.Value.ToString() + "&filter=" + txtPesquisa.Text.Trim() + showall);
        }
    }
}
