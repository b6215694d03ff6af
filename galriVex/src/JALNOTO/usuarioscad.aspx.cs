/*
 * Shows, creates, edits and deletes a user record according to the "op" query value: "novo",
 * "view", "edit", "delete" or "confirmaexclusao". On a first request, Page_Load locks or unlocks
 * the fields, builds the group list from the logged user's group, loads the record, binds the
 * company list and builds side-menu HTML whose links come back to this page with another op. On a
 * postback sent as POST, it reads the raw form values, checks permission, login, password,
 * licences and uniqueness, then saves and redirects to view. Deleting only marks the record as
 * excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class usuarioscad : System.Web.UI.Page
    {
        /// <summary>
        /// Creates the framework session through Global.GetSession on first use and keeps it in
        /// Session["session"]. When it is not active, this page's address with its id, op and
        /// object query values is passed to Global.SetUltimaPagina.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session Result = (galriVex.Veloz.Framework.Session)Session["session"];
                if (Result.Active == false)
                {
                    Global.SetUltimaPagina(Session, "usuarioscad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);
                }
                return Result;
            }
            set { Session["session"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the login check, which reads the same session object.
            Global.GetFromCookie(SLDSession, Response, Request);
            // With no logged user, or a user with ID 0, the request is sent to Default.aspx and
            // the rest of Page_Load does not run.
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID == 0)
            {

                Response.Redirect("Default.aspx");
            }

            if (!Page.IsPostBack)
            {
                int id = 0;
                if (Request["id"] != null)
                {
                    // The "0" prefix lets an empty value parse. "" becomes "0", which gives 0, and
                    // "12" becomes "012", which gives 12.
                    id = int.Parse("0" + Request["id"]);
                }

                galriVex.Framework.Business.Empresas empresa = new galriVex.Framework.Business.Empresas(SLDSession);
                // Every op starts read-only. Only "novo" and "edit" unlock the fields, and only
                // while the account has a free licence.
                BloqueiaCampos();
                if (Request["op"] == "novo" || Request["op"] == "edit")
                {
                    Clear();
                    // A negative licence count is treated as 0. For example, -2 becomes 0, so the
                    // fields stay locked and the message is shown instead.
                    int users = Global.FreeUsers(SLDSession);
                    if (users < 0)
                    {
                        users = 0;
                    }

                    if (users > 0)
                    {
                        LiberaCampos();
                    }
                    else
                    {
                        ltrContent.Text = "Não existe usuários disponíveis na sua conta. Adquira mais usuários para poder efetuar um novo cadastro!";
                    }

                    // The domain label comes from the active company row of the logged user and is
                    // shown next to the login box.
                    empresa.Open(SLDSession.GetFirstInt("select empresa from usuarios where disabled = 0 and id = @arg1", SLDSession.LoggedUser.ID));
                    string dominio = "@" + empresa.Dominio;
                    lblDominio.Text = dominio;


                }
                if (Request["op"] == "confirmaexclusao")
                {
                    // Delete redirects to ops.aspx when the user lacks permission, so the list
                    // page is reached only after the record is marked excluded.
                    Delete(id);
                    Response.Redirect("usuarioslist.aspx");
                }
                ddlEmpresas.Items.Clear();
                ddlGrupo.Items.Clear();
                galriVex.Framework.Business.Usuarios loggeduser = new galriVex.Framework.Business.Usuarios(SLDSession);
                loggeduser.Open(SLDSession.LoggedUser.ID);
                // Group 0 sees only group 0. Any other group sees every group from its own number
                // up to 6. For example, GPOID 3 lists groups 3, 4, 5 and 6, and a value above 6
                // lists none. PodeAlterar applies the same rule when saving.
                if (loggeduser.GPOID == 0)
                {
                    ddlGrupo.Items.Add(new ListItem("USUARIOS GRATUITOS", "0"));
                }
                else
                {
                    if (loggeduser.GPOID <= 1)
                    {
                        ddlGrupo.Items.Add(new ListItem("SUPER USUARIOS", "1"));
                    }
                    if (loggeduser.GPOID <= 2)
                    {
                        ddlGrupo.Items.Add(new ListItem("REVENDEDORES", "2"));
                    }
                    if (loggeduser.GPOID <= 3)
                    {
                        ddlGrupo.Items.Add(new ListItem("USUARIOS DE REVENDA", "3"));
                    }
                    if (loggeduser.GPOID <= 4)
                    {
                        ddlGrupo.Items.Add(new ListItem("ADMINISTRADORES", "4"));
                    }
                    if (loggeduser.GPOID <= 5)
                    {
                        ddlGrupo.Items.Add(new ListItem("USUARIOS", "5"));
                    }
                    if (loggeduser.GPOID <= 6)
                    {
                        ddlGrupo.Items.Add(new ListItem("USUARIOS LIMITADOS", "6"));
                    }
                }

                // Runs after ddlGrupo is filled, so Open can select the stored group. For "novo",
                // the fields stay as Clear left them.
                if (Request["op"] == "view" || Request["op"] == "edit" || Request["op"] == "delete" || Request["op"] == "confirmaexclusao")
                {
                    Open(id);
                }

                List<galriVex.Framework.Business.Empresas> empresas = new List<galriVex.Framework.Business.Empresas>();
                // A logged user with company 0 gets a first entry with ID 0, and that entry is
                // preselected. Otherwise the logged user's own company is opened and becomes the
                // one to select.
                if (loggeduser.Empresa == 0)
                {
                    empresas.Add(new galriVex.Framework.Business.Empresas { ID = 0, RazaoSocial = "LanvoTor.com.br" });
                    empresa.ID = 0;
                    empresa.RazaoSocial = "LanvoTor.com.br";
                }
                else
                {
                    empresa.Open(loggeduser.Empresa);
                }

                if (Request["op"] == "novo")
                {
                    chkAtivo.Checked = true;
                    // One licence is subtracted for the user being created. With 5 free, "novo"
                    // shows "máximo 4" and "edit" shows "máximo 5", with both clamped at 0.
                    int frus = Global.FreeUsers(SLDSession) - 1;
                    if (frus < 0)
                    {
                        frus = 0;
                    }
                    lblMax.Text = "máximo " + frus;
                    chkAtivo.Checked = true;
                }
                else if (Request["op"] == "edit")
                {
                    int frus = Global.FreeUsers(SLDSession);
                    if (frus < 0)
                    {
                        frus = 0;
                    }
                    lblMax.Text = "máximo " + frus;
                }
                foreach (var item in empresa.ActiveItens())
                {
                    empresas.Add(item);
                }
                ddlEmpresas.ClearSelection();
                ddlEmpresas.DataSource = empresas.ToArray();
                // If several entries share the ID, the last match wins. The index is set before
                // DataBind, and the list control applies it once the items are bound.
                for (int i = 0; i < empresas.Count; i++)
                {
                    if (empresa.ID == empresas[i].ID)
                    {
                        ddlEmpresas.SelectedIndex = i;
                    }
                }
                ddlEmpresas.DataBind();

                string l = txtLogin.Text;

                bool isAdmin = false;
                // True only when the login text Open left in txtLogin is longer than six
                // characters and starts with "admin@". Such a user gets no Edit, Delete, Save,
                // Cancel or confirm links.
                if (l.Length > 6 && l.Substring(0, 6) == "admin@")
                {
                    isAdmin = true;
                }

                ltrSideMenus.Text = "";
                // Menus by op: "view" gets Edit and Delete; "edit" gets Delete, Save and Cancel;
                // "delete" gets Cancel and confirm; "novo" gets Include, when licences are free,
                // and Cancel back to the list. "view" and "edit" also get change password. Every
                // op reaching here gets Print and Help.
                string menu = "";
                if (Request["op"] == "view" && !isAdmin)
                {
                    menu += "<a href=\"usuarioscad.aspx?object=usuarios&id=" + id + "&op=edit\"><li><img src=\"images/pencil.png\">Editar</img></li></a>";
                }

                if (Request["op"] == "view" || Request["op"] == "edit")
                {
                    if (!isAdmin)
                    {
                        menu += "<a href=\"usuarioscad.aspx?Object=usuarios&id=" + id + "&op=delete\"><li><img src=\"images/glyphs_delete_hover.png\">Excluir</img></li></a>";
                    }
                }
                if (Request["op"] == "edit" && !isAdmin)
                {
                    menu += "<a href=\"javascript:submitform()\"><li><img src=\"images/disk.png\">Salvar</img></li></a>";
                }

                if (Request["op"] == "novo")
                {
                    int users = Global.FreeUsers(SLDSession);
                    if (users < 0)
                    {
                        users = 0;
                    }

                    if (users > 0)
                    {

                        menu += "<a href=\"javascript:submitform()\"><li><img src=\"images/disk.png\">Incluir</img></li></a>";
                    }
                    else
                    {
                        ltrContent.Text = "Não existe usuários disponíveis na sua conta. Adquira mais usuários para poder efetuar um novo cadastro!";
                    }
                }
                if (Request["op"] == "delete" || Request["op"] == "edit")
                {
                    if (!isAdmin)
                    {
                        menu += "<a href=\"usuarioscad.aspx?Object=usuarios&id=" + id + "&op=view\"><li><img src=\"images/stop_red.png\">Cancelar</img></li></a>";
                    }
                }
                if (Request["op"] == "novo")
                {
                    menu += "<a href=\"usuarioslist.aspx?object=usuarios&op=view\"><li><img src=\"images/stop_red.png\">Cancelar</img></li></a>";
                }
                if (Request["op"] == "delete" && !isAdmin)
                {
                    menu += "<a href=\"usuarioscad.aspx?object=usuarios&id=" + id + "&op=confirmaexclusao\"><li><img src=\"images/accept.png\">Confirmar exclusão</img></li></a>";
                }
                if (Request["op"] == "view" || Request["op"] == "edit")
                {
                    menu += "<a href=\"javascript: window.open ('changekey.aspx?object=usuarios&id=" + id + "&op=changekey','mywindow','menubar=1,resizable=1,width=400,height=300');\"><li><img src=\"images/accept.png\">Altera senha</img></li></a>";
                }
                menu += "<a href=\"javascript: window.open ('usuariosprint.aspx?id=" + id + "','mywindow','menubar=1,resizable=1,width=350,height=250');\"><li><img src=\"images/printer.png\">Imprimir</img></li></a>";
                menu += "<a href=\"ajudas/usuarioscad.aspx\"><li><img src=\"images/help.png\">Ajuda</img></li></a>";

                lblTitulo.Text = "Usuários";
                lblSubTitulo.Text = "Visualiza,inclui, modifica e exclui usuários";
                imgIco.ImageUrl = "images/Userp_169_169.png";
                ltrSideMenus.Text = menu;
                // Returning here keeps the POST handling below from running on a first request.
                return;
            }

            if (Request.HttpMethod == "POST")
            {

                // Fields are read by their full posted names, which include the
                // "ctl00$ContentPlaceHolder1$" prefix. Renaming a control or its content
                // placeholder means its value is no longer found.
                System.Collections.Specialized.NameValueCollection nvc = Request.Form;

                galriVex.Framework.Business.Usuarios usuario = new galriVex.Framework.Business.Usuarios(SLDSession);
                // For an existing record, permission is checked against the stored values before
                // any posted field is applied. A new record takes its company from the posted
                // dropdown, and licences are counted for that company.
                if (Request["id"] != null && int.Parse("0" + Request["id"]) > 0)
                {
                    usuario.Open(int.Parse(Request["id"]));
                    if (!PodeAlterar(usuario))
                    {
                        ltrContent.Text = "Usuário sem permissão para esta alteração. Usuário não salvo!";
                        return;
                    }
                }
                else
                {
                    galriVex.Framework.Business.Empresas em = new galriVex.Framework.Business.Empresas(SLDSession);
                    em.Open(int.Parse(nvc["ctl00$ContentPlaceHolder1$ddlEmpresas"]));

                    if (Global.FreeUsers(SLDSession, em) <= 0)
                    {
                        Response.Redirect("ops.aspx?msg=Seu usuário não possui mais licensas de usuários disponíveis! Compre mais licensas para continuar adicionando usuários!");
                        return;
                    }

                    usuario.Empresa = em.ID;
                }


                string dominio = "";
                // Only non-empty posted values overwrite the record, so an empty password box on
                // edit keeps the stored password. For a new user, null password and e-mail become
                // "" so the Trim checks below have a string.
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$txtUser"]))
                {
                    usuario.Nome = nvc["ctl00$ContentPlaceHolder1$txtUser"];
                }
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$txtEmail"]))
                {
                    usuario.Email = nvc["ctl00$ContentPlaceHolder1$txtEmail"];
                }
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$txtLogin"]))
                {
                    usuario.Login = nvc["ctl00$ContentPlaceHolder1$txtLogin"];
                }
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$txtSenha"]))
                {
                    usuario.Password = nvc["ctl00$ContentPlaceHolder1$txtSenha"];
                }
                if (usuario.Password == null)
                {
                    usuario.Password = "";
                }
                if (usuario.Email == null)
                {
                    usuario.Email = "";
                }
                if (usuario.Nome == "")
                {
                    usuario.Nome = "";
                }
                // The posted company overrides the one opened or set above.
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$ddlEmpresas"]))
                {
                    usuario.Empresa = int.Parse(nvc["ctl00$ContentPlaceHolder1$ddlEmpresas"]);
                }
                galriVex.Framework.Business.Empresas empresa = new galriVex.Framework.Business.Empresas(SLDSession);
                empresa.Open(usuario.Empresa);
                dominio = "@" + empresa.Dominio;

                usuario.Login = usuario.Login.Replace(dominio, "");

                int empresaLogada = SLDSession.GetFirstInt("select empresa from usuarios where disabled = 0 and id = @arg1", SLDSession.LoggedUser.ID);
                // A user in the logged user's company gets the logged user as Master. Any other
                // company's user gets the active user whose login is "admin@" plus that company's
                // domain.
                if (empresa.ID == empresaLogada)
                {
                    usuario.Master = SLDSession.LoggedUser.ID;
                }
                else
                {
                    usuario.Master = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and login like @arg1", "admin@" + empresa.Dominio);
                }



                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$ddlGrupo"]))
                {
                    usuario.GPOID = int.Parse(nvc["ctl00$ContentPlaceHolder1$ddlGrupo"]);
                }
                // Checked again with the posted company and group applied. On edit, both the
                // stored and the new values must pass.
                if (!PodeAlterar(usuario))
                {
                    ltrContent.Text = "Usuário sem permissão para esta alteração. Usuário não salvo!";
                    return;
                }
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$txtLimiteUsuariosFilhos"]))
                {
                    usuario.LimiteUsuarios = int.Parse(nvc["ctl00$ContentPlaceHolder1$txtLimiteUsuariosFilhos"]);
                }
                if (!string.IsNullOrEmpty(nvc["ctl00$ContentPlaceHolder1$chkAtivo"]))
                {
                    string ch = nvc["ctl00$ContentPlaceHolder1$chkAtivo"];
                    // A checked box posts "on". Any other posted value makes the user inactive.
                    if (ch.ToLower() == "on")
                    {
                        usuario.Disabled = PublishStatus.Ativo;
                    }
                    else
                    {
                        usuario.Disabled = PublishStatus.Inativo;
                    }
                }
                else
                {
                    // An unchecked box is not posted: the user is made inactive.
                    usuario.Disabled = PublishStatus.Inativo;
                }

                ltrContent.Text = "";
                // The login must have at least six characters after trimming and domain removal,
                // and must not contain any of the listed characters. For example, "ana" is
                // rejected.
                if (usuario.Login.Trim().Length < 6)
                {
                    ltrContent.Text = "Usuário inválido. Usuário não salvo!";
                    return;
                }
                else
                {
                    if (usuario.Login.Contains(" ") ||
                    usuario.Login.Contains("-") || usuario.Login.Contains("@") ||
                    usuario.Login.Contains("/") || usuario.Login.Contains("\\") ||
                    txtLogin.Text.Contains(",") || txtLogin.Text.Contains(".") ||
                    txtLogin.Text.Contains("?") || txtLogin.Text.Contains("!") ||
                    txtLogin.Text.Contains("$") || txtLogin.Text.Contains("#") ||
                    txtLogin.Text.Contains("!") || txtLogin.Text.Contains("~"))
                    {
                        ltrContent.Text = "Usuário inválido. Usuário não salvo!";
                        return;
                    }

                }
                // The password, trimmed, must have at least six characters. On edit, this can be
                // the stored password kept above.
                if (usuario.Password.Trim().Length < 6)
                {
                    ltrContent.Text = "Senha inválida. Usuário não salvo!";
                    return;
                }
                // The child-user limit is capped by the company's free licences, less one on
                // "novo" for the user being created. For example, with 3 free and a request for
                // 10, "novo" stores 2 and "edit" stores 3.
                if (Request["op"] == "novo")
                {
                    int frus = Global.FreeUsers(SLDSession, empresa) - 1;
                    if (frus < 0)
                    {
                        frus = 0;
                    }
                    if (usuario.LimiteUsuarios > frus)
                    {
                        usuario.LimiteUsuarios = frus;
                    }
                }
                else if (Request["op"] == "edit")
                {
                    int frus = Global.FreeUsers(SLDSession, empresa);
                    if (frus < 0)
                    {
                        frus = 0;
                    }
                    if (usuario.LimiteUsuarios > frus)
                    {
                        usuario.LimiteUsuarios = frus;
                    }
                }
                usuario.Login = usuario.Login + dominio;

                // E-mail and full login must each be unused by any other ID. A count above zero
                // stops the save.
                int scalar = SLDSession.ExecuteScalar("select count(*) from usuarios where email = @arg1 and id != @arg2", usuario.Email, usuario.ID);
                if (scalar < 0 || scalar > 0)
                {
                    ltrContent.Text = "Já existe este email em nossas bases. Recupere senha caso não consiga acessar!";
                    return;
                }
                scalar = SLDSession.ExecuteScalar("select count(*) from usuarios where login = @arg1 and id != @arg2", usuario.Login, usuario.ID);
                if (scalar < 0 || scalar > 0)
                {
                    ltrContent.Text = "Já existe este título de empresa em nossas bases. Utilize um título diferente!";
                    return;
                }
                // Save returns the record's ID, which is used for the view redirect.
                int id = usuario.Save();
                Response.Redirect("usuarioscad.aspx?object=usuarios&op=view&id=" + id);
            }


        }
        /// <summary>
        /// Soft delete: the record is kept and only its status becomes Excluido, after the same
        /// permission check used for saving.
        /// </summary>
        private void Delete(int id)
        {
            galriVex.Framework.Business.Usuarios usuario = new galriVex.Framework.Business.Usuarios(SLDSession);
            usuario.Open(id);
            if (!PodeAlterar(usuario))
            {
                Response.Redirect("ops.aspx?msg=Usuário sem permissão para excluir este usuário!");
                return;
            }
            usuario.Disabled = PublishStatus.Excluido;
            usuario.Save();
        }
        /// <summary>
        /// Whether the logged user may save or delete this user: it is of the logged user's company or of one below
        /// it, and of a group that ddlGrupo offers the logged user.
        /// </summary>
        private bool PodeAlterar(galriVex.Framework.Business.Usuarios usuario)
        {
            int gpoid = SLDSession.LoggedUser.GPOID;
            // For example, a logged GPOID of 3 may change groups 3 to 6, and a logged GPOID of 0
            // may change only group 0.
            return new galriVex.Framework.Business.Empresas(SLDSession).ActiveItens().Exists(e => e.ID == usuario.Empresa)
                && (gpoid == 0 ? usuario.GPOID == 0 : usuario.GPOID >= gpoid);
        }

        /// <summary>
        /// Fills the form from the stored record. The login is shown without the company domain,
        /// which goes to lblDominio instead. chkAtivo is only ever checked here, never cleared.
        /// ddlGrupo must already hold its items so the stored group can be selected by value.
        /// </summary>
        private void Open(int id)
        {
            galriVex.Framework.Business.Usuarios usuario = new galriVex.Framework.Business.Usuarios(SLDSession);
            usuario.Open(id);
            txtEmail.Text = usuario.Email;
            txtLimiteUsuariosFilhos.Text = usuario.LimiteUsuarios.ToString();


            galriVex.Framework.Business.Empresas empresa = new galriVex.Framework.Business.Empresas(SLDSession);
            empresa.Open(usuario.Empresa);
            string dominio = "@" + empresa.Dominio;
            usuario.Login = usuario.Login.Replace(dominio, "");
            lblDominio.Text = dominio;
            txtLogin.Text = usuario.Login;
            txtSenha.Text = usuario.Password;
            txtUser.Text = usuario.Login;
            txtUser.Text = usuario.Nome;
            if (usuario.Disabled == PublishStatus.Ativo)
            {
                chkAtivo.Checked = true;
            }
            ddlGrupo.Text = usuario.GPOID.ToString();
        }
        /// <summary>
        /// Unlocks the same seven controls that BloqueiaCampos locks. chkAtivo is in neither set.
        /// </summary>
        private void LiberaCampos()
        {
            txtEmail.ReadOnly = false;
            txtLimiteUsuariosFilhos.ReadOnly = false;
            txtLogin.ReadOnly = false;
            txtSenha.ReadOnly = false;
            txtUser.ReadOnly = false;
            ddlEmpresas.Enabled = true;
            ddlGrupo.Enabled = true;
        }
        /// <summary>
        /// Empties the text boxes for a new entry. The child-user limit starts at "0", and the
        /// checkbox and dropdowns are left unchanged.
        /// </summary>
        private void Clear()
        {
            txtEmail.Text = "";
            txtLimiteUsuariosFilhos.Text = "0";
            txtLogin.Text = "";
            txtSenha.Text = "";
            txtUser.Text = "";
        }
        /// <summary>
        /// Puts every editable text box in read-only mode and disables both dropdowns. Page_Load
        /// calls this first for every op.
        /// </summary>
        private void BloqueiaCampos()
        {
            txtEmail.ReadOnly = true;
            txtLimiteUsuariosFilhos.ReadOnly = true;
            txtLogin.ReadOnly = true;
            txtSenha.ReadOnly = true;
            txtUser.ReadOnly = true;
            ddlEmpresas.Enabled = false;
            ddlGrupo.Enabled = false;
        }


    }
}
