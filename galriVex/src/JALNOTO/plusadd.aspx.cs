/*
 * Adds "plus" days to the company named by the id query parameter, but only when the text in a
 * password box equals a fixed string. It saves the new total, logs an entry in acionamentosempresa
 * and writes a script that closes the browser window. SLDSession builds the framework session on
 * first use. When that session is not active, it passes this page's URL with its id to
 * Global.SetUltimaPagina.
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
using galriVex.JALNOTO;
using galriVex.Framework.Business;

namespace galriVex.JALNOTO
{
    public partial class plusadd : Page
    {
        #region SLDSession
        /// <summary>
        /// Session
        /// </summary>
        public Session SLDSession
        {
            get
            {
                if ((Session)Session["session"] == null)
                {
                    Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);
                }

                Session session = (Session)Session["session"];
                // An inactive session causes this page's address, with its id, to be handed to
                // Global.SetUltimaPagina before the session is returned.
                if (!session.Active)
                {
                    Global.SetUltimaPagina(Session, "plusadd.aspx?id=" + Request["id"]);
                }
                return session;
            }
            set { Session["session"] = value; }

        }
        #endregion



        protected void Page_Load(object sender, EventArgs e)
        {
            // The amount defaults to 2 only on first load, so a value typed before a postback is
            // kept.
            if (!IsPostBack) txtPagamento.Text = "2";
        }

        protected void btnExecutar_Click(object sender, EventArgs e)
        {
            if (txtSenha.Text == "SENHA_PLACEHOLDER")
            {
                // A missing id redirects here, before int.Parse is reached, since int.Parse would
                // throw on it.
                if (string.IsNullOrEmpty(Request["id"]))
                {
                    Response.Redirect("ops.aspx?msg=id invalido");
                    return;
                }
                Empresas empresa = new Empresas(SLDSession);
                empresa.Open(int.Parse(Request["id"].ToString()));

                // The "0" prefix makes an empty box parse as 0, and "3" become "03" = 3. Any
                // non-digit text still throws.
                var plusInformado = int.Parse("0" + txtPagamento.Text.Trim());


                // Response.Redirect(string) ends the response by default, so an amount over 5
                // stops processing here.
                if (plusInformado > 5)
                {
                    Response.Redirect("ops.aspx?msg=Máximo do plus é 5 dias.");
                }

                // The check below applies to the new total. For example, a stored 9 plus 4 gives
                // 13, which exceeds 12 and redirects before Save.
                empresa.Plus += plusInformado;

                if (empresa.Plus > 12)
                {
                    Response.Redirect("ops.aspx?msg=Máximo do plus adicionado a uma empresa é 10 dias.");
                }
                empresa.Save();
                // Also writes the total with direct SQL, touching the row only if its disabled
                // column is 0.
                SLDSession.ExecuteNonQuery("update empresas set plus = @arg1 where disabled = 0 and id = @arg2", empresa.Plus, empresa.ID);


                var resumo = "Plus de " + txtPagamento.Text + " adicionado! ";
                if (resumo != "")
                {
                    // Looks up the logged-in user's own company so the log entry records both the
                    // acting company and the target company.
                    int SLDIDEmpresaLogada = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", SLDSession.LoggedUser.ID);
                    // The log row stores the target id, the acting company, the summary, the user
                    // and the database's now() as its timestamp.
                    SLDSession.ExecuteNonQuery("insert into acionamentosempresa (idempresa,empresa,resumo,data,usuario) values (@arg1,@arg2,@arg3,now(),@arg4)", Request["id"].ToString(), SLDIDEmpresaLogada, resumo, SLDSession.LoggedUser.ID);
                    
                }


                Response.Write("Operação salva");
                this.btnExecutar.Visible = false;
                // The confirmation text is followed by a script that closes the browser window.
                Response.Write("<script>window.close();</script>");
            }
            else
            {
                // Any other password text redirects to the error page without changing anything.
                Response.Redirect("ops.aspx?msg=senha invalida");
            }

        }
}
}
