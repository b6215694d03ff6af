/*
 * Records a manual debit for a company. On confirm it saves one debit entry with the entered
 * title, amount and date for the company named by the id query value, then disables the button.
 * SLDSession lazily creates the session and records the extratofinanceiro page as the last page
 * when the session is inactive.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using galriVex.Veloz.Framework;
using galriVex.JALNOTO.Framework;
using DotNet.Highcharts;
using DotNet.Highcharts.Enums;
using DotNet.Highcharts.Helpers;
using DotNet.Highcharts.Options;
using DotNet.Highcharts.Axes;

namespace galriVex.JALNOTO
{
    public partial class financeiro_debito : System.Web.UI.Page
    {
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                Veloz.Framework.Session result = (Veloz.Framework.Session)Session["session"];

                if (result.Active == false)
                {
                    Global.SetUltimaPagina(Session, "extratofinanceiro.aspx?id=" + Request["id"]+"&op="+Request["op"]);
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
        }

        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            // int.Parse and DateTime.Parse throw on a missing id or an unparseable date, before
            // Save is reached. The amount text is passed on unparsed, and the ddlTipo selection is
            // not read.
            int empresa = int.Parse(Request["id"].ToString());
            ExtratoFinanceiro extrato = new ExtratoFinanceiro(SLDSession);
            extrato.DataBase = DateTime.Parse(txtDataBase.Text);
            extrato.Documento = "";
            extrato.Empresa = empresa;
            extrato.TipoDeRegistro = ExtratoFinanceiro.TipoRegistro.Debito;
            extrato.Titulo = txtTitulo.Text;
            extrato.Valor = txtValor.Text;
            extrato.Save();
            btnConfirm.Enabled=false;
        }
    }
}
