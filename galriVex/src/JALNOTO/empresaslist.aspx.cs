/*
 * Lists companies in the dgvRegistros grid. On first load the page sets its titles and side-menu
 * links, then Carrega chooses an Empresas query from the filter, showall, op and id query values.
 * The result is kept in the ASP.NET session through registros, and fill binds it, so paging
 * rebinds without querying again. RowCreated decorates each bound row with a status bullet and
 * text, and hides the sub-list control for companies without active subordinates. Row commands,
 * the browse drop-down and the search button all turn into redirects back to this page or to the
 * edit and statement pages.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using System.Collections.Generic;
using DotNet.Highcharts.Helpers;
using System.Resources;

namespace galriVex.JALNOTO
{
    public partial class empresaslist : System.Web.UI.Page
    {

        /// <summary>
        /// Same lazy Session creation as the other pages; when the Session is inactive it also
        /// records this list's URL, with its id and op, through Global.SetUltimaPagina.
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if (((Session)Session["session"]) == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);

                }
                Session session = ((Session)Session["session"]);

                if (!(session.Active))
                {
                    Global.SetUltimaPagina(Session, "empresaslist.aspx?id=" + Request["id"] + "&op=" + Request["op"]);

                }
                return ((Session)Session["session"]);
            }
            set { Session["session"] = value; }
        }

        /// <summary>
        /// The cookie is read on every request, postbacks included; titles, menus and the first
        /// load happen only on the initial GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            Global.GetFromCookie(SLDSession, Response, Request);

            if (!IsPostBack)
            {
                lblTitulo.Text = "Empresas";
                lblSubTitulo.Text = "Lista todas empresas cadastradas ligada ao seu usuário!";
                imgIco.ImageUrl = "images/Enterprise169_169.png";
                ltrSideMenus.Text = "";

                string m = "";

                m += "<a href=\"empresascad.aspx?object=empresas&op=novo\"><li><img src=\"images/page_white_star.png\">Novo</img></li></a>";
                m += "<a href=\"javascript: window.open ('empresaslistprint.aspx','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/printer.png\">Imprimir</img></li></a>";

                ltrSideMenus.Text = m;

                // Passing "-1" as the company means that, without a filter and without op=list,
                // the grid shows ActiveItens.
                Carrega("-1", Request["filter"], Request["showall"]);
            }
        }


        /// <summary>
        /// Chooses the query: with a filter and showall=true it uses Subalternas(id) for op=list,
        /// else Itens; with a filter alone it uses ActiveSubalternas of the id or of the user's
        /// company; with no filter it uses ActiveSubalternas of the op=list id or of the given
        /// company, else ActiveItens. For example ?op=list&amp;id=7 without a filter gives
        /// ActiveSubalternas(7). When op=list, id must be a number for Int32.Parse.
        /// </summary>
        private void Carrega(string empresa, string filtro, string showall)
        {
            Empresas ent = new Empresas(SLDSession);

            if (filtro != null && filtro.Trim() != "")
            {
                if (showall == "true")
                {
                    if (Request["op"] == "list")
                    {
                        registros = ent.Subalternas(Int32.Parse(Request["id"]), filtro).ToArray();
                    }
                    else
                    {
                        registros = ent.Itens(filtro).ToArray();
                    }
                }
                else
                {
                    if (Request["id"] != null && Request["id"] != "-1")
                    {
                        registros = ent.ActiveSubalternas(Int32.Parse(Request["id"]), filtro).ToArray();
                    }
                    else
                    {
                        // With no id, or id "-1", the filter applies beneath the logged user's own
                        // company, read from the usuarios table.
                        registros = ent.ActiveSubalternas(SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1",SLDSession.LoggedUser.ID), filtro).ToArray();
                    }
                }
            }
            else
            {
                if (Request["op"] == "list")
                {
                    registros = ent.ActiveSubalternas(Int32.Parse(Request["id"])).ToArray();
                }
                else if (empresa != "-1")
                {
                    registros = ent.ActiveSubalternas(Int32.Parse(empresa)).ToArray();
                }
                else
                {
                    registros = ent.ActiveItens().ToArray();
                }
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
        /// Cell layout relied on here and in RowCommand: 1 holds the id, 2 the status bullet, 3 the
        /// record text, 4 the sub-list control. DataItem is set only while rows are being
        /// data-bound, so rows rebuilt on a postback without binding keep their default cells. A
        /// status other than Ativo, Excluido or Inativo leaves the image without a URL.
        /// </summary>
        protected void dgvRegistros_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
                return;

            Image img = new Image();
            Label lbl = new Label();

            if (e.Row.DataItem != null)
            {
                BaseClass Reg = (BaseClass)e.Row.DataItem;

                if (Reg.Disabled == PublishStatus.Ativo)
                {
                    img.ImageUrl = "images/bullet_green.png";
                }
                else if (Reg.Disabled == PublishStatus.Excluido)
                {
                    img.ImageUrl = "images/bullet_red.png";
                }
                else if (Reg.Disabled == PublishStatus.Inativo)
                {
                    img.ImageUrl = "images/bullet_orange.png";
                }

                lbl.Text = Reg.ToString();

                e.Row.Cells[2].Controls.Clear();
                e.Row.Cells[2].Controls.Add(img);

                e.Row.Cells[3].Controls.Clear();
                e.Row.Cells[3].Controls.Add(lbl);

                bool hasSubalternas = false;
                // One count query runs per row; cell 4 is emptied when no enabled company has this
                // record as master.
                hasSubalternas = (SLDSession.ExecuteScalar("select count(*) from empresas where master = @arg1 and disabled = 0", Reg.ID) > 0);

                if (!hasSubalternas)
                {
                    e.Row.Cells[4].Controls.Clear();
                }

            }

        }

        /// <summary>
        /// Only the index is set here; PageIndexChanged rebinds afterwards, so the new page shows
        /// the cached rows.
        /// </summary>
        protected void dgvRegistros_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            dgvRegistros.PageIndex = e.NewPageIndex;
        }

        protected void dgvRegistros_PageIndexChanged(object sender, EventArgs e)
        {
            fill();
        }

        /// <summary>
        /// Rows are kept in the ASP.NET session under "dgvregistroslist", so paging and postbacks
        /// reuse the last Carrega result instead of running the query again.
        /// </summary>
        private object[] registros
        {
            get { return (object[])Session["dgvregistroslist"]; }
            set { Session["dgvregistroslist"] = value; }
        }

        private void fill()
        {
                dgvRegistros.DataSource = registros;
                dgvRegistros.DataBind();
           
        }


        protected void dgvRegistros_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is the row index within the current page's Rows, and the company
                // id is read back from the text of cell 1. Redirects pass false, so the request
                // keeps running; any exception, such as a non-numeric argument, goes to
                // Global.DisparaErro.
                int index = System.Convert.ToInt32(e.CommandArgument);
                GridViewRow row = dgvRegistros.Rows[index];

                int id = System.Convert.ToInt32(row.Cells[1].Text);

                if (e.CommandName == "List")
                {
                    Response.Redirect("empresaslist.aspx?object=empresas&op=list&id=" + id, false);
                }
                else if (e.CommandName == "View")
                {
                    Response.Redirect("empresascad.aspx?object=empresas&op=view&id=" + id, false);
                }
                else if (e.CommandName == "Edit")
                {
                    Response.Redirect("empresascad.aspx?object=empresas&op=edit&id=" + id, false);
                }
                else if (e.CommandName == "Delete")
                {
                    Response.Redirect("empresascad.aspx?object=empresas&op=delete&id=" + id, false);
                }
                else if (e.CommandName == "Financeiro")
                {
                    Response.Redirect("extratofinanceiro.aspx?object=empresas&op=extratofinanceiro&id=" + id, false);
                }
            }
            catch (Exception ex)
            {
                Global.DisparaErro(ex, SLDSession, Session,Request, this);
            }
        }

        /// <summary>
        /// Under op=list a new selection reloads the page for that company; otherwise the grid is
        /// reloaded in place, keeping the filter and showall from the URL.
        /// </summary>
        protected void ddlBrowse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Request["op"] == "list")
            {
                Response.Redirect("empresaslist.aspx?object=empresas&op=list&id=" + ddlBrowse.SelectedItem.Value.ToString());
            }
            else
            {
                Carrega(ddlBrowse.SelectedItem.Value, Request["filter"], Request["showall"]);
            }
        }

        protected void dgvRegistros_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void dgvRegistros_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }


        protected void dgvRegistros_RowEditing1(object sender, GridViewEditEventArgs e)
        {

        }

        protected void dgvRegistros_RowDeleting1(object sender, GridViewDeleteEventArgs e)
        {

        }

        /// <summary>
        /// An empty search box does nothing. For example, text "abc", the checkbox ticked and
        /// selection 5, with op other than "empresas", gives
        /// empresaslist.aspx?object=empresas&amp;id=5&amp;filter=abc&amp;showall=true, which
        /// Carrega then answers with Itens("abc").
        /// </summary>
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {

            string ShowAll = "";

            if (chkDisableds.Checked)
            {
                ShowAll = "&showall=true";
            }

            if (txtPesquisa.Text.Trim() != "")
            {
                if (Request["op"] == "empresas")
                {
                    Response.Redirect("empresaslist.aspx?object=empresas&op=empresas&id=" + ddlBrowse.SelectedItem.Value.ToString() + "&filter=" + txtPesquisa.Text.Trim() + ShowAll);
                }
                else
                {
                    if (ddlBrowse.SelectedItem != null)
                    {
                        Response.Redirect("empresaslist.aspx?object=empresas&id=" + ddlBrowse.SelectedItem.Value.ToString() + "&filter=" + txtPesquisa.Text.Trim() + ShowAll);
                    }
                    else
                    {
                        Response.Redirect("empresaslist.aspx?object=empresas&filter=" + txtPesquisa.Text.Trim() + ShowAll);
                    }
                }
            }
        }
    }
}
