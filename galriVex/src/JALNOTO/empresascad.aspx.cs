/*
 * Serves a web page that shows, creates, edits and marks companies as deleted, plus a small page
 * that redirects when its timer ticks. On the first GET, Page_Load reads the op and id query
 * values and builds the side-menu links for that op. It then locks or unlocks the fields, loads
 * the record through Open, runs Delete for confirmaexclusao, and fills the parent-company
 * drop-down. On a POST it copies the posted form fields onto a company, checks phone, e-mail,
 * legal name and CNPJ, and saves it. For a new company it also inserts an admin user and mails the
 * credentials to the logged user. MasterAberto carries the parent loaded by Open to the drop-down
 * selection made later in the same GET.
 */
namespace galriVex.JALNOTO
{
    using galriVex.Framework;
    using galriVex.Framework.Business;
    using galriVex.JALNOTO.Framework;
    using galriVex.Veloz.Framework;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Linq;
    using Usuarios = galriVex.Framework.Business.Usuarios;
    using System.Web.UI.HtmlControls;
    
    
    public class empresascad : System.Web.UI.Page
    {
        
        protected global::System.Web.UI.WebControls.Image imgIco;
        
        protected global::System.Web.UI.WebControls.Label lblTitulo;
        
        protected global::System.Web.UI.WebControls.Label lblSubTitulo;
        
        protected global::System.Web.UI.WebControls.Literal ltrSideMenus;
        
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        
        protected global::System.Web.UI.WebControls.Literal ltrNavigate;
        
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        protected global::System.Web.UI.WebControls.Panel pnlControls;
        
        protected global::System.Web.UI.WebControls.TextBox txtRazaoSocial;
        
        protected global::System.Web.UI.WebControls.TextBox txtNomeFantasia;
        
        protected global::System.Web.UI.WebControls.TextBox txtCNPJ;
        
        protected global::System.Web.UI.WebControls.TextBox txtIE;
        
        protected global::System.Web.UI.WebControls.TextBox txtLogradouro;
        
        protected global::System.Web.UI.WebControls.TextBox txtBairro;
        
        protected global::System.Web.UI.WebControls.TextBox txtCidade;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlUF;
        
        protected global::System.Web.UI.WebControls.TextBox txtCEP;
        
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        
        protected global::System.Web.UI.WebControls.TextBox txtTelefone1;
        
        protected global::System.Web.UI.WebControls.TextBox txtTelefone2;
       
        protected global::System.Web.UI.WebControls.DropDownList ddlSublocadoDe;
        
        protected global::System.Web.UI.WebControls.CheckBox chkAtivo;
        
        protected global::System.Web.UI.WebControls.Literal ltrContent;
        
        /// <summary>
        /// Creates the framework session on first access and stores it in ASP.NET session state
        /// under "session", so later reads see the same object. When that session is not active, it
        /// records this page's URL with its id, op and object values as the last page, so the user
        /// can come back to it after login.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession {
            get {
                // Modificado para criar a sessão sempre que não houver uma sessão criada.
                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session session = (galriVex.Veloz.Framework.Session)Session["session"];

                // Se a sessão está inativa salva último URL para continuar após o login
                if (!session.Active)
                {
                    Global.SetUltimaPagina(Session, "empresascad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);
                }

                return session;
            }
            set {
                Session["session"] = value;
            }
        }

        /// <summary>
        /// Set to true only in the POST path when the company being saved has no positive ID yet.
        /// It tells the code after Save to create the admin user for the new company.
        /// </summary>
        private bool CadastraUsuarioAdmin = false;

        // The master of the company that Open shows, selected in ddlSublocadoDe once it is filled; -1 for a new one.
        private int MasterAberto = -1;
        
        protected void Page_Load(object sender, System.EventArgs e) 
        {
            // Runs before anything else so that the values restored from the cookie are in the
            // session before the menus, records and logged user are read.
            Global.GetFromCookie(SLDSession, Response, Request);
        
            if (!IsPostBack)
            {
                int id = 0;
                if (Request["id"] != null)
                {
                    // The "0" prefix makes an empty id parse as 0 and turns "12" into "012", which
                    // is 12. Text that is not a number still throws FormatException.
                    id = int.Parse("0" + Request["id"]);
                }

                ltrSideMenus.Text = "";
                string menu = "";

                // Each op value gets its own set of links, and the values are compared exactly.
                // For example, op=view gives Editar and Excluir, op=edit gives Excluir, Salvar and
                // a Cancelar back to view, and op=delete gives Cancelar and Confirmar exclusão.
                if (Request["Op"] == "view")
                {
                    menu += "<a href=\"empresascad.aspx?object=" + "empresas" + "&id=" + id + "&op=edit\">" +
                                "<li><img src=\"images/pencil.png\">Editar</img></li>" +
                            "</a>";
                }
                if (Request["Op"] == "view" || Request["Op"] == "edit")
                {
                    menu += "<a href=\"empresascad.aspx?Object=" + "empresas" + "&id=" + id + "&op=delete\">" +
                                "<li><img src=\"images/glyphs_delete_hover.png\">Excluir</img></li>" + 
                            "</a>";
                }
                if (Request["Op"] == "edit")
                {
                    // Salvar and Incluir call a client-side submitform() function. The resulting
                    // postback is handled by the POST branch below.
                    menu += "<a href=\"javascript:submitform()\">" +
                            "<li><img src=\"images/disk.png\">Salvar</img></li>" +
                            "</a>";
                }
                if (Request["Op"] == "novo")
                {
                    menu += "<a href=\"javascript:submitform()\">" +
                            "<li><img src=\"images/disk.png\">Incluir</img></li>" +
                            "</a>";
                }
                if (Request["Op"] == "delete" || Request["Op"] == "edit")
                {
                    menu += "<a href=\"empresascad.aspx?Object=" + "empresas" + "&id=" + id + "&op=view\">" +
                    "<li><img src=\"images/stop_red.png\">Cancelar</img></li>" +
                    "</a>";
                }
                if (Request["Op"] == "novo" )
                {
                    menu += "<a href=\"empresaslist.aspx?object=" + "empresas" + "&op=view\">" +
                    "<li><img src=\"images/stop_red.png\">Cancelar</img></li>" +
                    "</a>";
                }                
                if (Request["Op"] == "delete")
                {
                    // The confirm link requests this page again with op=confirmaexclusao, which
                    // the Open and Delete steps below handle.
                    menu += "<a href=\"empresascad.aspx?object=" + "empresas" + "&id=" + id + "&Op=confirmaexclusao\">" +
                                "<li><img src=\"images/accept.png\">Confirmar exclusão</img></li>" +
                            "</a>";
                }                  
            
                
                lblTitulo.Text = "Empresas";
                lblSubTitulo.Text = "Visualiza,inclui, modifica e exclui empresas";
                imgIco.ImageUrl = "images/Enterprise169_169.png";

                // Bloqueia 
                BloqueiaCampos();
                

                // Clear runs before Open, so for edit the emptied fields are filled again by the
                // loaded record, while novo stays blank.
                if (Request["op"] == "novo" || Request["op"] == "edit")
                {
                    Clear();
                    LiberaCampos();
                }

                if (Request["op"] == "view" || Request["op"] == "edit" || Request["op"] == "delete" || Request["op"] == "confirmaexclusao")
                {
                    // Also runs for confirmaexclusao, which sets MasterAberto before the record is
                    // marked deleted.
                    Open(id);
                }

                if (Request["op"] == "confirmaexclusao")
                {
                    // Response.Redirect with one argument ends the response, so the drop-down code
                    // below does not run for this op.
                    Delete(id);
                    Response.Redirect("empresaslist.aspx");
                }

                ddlSublocadoDe.Items.Clear();
                Empresas empresaMaster = new Empresas(SLDSession);
                Usuarios usr = new Usuarios(SLDSession);
                // The logged user's company decides which parent companies the drop-down offers.
                usr.Open(SLDSession.LoggedUser.ID);

                List<Empresas> emps = new List<Empresas>();

                // Se o usuário estiver logado no ID=0 será possível criar empresas para qualquer empresa ativa no sistema!
                if (usr.Empresa == 0)
                {
                    // A user whose company is 0 gets an extra entry with ID 0 at the top of the
                    // list. That entry is also the default selection.
                    emps.Add(new Empresas { ID = 0, RazaoSocial = "portal.example" });
                    empresaMaster.ID = 0;
                    empresaMaster.RazaoSocial = "portal.example";
                }
                else
                {
                    empresaMaster.Open(usr.Empresa);
                    // On a GET, txtEmail holds what Open loaded, or is empty after Clear for novo.
                    // The send-mail link is added only when that value parses as a valid address.
                    Email email = (Email)txtEmail.Text;
                    if (email.Valid)
                    {
                        menu += "<a href=\"javascript: window.open ('sendmail.aspx?email=" 
                            + email.Value + "','mywindow','menubar=1,resizable=1,width=450,height=350');\">" +
                            "<li><img src=\"images/mail_replayall.png\">Enviar Email</img></li>" +
                            "</a>";
                    }
                }

                foreach (Empresas emp in empresaMaster.ActiveItens())
                {
                    emps.Add(emp);
                }


                ddlSublocadoDe.ClearSelection();
                ddlSublocadoDe.DataSource = emps.ToArray();


                for (int i = 0; i < emps.Count; i++)
                {
                    // The parent loaded by Open wins; otherwise the user's own company is
                    // selected. For example, if Open set MasterAberto to 7 and emps holds IDs 0, 3
                    // and 7, index 2 is selected. For novo MasterAberto stays -1, so the entry
                    // whose ID equals empresaMaster.ID is chosen.
                    if ((MasterAberto >= 0 ? MasterAberto : empresaMaster.ID) == emps[i].ID)
                    {
                        ddlSublocadoDe.SelectedIndex = i;
                    }
                }

                ddlSublocadoDe.DataBind();

                ltrSideMenus.Text = menu;
                return;
            }

            if (Request.HttpMethod == "POST")
            {

                Empresas emp = new Empresas(SLDSession);
                if (Request["id"] != null)
                {
                    // Unlike the GET path, the id is parsed without the "0" prefix.
                    emp.Open(int.Parse(Request["id"]));
                    // Same fallback as in Open: when the loaded object has Version 0, the row for
                    // that id with the highest version is used, and it is initialized with the
                    // session before it is edited.
                    if (emp.Version == 0)
                    {
                        // Busca a última versão do objeto!
                        object[] objs = emp.Itens("id = @arg1 order by version desc ", int.Parse(Request["id"]));
                        if (objs != null && objs.Length > 0)
                        {
                            emp = (Empresas)objs[0];
                        }

                        // Inicializa novo elemento de array para edição do objeto!
                        emp.Inicialize(SLDSession);
                    }
                }
                // Fields are read from Request.Form by their rendered names
                // (ctl00$ContentPlaceHolder1$...), so renaming a control or the content
                // placeholder breaks this mapping. A missing or empty field leaves the loaded
                // value unchanged, except for chkAtivo.
                NameValueCollection forms = Request.Form;

                // Rebuilt on every save from the current time text followed by the session SSID.
                emp.ActivationKey = DateTime.Now.ToString() + SLDSession.SSID;

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtRazaoSocial"]))
                {
                  emp.RazaoSocial = forms["ctl00$ContentPlaceHolder1$txtRazaoSocial"];
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtNomeFantasia"]))
                {
                    emp.NomeFantasia = forms["ctl00$ContentPlaceHolder1$txtNomeFantasia"];
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtCNPJ"]))
                {
                    // Dots, slashes and hyphens are stripped before the number is converted. For
                    // example, "12.345.678/0001-90" becomes "12345678000190". The IE field below
                    // is stripped the same way.
                    emp.CNPJ = SLDSession.Double(forms["ctl00$ContentPlaceHolder1$txtCNPJ"].Replace("/", "").Replace("-", "").Replace(".", ""));
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtIE"]))
                {
                    emp.IE = SLDSession.Double(forms["ctl00$ContentPlaceHolder1$txtIE"].Replace("/", "").Replace("-", "").Replace(".", ""));
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtLogradouro"]))
                {
                    emp.Logradouro = forms["ctl00$ContentPlaceHolder1$txtLogradouro"];
                }
                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtBairro"]))
                {
                    emp.Bairro = forms["ctl00$ContentPlaceHolder1$txtBairro"];
                }
                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtCidade"]))
                {
                    emp.Cidade = forms["ctl00$ContentPlaceHolder1$txtCidade"];
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$ddlUF"]))
                {
                    emp.UF = forms["ctl00$ContentPlaceHolder1$ddlUF"];
                }
                
                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtCEP"]))
                {
                    emp.CEP = new Cep(forms["ctl00$ContentPlaceHolder1$txtCEP"]);
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtEmail"]))
                {
                    emp.Email = (Email)forms["ctl00$ContentPlaceHolder1$txtEmail"];
                }


                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtTelefone1"]))
                {
                    emp.Telefone1 = new Telefone(forms["ctl00$ContentPlaceHolder1$txtTelefone1"]);
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$txtTelefone2"]))
                {
                    emp.Telefone2 = new Telefone(forms["ctl00$ContentPlaceHolder1$txtTelefone2"]);
                }

                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$ddlSublocadoDe"]))
                {
                    int sublocadode = int.Parse(forms["ctl00$ContentPlaceHolder1$ddlSublocadoDe"]);
                    // A parent different from the company's own ID becomes its Master. Choosing
                    // itself keeps Master, unless Master is 0, in which case it becomes 2. For
                    // example, with emp.ID 0 and the entry 0 posted, the values match, so Master
                    // goes from 0 to 2.
                    if (sublocadode != emp.ID)
                    {
                        emp.Master = sublocadode;
                    }
                    else
                    {
                        if (emp.Master == 0)
                        {
                            emp.Master = 2;
                        }
                    }
                }


                // Browsers post a checked checkbox as "on" and send nothing for an unchecked one,
                // so a missing value means Inativo.
                if (!string.IsNullOrEmpty(forms["ctl00$ContentPlaceHolder1$chkAtivo"]))
                {
                    string ativo = forms["ctl00$ContentPlaceHolder1$chkAtivo"];

                    if (ativo.ToLower() == "on")
                    {
                        emp.Disabled = PublishStatus.Ativo;
                    }
                    else
                    {
                        emp.Disabled = PublishStatus.Inativo;
                    }
                }
                else
                {
                    // Se a marcação de desabilitado não vier no form ela deve ser removida do objeto
                    emp.Disabled = PublishStatus.Inativo;
                }
                // The checks run in this order. The first failure writes its message into
                // ltrContent and returns without saving or redirecting.
                ltrContent.Text = "";
                Telefone telval = emp.Telefone1;
                if (!telval.Valid)
                {
                    ltrContent.Text = "Telefone inválido. Informe um telefone com DDD e Telefone!";
                    return;
                }

                if (!emp.Email.Valid)
                {
                    ltrContent.Text = "Email inválido. Empresa não salva!";
                    return;
                }

                // The trimmed legal name must have at least 6 characters. For example, "  ABC  "
                // trims to 3 and is rejected.
                if (emp.RazaoSocial.Trim().Length < 6)
                {
                    ltrContent.Text = "Razão social inválida. Empresa não salva!";
                    return;
                }

                if (emp.CNPJ <= 0)
                {
                    ltrContent.Text = "CNPJ inválido. Empresa não salva!";
                    return;
                }

                // Only for a company that has no positive ID yet. Dominio is the trade name with
                // spaces removed (for example, "Casa Nova" becomes "CasaNova"), the due date is 30
                // days from now, the seller is the logged login, and Gold and Plano get fixed
                // values.
                if (emp.ID <= 0) { 
                    emp.Dominio = emp.NomeFantasia.Trim().Replace(" ", "");
                    emp.Gold = 1;
                    emp.Vendedor = SLDSession.LoggedUser.Login;
                    emp.Vencimento = DateTime.Now.AddDays(30);
                    emp.Plano = 15;  
                    // Se a empresa não estava cadastrada e esta sendo criada salva o status na variavel CadastraUsuarioAdmin para criar
                    // o usuário posteriormente!
                    CadastraUsuarioAdmin = true;
                }


                // The returned id decides whether the admin user is created. If it is 0, the
                // redirect at the end uses emp.ID instead.
                int id = emp.Save();

                if (CadastraUsuarioAdmin)
                {



                    // The admin user is inserted only when Save returned a positive id for the new
                    // company.
                    if (id > 0)
                
                {
                    Usuarios usr = new Usuarios(SLDSession);
                    usr.Disabled = PublishStatus.Ativo;
                    // On a postback the TextBox holds the posted value, so this is the e-mail just
                    // submitted.
                    usr.Email = (Email)txtEmail.Text;
                    usr.Empresa = id;
                    usr.LimiteUsuarios = 5;
                    usr.GPOID = 5;
                    // For example, the domain "CasaNova" gives the login "admin@CasaNova".
                    usr.Login = "admin@" + emp.Dominio.Trim().Replace(" ", "");
                    usr.Master = SLDSession.LoggedUser.ID;
                    usr.Nome = "Administrador de sistemas " + emp.NomeFantasia;
                    // A GUID formatted with "N" is 32 hex digits without hyphens. The password is
                    // its first 8 characters.
                    usr.Password = Guid.NewGuid().ToString("N").Substring(0, 8);
                    int r = usr.Insert();
                    if (r > 0)
                    {

                        string emailuser = "";
                        // Enviado para operador caso ele tenha email no cadastro
                        emailuser = "<p>Prezado(a) <b>" + SLDSession.LoggedUser + "</b></p>";
                        emailuser += "<p></p>";

                        emailuser += "<p>O login " + usr.Login + " foi criado com sucesso no sistema LanvoTor, no dia/hora " + DateTime.Now + "</p> \r\n";
                        emailuser += "<p>A senha de acesso é " + usr.Password + "</p> \r\n";
                        emailuser += "<p></p> \r\n";
                        emailuser += "<p>Não foi enviado os dados de acesso para o email cadastrado para este usuário. Fica por sua responsabilidade informar ao mesmo!</p>\r\n";
                        emailuser += "<p></p>\r\n";
                        emailuser += "<p>Nosso suporte é de Seg a Sex das 9:00 as 18:00</p>\r\n";
                        emailuser += "<p>suporte@empresa.example</p>\r\n";
                        emailuser += "<p>(00) 0000 0000</p>\r\n";

                        // When Send returns false, a notice is written into ltrNavigate.
                        if (!SLDSession.LoggedUser.Email.Send("[Ativação de conta LanvoTor]", emailuser))
                        {
                            ltrNavigate.Text = "Falha ao enviar email com informações de login. Atualize o seu email alterando o seu usuário no mais cadastros!";
                        }
                    }
                    else
                    {
                        ltrNavigate.Text = "Ocorreu alguma falha que evitou o seu cadastro de usuário. Verifique os dados e tente novamente!";
                    }
                }
                else
                {
                    // Reached when Save returned zero or less for a new company.
                    ltrNavigate.Text = "Ocorreu alguma falha que evitou o seu cadastro. Verifique os dados e tente novamente!";
                }

                }
            
                if (id == 0)
                {
                    id = emp.ID;
                }
                // Every save that reaches this point ends by opening the saved company in view
                // mode.
                Response.Redirect("empresascad.aspx?object=empresas&op=view&id=" + id);
            }
        }

        /// <summary>
        /// Deleting only sets the status to Excluido and saves, so the row stays in storage. Unlike
        /// Open and the POST path, there is no fallback to the latest version.
        /// </summary>
        private void Delete(int id)
        {
            Empresas emp = new Empresas(SLDSession);
            emp.Open(id);
            emp.Disabled = PublishStatus.Excluido;
            emp.Save();
        }

        /// <summary>
        /// Loads a company into the form fields. If the loaded object has Version 0, it takes the
        /// newest version instead, as the POST path does.
        /// </summary>
        private void Open(int id)
        {
            Empresas emp = new Empresas(SLDSession);
            emp.Open(id);
            // Verifica pela versão do objeto se não existir essa versão busca a última para trabalhar com ela
            if (emp.Version == 0)
            {
                // Busca a última versão do objeto!
                object[] objs = emp.Itens("id = @arg1 order by version desc ", id);
                if (objs != null && objs.Length > 0)
                {
                    emp = (Empresas)objs[0];
                }

                // Inicializa novo elemento de array para edição do objeto!
                emp.Inicialize(SLDSession);
            }

            

            txtBairro.Text = emp.Bairro;
            // CEP, Email and the phone numbers are converted to their text form through casts to
            // string.
            txtCEP.Text = (string)emp.CEP;
            txtCidade.Text = emp.Cidade;
            txtCNPJ.Text = emp.CNPJ.ToString();
            
            txtEmail.Text = (string)emp.Email;
            txtIE.Text = emp.IE.ToString();
            txtLogradouro.Text = emp.Logradouro;
            txtNomeFantasia.Text = emp.NomeFantasia;
            txtRazaoSocial.Text = emp.RazaoSocial;
            txtTelefone1.Text = (string)emp.Telefone1;
            txtTelefone2.Text = (string)emp.Telefone2;
            // Setting Text on a DropDownList selects the item whose value matches the UF.
            ddlUF.Text = emp.UF;
            
            // The box is only ever checked here and never cleared, so other statuses leave it as
            // it was.
            if ((int)emp.Disabled == (int)PublishStatus.Ativo)
            {
                chkAtivo.Checked = true;
            }
            // Page_Load reads this after filling the drop-down to choose the selected parent.
            MasterAberto = emp.Master;
            for (int x=0; x < ddlSublocadoDe.Items.Count; x++)
            { 
                if (ddlSublocadoDe.Items[x].Value == emp.Master.ToString())
                {
                    ddlSublocadoDe.SelectedIndex = x;
                }
            }
                        
        }

        /// <summary>
        /// Sets the text boxes to read-only and disables the two drop-downs when enabled is false,
        /// and the reverse when it is true. chkAtivo is not touched, so its state does not follow
        /// the other fields.
        /// </summary>
        private void SetCampo(bool enabled)
        {
            
            txtEmail.ReadOnly = !enabled;
            txtBairro.ReadOnly = !enabled ;
            txtCEP.ReadOnly = !enabled ;
            txtCidade.ReadOnly = !enabled;
            txtCNPJ.ReadOnly = !enabled ;
            txtEmail.ReadOnly = !enabled;
            txtIE.ReadOnly = !enabled;
            txtLogradouro.ReadOnly = !enabled;
            txtNomeFantasia.ReadOnly = !enabled;
            txtRazaoSocial.ReadOnly = !enabled;
            txtTelefone1.ReadOnly = !enabled;
            txtTelefone2.ReadOnly = !enabled;
            ddlSublocadoDe.Enabled = enabled;
            ddlUF.Enabled = enabled;
        }

        private void LiberaCampos()
        {
            SetCampo(true);
        }

        /// <summary>
        /// Empties the text boxes only. The drop-downs and the checkbox keep their current state.
        /// </summary>
        private void Clear()
        {
            txtTelefone2.Text = "";
            txtTelefone1.Text = "";
            txtRazaoSocial.Text = "";
            txtNomeFantasia.Text = "";
            txtLogradouro.Text = "";
            txtIE.Text = "";
            txtEmail.Text = "";
            txtCNPJ.Text = "";
            txtCidade.Text = "";
            txtCEP.Text = "";
            txtBairro.Text = "";
        }

        private void BloqueiaCampos()
        {
            SetCampo(false);
        }

        protected void txtLogradouro_TextChanged(object sender, EventArgs e)
        {

        }

    }


    /// <summary>
    /// A page whose only action is a timer-driven redirect.
    /// </summary>
    public class apresentacao2 : System.Web.UI.Page
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.Timer Timer1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            // Each Timer1 tick sends the browser to apresentacao.aspx.
            Response.Redirect("apresentacao.aspx");
        }
    }
}
