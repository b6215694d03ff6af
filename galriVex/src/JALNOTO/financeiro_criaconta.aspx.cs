/*
 * Assigns a plan to the company whose id arrives in the "id" request value, when Button1 is
 * clicked. It first finds that company's enabled admin user and, for plan codes 10 to 14, sets its
 * user limit and group. It then reads the plan's price and name and saves a debit statement entry
 * dated from txtDataBase. Last, it moves the company's due date to the next day and stores the
 * plan. The SLDSession property caches the framework session in the ASP.NET Session, so every call
 * in the handler shares one connection context.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using galriVex.Veloz.Framework;
using Uol.PagSeguro;

namespace galriVex.JALNOTO {
    public partial class financeiro_criaconta : System.Web.UI.Page {

        /// <summary>
        /// Builds the framework session through Global.GetSession only when none is cached under
        /// "session". An inactive session is still returned after produza.aspx is recorded as the
        /// last page, so callers must cope with it.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession {
            get {
                if (((galriVex.Veloz.Framework.Session)Session["session"]) == null) {
                    Session["session"] = Global.GetSession(Session, Response);
                }
                galriVex.Veloz.Framework.Session sess = ((galriVex.Veloz.Framework.Session)Session["session"]);
                if (sess.Active == false) {
                    Global.SetUltimaPagina(Session, "produza.aspx");
                }
                return sess;
            }
            set {
                Session["session"] = value;
            }
        }
        
        protected void Page_Load(object sender, EventArgs e) {

        }
        protected void Button1_Click(object sender, EventArgs e){
            string redirect = "";
            try {
                int plano = int.Parse(ddlPlano.SelectedValue);
                // The LIKE pattern matches any login starting with "admin". The company id is
                // passed as a parameter, not joined into the SQL text.
                int userID = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and login like 'admin%%' and empresa = @arg1", Request["id"].ToString());
                // Maps plan codes to user limits: 10 gives 1, 11 gives 3, 12 gives 5, 13 gives 10
                // and 14 gives 20, each with GPOID 5. Any other code leaves the admin user
                // unchanged but still creates the debit and updates the company.
                if(plano == 10){
                    SLDSession.ExecuteNonQuery("update usuarios set limiteusuarios = @arg1 where id = @arg2", 1, userID);
                    SLDSession.ExecuteNonQuery("update usuarios set GPOID = @arg1 where id = @arg2", 5, userID);
                }else if(plano == 11){
                    SLDSession.ExecuteNonQuery("update usuarios set limiteusuarios = @arg1 where id = @arg2", 3, userID);
                    SLDSession.ExecuteNonQuery("update usuarios set GPOID = @arg1 where id = @arg2", 5, userID);
                }else if(plano == 12){
                    SLDSession.ExecuteNonQuery("update usuarios set limiteusuarios = @arg1 where id = @arg2", 5, userID);
                    SLDSession.ExecuteNonQuery("update usuarios set GPOID = @arg1 where id = @arg2", 5, userID);
                }else if(plano == 13){
                    SLDSession.ExecuteNonQuery("update usuarios set limiteusuarios = @arg1 where id = @arg2", 10, userID);
                    SLDSession.ExecuteNonQuery("update usuarios set GPOID = @arg1 where id = @arg2", 5, userID);
                } else if (plano == 14) {
                    SLDSession.ExecuteNonQuery("update usuarios set limiteusuarios = @arg1 where id = @arg2", 20, userID);
                    SLDSession.ExecuteNonQuery("update usuarios set GPOID = @arg1 where id = @arg2", 5, userID);
                }

                // The price is read as an int and later wrapped in real, so the statement amount
                // comes from the planos table, not from the page.
                int valor = SLDSession.GetFirstInt("select valor from planos where id = @arg1", plano);

                string planName = SLDSession.GetFirstString("select nome from planos where id = @arg1", plano);

                galriVex.JALNOTO.Framework.ExtratoFinanceiro ef = new galriVex.JALNOTO.Framework.ExtratoFinanceiro(SLDSession);
                ef.DataBase = DateTime.Parse(txtDataBase.Text);
                ef.Documento = "";
                ef.Empresa = int.Parse(Request["id"].ToString());
                ef.TipoDeRegistro = galriVex.JALNOTO.Framework.ExtratoFinanceiro.TipoRegistro.Debito;
                ef.Titulo = "Mensalidade plano " + planName;
                // Converts the plan price to the string form that the Valor property expects,
                // through the explicit conversion defined on real.
                ef.Valor = (string)new real(valor);
                ef.Save();

                galriVex.Framework.Business.Empresas empresa = new galriVex.Framework.Business.Empresas(SLDSession);
                empresa.Open(ef.Empresa);
                // The due date becomes the base date plus one day, so a base date of 10/05 gives a
                // due date of 11/05.
                empresa.Vencimento = ef.DataBase.AddDays(1);
                empresa.Plus = 0;
                empresa.Plano = plano;
                empresa.Save();
            } catch (Exception err) {
                // A bad plan value, a bad date or a failed query ends here. Nothing in this method
                // undoes the user updates or the statement already written before the failure.
                ltr.Text = err.Message;
            }

            if(redirect != "") {
                Response.Redirect(redirect);
            }
        }
    }
}
