/*
 * Entry page for customer service. With no op it lists five agreement links that point back to
 * itself. With op=getuf it either embeds the mapp.aspx region map for the chosen agreement or
 * redirects straight to clientescad.aspx in express mode. Page_Load first loads the session from
 * the cookie through SLDSession, and builds content only on the first request, never on postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using galriVex.Veloz.Framework;
using galriVex.JALNOTO.Framework;

namespace galriVex.JALNOTO
{
    public partial class atendimentocliente : System.Web.UI.Page
    {
        /// <summary>
        /// Lazily stores the result of Global.GetSession under the "session" key, so later reads in
        /// the same session reuse that object.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                Veloz.Framework.Session result = (Veloz.Framework.Session)Session["session"];

                // An inactive session records this page with its op, id, object and origem query
                // values through SetUltimaPagina. The inactive session is still returned to the
                // caller.
                if (result.Active == false)
                {
                    Global.SetUltimaPagina(Session, "atendimentocliente.aspx?op=" + Request["op"] + "&id=" + Request["id"] + "&object=" + Request["object"] + "&origem=" + Request["origem"]);

                }

                return result;
            }
            set
            {
                Session["session"] = value;
            }

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);
            if (!IsPostBack)
            {
                // Clears the remembered last matricula on every first load of this page.
                Session["hdfultimamatricula"] = null;
                if (Request["op"] == "getuf")
                {
                    string convenio = Request["convenio"];
                    // inss, mex and siape embed the map with convenio 1, 3 and 5. marinha and aero
                    // redirect with convenio 6 and 2 and uf XX. Any other convenio value leaves
                    // ltrContent unset.
                    if (convenio == "inss")
                    {
                        ltrContent.Text = "<div><h1>Que tal uma região?</h1></div><div><h4>Clique em uma região e inicie o atendimento para clientes do INSS agora mesmo!</h4></div><div><iframe frameborder=\"0\" height=\"400px\" src=\"mapp.aspx?convenio=1\" width=\"600px\"></iframe></div>";
                    }
                    else

                        if (convenio == "marinha")
                        {
                            Response.Redirect("clientescad.aspx?op=express&convenio=6&uf=XX");
                        }
                        else
                            if (convenio == "aero")
                            {
                                Response.Redirect("clientescad.aspx?op=express&convenio=2&uf=XX");
                            }
                            else
                                if (convenio == "mex")
                                {
                                    ltrContent.Text = "<div><h1>Que tal uma região?</h1></div><div><h4>Clique em uma região e inicie o atendimento para clientes do Exercito agora mesmo!</h4></div><div><iframe frameborder=\"0\" height=\"400px\" src=\"mapp.aspx?convenio=3\" width=\"600px\"></iframe></div>";
                                }
                                else
                                    if (convenio == "siape")
                                    {
                                        ltrContent.Text = "<div><h1>Que tal uma região?</h1></div><div><h4>Clique em uma região e inicie o atendimento para clientes do SIAPE agora mesmo!</h4></div><div><iframe frameborder=\"0\" height=\"400px\" src=\"mapp.aspx?convenio=5\" width=\"600px\"></iframe></div>";
                                    }
                }
                else
                {
                    ltrContent.Text = "<div><h1>Qual o seu estilo de venda?</h1></div><div><h4>Clique em um convênio e inicie o atendimento para clientes agora mesmo!</h4></div>  <div class=\"helptopics\"><ul><li><a href=\"atendimentocliente.aspx?op=getuf&convenio=inss\"><h1>1</h1><h2>INSS</h2></a></li> <li><a href=\"atendimentocliente.aspx?op=getuf&convenio=mex\"><h1>2</h1><h2>Exercito</h2></a></li> <li><a href=\"atendimentocliente.aspx?op=getuf&convenio=marinha\"><h1>3</h1><h2>Marinha</h2></a></li> <li><a href=\"atendimentocliente.aspx?op=getuf&convenio=aero\"><h1>4</h1><h2>Aeronáutica</h2></a></li> <li><a href=\"atendimentocliente.aspx?op=getuf&convenio=siape\"><h1>5</h1><h2>Siape</h2></a></li></ul></div>";
                }
            }
        }
    }
}
