/*
 * Master page that checks, on each load, that the logged-in user's stored logsession matches the
 * current session id, and logs both sessions out when it does not. It then builds the main menu
 * HTML once per session from the user's company, group and plan, and renders the secondary user
 * menu. The menu HTML is cached in Session["menus"] through Menus, and the session object in
 * Session["session"] through SLDSession; content pages use the same session key. It also handles
 * the password change button and the search redirect.
 */
using System;
using System.Web;

namespace galriVex
{
    public partial class Plain : System.Web.UI.MasterPage
    {

        // Usado para adicionar itens de menu de maneira dinamica
        public string Menus
        {
            // A missing key returns an empty string, which Page_Load treats as "menu not built
            // yet".
            get
            {
                if (Session["menus"] != null)
                {
                    return Session["menus"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // Each "Menus +=" in Page_Load reads the session value, appends to it and writes
                // it back through this setter. The setter updates both the session and mnu_main
                // every time.
                Session["menus"] = value;
                mnu_main.Text = value;
            }

        }

        //Usada para identificar a sessao desta pagina. Toda e qualquer instacia deve ser armazenada em SLDSession
        public Veloz.Framework.Session SLDSession
        {
            // Unlike bancos, this getter returns the cached object without checking Active.
            get
            {
                if ((Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);
                }
                Veloz.Framework.Session s = (Veloz.Framework.Session)Session["session"];
                return s;
            }
            set
            {
                Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            pnlForum.Visible = false;
            pnlMensagens.Visible = false;

            bool sessaoAtiva = this.SLDSession.Active;

            if (!(SLDSession == null) && !(SLDSession.LoggedUser == null))
            {
                // Single-login rule: a non-empty logsession that differs from this session's SSID
                // means the login is active elsewhere. An empty logsession passes.
                string LogAtual = this.SLDSession.GetFirstString("select logsession from usuarios where disabled = 0 and id = @arg1", this.SLDSession.LoggedUser.ID);
                if (LogAtual != this.SLDSession.SSID && LogAtual != "")
                {
                    // The row is cleared and updatedate is set five minutes ahead, matching the
                    // wait the message asks for. This update runs before Dispose because it uses
                    // the session being disposed.
                    this.SLDSession.ExecuteNonQuery("update usuarios set logsession = '', updatedate = @arg1  where id = @arg2", DateTime.Now.AddMinutes(5), this.SLDSession.LoggedUser.ID);
                    this.SLDSession.Dispose();
                    this.Session["session"] = null;
                    this.Response.Redirect("ops.aspx?msg=Descupe-nos o incoveniente. Este usuário está logado em outra sessão e por segurança ambas foram deslogadas. Aguarde mais 5 minutos para logar novamente! DICA: Para evitar esta mensagem, evite abrir mais que um sistema com o mesmo login e senha. Evite repassar suas credenciais para terceiros. Evite utilizar senhas de fácil dedução. Evite também utilizar senhas identicas para todos os seus usuários!" +
                                           "Utilizar o menu 'Desconectar' também é uma boa prática!");
                    return;
                }


 
            }
            /*******
             * Carregar Menu da plataforma
             * ********/
            if ((Menus == "") && !(SLDSession == null) && !(SLDSession.LoggedUser == null) && SLDSession.LoggedUser.ID > 0)
            {
                // The menu is built only when Menus is empty, so it is built once per session.
                // Later changes to plan or group show only after Session["menus"] is cleared.
                bool boEnablingProperties = false;
                bool boEnablingPropertiesPermission = false;
                bool boEnablingPropertiesNovo = false;
                bool boEnablingForcasVenda = false;

                bool boEnablingAgenda = false;
                bool boEnablingBasico = false;
                bool boEnablingClientes = false;
                

                // Resolves the user's company, then that company's plan, then the plan's campanhas
                // count. The count is kept on LoggedPlanCampanha for other pages.
                int id = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", this.SLDSession.LoggedUser.ID);
                int planoTrial = this.SLDSession.GetFirstInt("select plano from empresas where id = @arg1 and disabled = 0", id);
                int campanhas = this.SLDSession.GetFirstInt("select campanhas from planos where id = @arg1", planoTrial);
                this.SLDSession.LoggedPlanCampanha = campanhas;
                // Users of the listed companies get the Vendas group and the Empresas entry.
                if (id == (int)galriVex.Framework.Business.Usuarios.Empresas.PJ || id == (int)galriVex.Framework.Business.Usuarios.Empresas.PJP4 || id == (int)galriVex.Framework.Business.Usuarios.Empresas.VELOZ || id == (int)galriVex.Framework.Business.Usuarios.Empresas.LANVOTOR)
                {
                    boEnablingForcasVenda =true;
                }
                //*****
                //Local de habilitação da Permissão
                //*********
                if ((this.SLDSession.LoggedUser.GPOID == 1) ||
                    (this.SLDSession.LoggedUser.GPOID == 2) ||
                    (this.SLDSession.LoggedUser.GPOID == 4) ||
                    this.SLDSession.LoggedUser.Login.ToLower().Contains("admin@")
)
                {
                    // Group IDs 1, 2 or 4, or a login containing "admin@", enable the Usuários
                    // entry.
                    boEnablingProperties = true;
                }

                boEnablingPropertiesPermission = false;

                // The Cadastros group opens when either the properties flag or the sales flag is
                // set.
                boEnablingPropertiesNovo = (boEnablingProperties || boEnablingForcasVenda) ? true : boEnablingPropertiesPermission;

                // Example: a company outside the listed ones whose plan has campanhas = 0 gets
                // neither the agenda entry nor the Mailing group.
                if (campanhas > 0 || boEnablingForcasVenda)
                {
                    boEnablingAgenda = true;
                }

                // The Mailing group opens whenever agenda or basico is enabled.
                boEnablingClientes = (boEnablingBasico || boEnablingAgenda) ? true : false;

                /******
                 * Construção DinÂmica de Menus
                 ****/

                if (boEnablingPropertiesNovo)
                {
                    // The list opened here is closed by the later block that checks the same flag,
                    // after the group's entries have been appended.
                    Menus += @"<li class=""children"">";
                    Menus += @"<a href=""#"">Cadastros</a>";
                    Menus += @"<ul style=""display: none;"" class=""sub-menu"">";

                }

                if (boEnablingPropertiesPermission)
                {
                    Menus += @"<li id=""menu-item-cadastroclientes"" class=""children"" >";
                    Menus += @"<a href=""clienteslist.aspx"" title=""Cadastro de Clientes"" >Clientes</a>";
                    Menus += @"</li>";

                }

                if (boEnablingForcasVenda)
                {
                    Menus += @"<li id=""menu-item-cadastroempresas"" class=""children"" >";
                    Menus += @"<a href=""empresaslist.aspx"" title=""Cadastro de empresas"" >Empresas</a>";
                    Menus += @"</li>";
                }

                if (boEnablingProperties)
                {
                    Menus += @"<li id=""menu-item-cadastrousuarios"" class=""children"" >";
                    Menus += @"<a href=""usuarioslist.aspx"" title=""Cadastro de usuarios"" >Usuários</a>";
                    Menus += @"</li>";

                }



                if (boEnablingPropertiesNovo)
                {
                    Menus += @"</ul>";


                }
                if (boEnablingClientes)
                {
                    Menus += @"<li class=""children"">";
                    Menus += @"<a href=""#"">Mailing</a>";
                    Menus += @"<ul style=""display: none;"" class=""sub-menu"">";
                }

                if (boEnablingAgenda)
                {
                    Menus += @"<li id=""menu-item-campanhaatendimento"" class=""children"" >";
                    Menus += @"<a href=""atendimentocliente.aspx"" title=""Atendimento de Clientes"" >Automático</a>";
                    Menus += @"</li>";
                }

                if (boEnablingBasico)
                {
                    Menus += @"<li id=""menu-item-campanhafiltroadmin"" class=""children"" >";
                    Menus += @"<a href=""campanhaadmin.aspx"" title=""Administração de Campanhas"" >Administração</a>";
                    Menus += @"</li>";


                    Menus += @"<li id=""menu-item-campanhafiltro"" class=""children"" >";
                    Menus += @"<a href=""filtro.aspx"" title=""Filtro de Clientes"" >Filtro</a>";
                    Menus += @"</li>";
                }

                if (boEnablingClientes)
                {
                    Menus += @"</ul>";
                }

                if (boEnablingForcasVenda)
                {
                    Menus += @"<li class=""children"">";
                    Menus += @"<a href=""#"">Vendas</a>";
                    Menus += @"<ul style=""display: none;"" class=""sub-menu"">";

                    Menus += @"<li id=""menu-item-cventendimento"" class=""children"" >";
                    Menus += @"<a href=""produza.aspx"" title=""Novo Cliente"" >Novo Cliente</a>";
                    Menus += @"</li>";
                    Menus += @"<li id=""menu-item-campanhafiltroadmindd"" class=""children"" >";
                    Menus += @"<a href=""dash.aspx"" title=""Overview"" >Overview</a>";
                    Menus += @"</li>";

                    Menus += @"<li id=""menu-item-campanhafiltroadmindd"" class=""children"" >";
                    Menus += @"<a href=""vencimentos.aspx"" title=""Vencimentos"" >Vencimentos</a>";
                    Menus += @"</li>";

                    Menus += @"</ul>";

                }
            }


            // The server label is fixed text written on every load.
            lblServidor.Text = "Conectado em servidor 2. Trocar para  <a href=\"http://www.servidor1.portal.example\">Servidor 1</a>";

            // The literal is written on every load because Menus is only set while the menu is
            // being built. On later loads the cached string comes from the session.
            mnu_main.Text = Menus;

            // Runs after the menu so it renders even when the menu step was skipped. A redirect in
            // the logsession check ends the request before this point.
            AplicaMenusSecundario();

        }
        /******

         * Método responsável por adicionar os botões ao menu superior direito. Exemplo Sair e Meu Perfil
         * DATA: 23/01/2013
         * ****/
        void AplicaMenusSecundario()
        {
            // An anonymous user, or one with ID 0 or less, gets only the sign-up link, and the
            // search box is hidden.
            if ((SLDSession == null) ||
                (SLDSession.LoggedUser == null) ||
                (SLDSession.LoggedUser.ID <= 0))
            {
                ltrSecMenus.Text = "<li id=\"menu-item-1698\" class=\"\"><a href=\"assinar.aspx\" style=\"font-weight:800;\">Cadastrar-se</a></li>";
                this.searchbox.Visible = false;
            }
            else
            {
                this.searchbox.Visible = true;
                string sClass = "";

                sClass = "class=\"has_child\"";

                string sEscritor = "";
                sEscritor = "<li id=\"menu-item-usuario\" " + sClass + ">";

                // Nome is attribute-encoded for the title and Login is HTML-encoded for the link
                // text, because both come from user data.
                sEscritor += "<a href=\"mypage.aspx\" title=\"" + HttpUtility.HtmlAttributeEncode(SLDSession.LoggedUser.Nome) + "\">" + HttpUtility.HtmlEncode(SLDSession.LoggedUser.Login) + "</a>";
                sEscritor += "   <ul style=\"display: none;\" class=\"sub-menu\">";

                // sClass is reassigned before each item so the three entries carry first_child,
                // children and last_child in that order.
                sClass = "class=\"first_child\"";

                sEscritor += "       <li id=\"menu-item-mypage\" " + sClass + " >";
                sEscritor += "           <a href=\"mypage.aspx\" title=\"Minha página\" >Minha página</a>";
                sEscritor += "       </li>";
                sClass = "class=\"children\"";

                sEscritor += "       <li id=\"menu-item-trocarsenha\" " + sClass + " >";
                sEscritor += "           <a href=\"javascript:ShowChangeKey()\" title=\"Alterar Senha\" >Alterar Senha</a>";
                sEscritor += "       </li>";
                sClass = "class=\"last_child\"";

                sEscritor += "       <li id=\"menu-item-desconectar\" " + sClass + " >";
                sEscritor += "           <a href=\"Default.aspx?desconectar=-1\" title=\"Desconectar\" >Desconectar</a>";
                sEscritor += "       </li>";
                sEscritor += "   </ul>";
                sEscritor += "</li>";


                ltrSecMenus.Text = sEscritor;
            }
        }
        /******
         * Método de troca automática de senha
         ********/
        protected void lblAlteraSenha_Click(object sender, EventArgs e)
        {
            // The update runs only when the two new-password fields match. The WHERE clause also
            // requires the stored password to equal txtSenhaAtual, so a wrong current password
            // updates zero rows. No feedback is given in any case.
            if (txtNovaSenha.Text == txtConfirmarSenha.Text)
            {
                this.SLDSession.ExecuteNonQuery("update usuarios set password = @arg1 where id = @arg2 and password = @arg3", txtNovaSenha.Text, this.SLDSession.LoggedUser.ID, txtSenhaAtual.Text);
            }
            return;
        }


        protected void btnBuscaConsulta_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The search redirect is skipped for an empty box or for the placeholder text.
            // Otherwise the text is appended to the query string as typed.
            if (this.s.Text != "" && this.s.Text != "Pesquise aqui o CPF ou Matrícula")
            {
                this.Response.Redirect("localizar.aspx?pesquisa=" + s.Text);
            }
        }
    }
}
