/*
 * Renders the shared page frame for a signed-in or anonymous visitor. It keeps one framework
 * session object in Session["session"], created on first read by the SLDSession getter, and caches
 * the generated navigation HTML in Session["menus"]. Page_Load first ends the login when the
 * session id stored for the user in the database differs from this session's SSID. It then builds
 * the main menu only while the cache is empty, writes it to mnu_main and finally calls
 * AplicaMenusSecundario for the user menu. Two click handlers change the stored password and
 * forward a search to localizar.aspx.
 */
using System;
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
    public partial class main : BaseWebUi
    {
        /// <summary>
        /// Cached menu HTML shared across requests of one ASP.NET session; an unset key reads as an
        /// empty string, which Page_Load treats as not built yet. The setter writes both the
        /// session key and the mnu_main literal, so every Menus += below reads the cache, appends,
        /// and rewrites both.
        /// </summary>
        public string Menus
        {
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
                this.Session["menus"] = value;
                this.mnu_main.Text = value;
            }
        }
        /// <summary>
        /// On the first read where Session["session"] is empty, stores the result of
        /// Global.GetSession there, then returns that same object on later reads in the session.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session sl = (galriVex.Veloz.Framework.Session)Session["session"];
                return sl;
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
            bool act = SLDSession.Active;

            // Single-login check: the logsession column is compared with this session's SSID. An
            // empty column counts as no conflict, so only a different non-empty value ends the
            // session.
            if (SLDSession != null && SLDSession.LoggedUser != null)
            {
                string sessionlog = SLDSession.GetFirstString("select logsession from usuarios where disabled = 0 and id = @arg1", SLDSession.LoggedUser.ID);
                if (sessionlog != SLDSession.SSID && sessionlog != "")
                {
                    // Clears the stored session id and moves updatedate five minutes ahead. It
                    // then disposes and drops the session object, so the next SLDSession read
                    // creates a new one, before the visitor is sent to ops.aspx.
                    SLDSession.ExecuteNonQuery("update usuarios set logsession = '', updatedate = @arg1  where id = @arg2", DateTime.Now.AddMinutes(5), SLDSession.LoggedUser.ID);
                    SLDSession.Dispose();
                    this.Session["session"] = null;
                    this.Response.Redirect("ops.aspx?msg=Descupe-nos o incoveniente. Este usuário está logado em outra sessão e por segurança ambas foram deslogadas. Aguarde mais 5 minutos para logar novamente! DICA: Para evitar esta mensagem, evite abrir mais que um sistema com o mesmo login e senha. Evite repassar suas credenciais para terceiros. Evite utilizar senhas de fácil dedução. Evite também utilizar senhas identicas para todos os seus usuários!Utilizar o menu 'Desconectar' também é uma boa prática!");
                    return;
                }
            }
            
            // Menus are built once per ASP.NET session: when Session["menus"] already holds HTML
            // this block is skipped and the cached text is reused. login.aspx resets the key to ""
            // on logout, so the next user gets a fresh build.
            if (Menus == "" && SLDSession != null && SLDSession.LoggedUser != null && SLDSession.LoggedUser.ID > 0)
            {
                bool opv = false;
                bool cadastro = false;
                bool cadastrousu = false;
                bool cadastroclientes = false;
                bool cadastroempresas = false;

                bool campanhafiltroadmin = false;
                bool campanhaatendimento = false;

                bool mailing = false;


                // Three lookups chain user to company, company to plan, and plan to its campanhas
                // count; planocampanha then drives the Atendimento item below.
                int empresa = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", SLDSession.LoggedUser.ID);
                int planoempresa = SLDSession.GetFirstInt("select plano from empresas where id = @arg1 and disabled = 0", empresa);
                int planocampanha = SLDSession.GetFirstInt("select campanhas from planos where id = @arg1", planoempresa);

                SLDSession.LoggedPlanCampanha = planocampanha;

                // opv is true only when the user's company id equals one of these four Empresas
                // values; any other id leaves it false.
                switch (empresa)
                {
                    case (int)galriVex.Framework.Business.Usuarios.Empresas.PJ:
                    case (int)galriVex.Framework.Business.Usuarios.Empresas.PJP4:
                    case (int)galriVex.Framework.Business.Usuarios.Empresas.VELOZ:
                    case (int)galriVex.Framework.Business.Usuarios.Empresas.LANVOTOR:
                        {
                            opv = true;
                            break;
                        }
                    default:
                        opv = false;
                        break;
                }


                cadastroempresas = opv;
               

                // User registration is offered to group ids 1, 2 and 4, or to any login containing
                // "admin@" in any letter case, since the login is lowercased first; for example
                // "Admin@x" becomes "admin@x" and passes.
                if (SLDSession.LoggedUser.GPOID == 1 || SLDSession.LoggedUser.GPOID == 2
                    || SLDSession.LoggedUser.GPOID == 4
                    || SLDSession.LoggedUser.Login.ToLower().Contains("admin@"))
                {
                    
                    cadastrousu = true;

                }
                
                cadastroclientes = false;

                // The conditional binds after ||, so this reads (cadastrousu || cadastroempresas)
                // ? true : cadastroclientes. With cadastroclientes false here, it equals
                // cadastrousu || cadastroempresas.
                cadastro = cadastrousu || cadastroempresas ? true : cadastroclientes;

                // Atendimento is enabled by a plan with a positive campaign count or by an opv
                // company. For example, planocampanha 0 with a company outside the list leaves
                // this flag and mailing false, so no Mailing group is written.
                if (planocampanha > 0 || opv)
                {
                    campanhaatendimento = true;
                }

                // The Mailing group wrapper is emitted only when at least one of its two child
                // flags is true, so an empty Mailing submenu is never opened.
                mailing = campanhafiltroadmin || campanhaatendimento;
                
                // Opens the Cadastros group; its items follow in the order Clientes, Empresas,
                // Usuários. The list is closed under the same cadastro condition below, so the
                // open and close conditions must stay identical.
                if (cadastro)
                {
                    Menus += "<li class=\"children\">";
                    Menus += "<a href=\"#\">Cadastros</a>";
                    Menus += "<ul style=\"display: none;\" class=\"sub-menu\">";
                }

                if (cadastroclientes)
                {
                    Menus += "<li id=\"menu-item-cadastroclientes\" class=\"children\" >";
                    Menus += "<a href=\"clienteslist.aspx\" title=\"Cadastro de Clientes\" >Clientes</a>";
                    Menus += "</li>";
                }

                if (cadastroempresas)
                {
                    Menus += "<li id=\"menu-item-cadastroempresas\" class=\"children\" >";
                    Menus += "<a href=\"empresaslist.aspx\" title=\"Cadastro de empresas\" >Empresas</a>";
                    Menus += "</li>";
                }

                if (cadastrousu)
                {
                    Menus += "<li id=\"menu-item-cadastrousuarios\" class=\"children\" >";
                    Menus += "<a href=\"usuarioslist.aspx\" title=\"Cadastro de usuarios\" >Usuários</a>";
                    Menus += "</li>";
                }
                if (cadastro)
                {
                    Menus += "</ul>"; // fecha cadastro
                }


                if (mailing)
                {
                    Menus += "<li class=\"children\">";
                    Menus += "<a href=\"#\">Mailing</a>";
                    Menus += "<ul style=\"display: none;\" class=\"sub-menu\">";
                }

                
                if (campanhaatendimento)
                {
                    Menus += "<li id=\"menu-item-campanhaatendimento\" class=\"children\" >";
                    Menus += "<a href=\"atendimentocliente.aspx\" title=\"Atendimento de Clientes\" >Automático</a>";
                    Menus += "</li>";
                }

                if (campanhafiltroadmin)
                {
                    Menus += "<li id=\"menu-item-campanhafiltroadmin\" class=\"children\" >";
                    Menus += "<a href=\"campanhaadmin.aspx\" title=\"Administração de Campanhas\" >Administração</a>";
                    Menus += "</li>";
                    Menus += "<li id=\"menu-item-campanhafiltro\" class=\"children\" >";
                    Menus += "<a href=\"filtro.aspx\" title=\"Filtro de Clientes\" >Filtro</a>";
                    Menus += "</li>";
                }

                if (mailing)
                {
                    Menus += "</ul>"; // fecha campanhas
                }

                

                if (opv)
                {
                    Menus += "<li class=\"children\">";
                    Menus += "<a href=\"#\">Vendas</a>";
                    Menus += "<ul style=\"display: none;\" class=\"sub-menu\">";
                    Menus += "<li id=\"menu-item-cventendimento\" class=\"children\" >";
                    Menus += "<a href=\"produza.aspx\" title=\"Novo Cliente\" >Novo Cliente</a>";
                    Menus += "</li>";
                    Menus += "<li id=\"menu-item-campanhafiltroadmindd\" class=\"children\" >";
                    Menus += "<a href=\"dash.aspx\" title=\"Overview\" >Overview</a>";
                    Menus += "</li>";
                    Menus += "<li id=\"menu-item-campanhafiltroadmindd\" class=\"children\" >";
                    Menus += "<a href=\"vencimentos.aspx\" title=\"Vencimentos\" >Vencimentos</a>";
                    Menus += "</li>";
                    Menus += "</ul>"; // fecha TMK

                }
                
                
            }
            
            lblServidor.Text = "Conectado em servidor 2. Trocar para  <a href=\"http://www.servidor1.plataforma.example\">Servidor 1</a>";
            // Needed on every load because the Menus setter runs only while building; when the
            // cache is reused, this line is what puts the HTML into the literal.
            mnu_main.Text = Menus;
            AplicaMenusSecundario();
        }
        /// <summary>
        /// An anonymous visitor, or a user without a positive ID, gets only the sign-up link and no
        /// search box. A signed-in user gets a submenu headed by the HTML-encoded login, with the
        /// encoded full name as its title.
        /// </summary>
        private void AplicaMenusSecundario()
        {
            if (SLDSession == null || SLDSession.LoggedUser == null || SLDSession.LoggedUser.ID <= 0)
            {
                ltrSecMenus.Text = "<li id=\"menu-item-1698\" class=\"\"><a href=\"assinar.aspx\" style=\"font-weight:800;\">Cadastrar-se</a></li>";
                searchbox.Visible = false;
                return;
            }
            searchbox.Visible = true;

            string attr = "";
            attr = "class=\"has_child\"";
            string lst = "";
            lst = "<li id=\"menu-item-usuario\" " + attr + ">";
            lst += "<a href=\"mypage.aspx\" title=\"" + HttpUtility.HtmlEncode(SLDSession.LoggedUser.Nome) + "\">" + HttpUtility.HtmlEncode(SLDSession.LoggedUser.Login) + "</a>";
            lst += "   <ul style=\"display: none;\" class=\"sub-menu\">";
            // attr is reassigned before each item so the first, middle and last entries get the
            // first_child, children and last_child classes.
            attr = "class=\"first_child\"";
            lst += "       <li id=\"menu-item-mypage\" " + attr + " >";
            lst += "           <a href=\"mypage.aspx\" title=\"Minha página\" >Minha página</a>";
            lst += "       </li>";
            attr = "class=\"children\"";
            lst += "       <li id=\"menu-item-trocarsenha\" " + attr + " >";
            lst += "           <a href=\"javascript:ShowChangeKey()\" title=\"Alterar Senha\" >Alterar Senha</a>";
            lst += "       </li>";
            attr = "class=\"last_child\"";
            lst += "       <li id=\"menu-item-desconectar\" " + attr + " >";
            // desconectar=-1 is the exact value login.aspx checks to run its logout path.
            lst += "           <a href=\"Default.aspx?desconectar=-1\" title=\"Desconectar\" >Desconectar</a>";
            lst += "       </li>";
            lst += "   </ul>";
            lst += "</li>";
            ltrSecMenus.Text = lst;
        }

        /// <summary>
        /// Runs only when the new password and its confirmation match. The current password is part
        /// of the WHERE clause, so the row changes only when txtSenhaAtual equals the stored value.
        /// </summary>
        protected void lblAlteraSenha_Click(object sender, EventArgs e)
        {
            if (txtNovaSenha.Text == txtConfirmarSenha.Text)
            {
                SLDSession.ExecuteNonQuery("update usuarios set password = @arg1 where id = @arg2 and password = @arg3",txtNovaSenha.Text,SLDSession.LoggedUser.ID,txtSenhaAtual.Text);
            }

        }

        /// <summary>
        /// Ignores an empty box and the placeholder prompt text; any other text of s is passed as
        /// the pesquisa query value to localizar.aspx.
        /// </summary>
        protected void btnBuscaConsulta_Click(object sender, ImageClickEventArgs e)
        {
            if (s.Text != "" && s.Text!="Pesquise aqui o CPF ou Matrícula")
            {
                this.Response.Redirect("localizar.aspx?pesquisa=" + s.Text);
            }
        }

    }
}
