/*
 * Page that records an extra plan for a company. On the button click it reads the chosen plan's
 * price and name and saves a debit titled with the plan name in the company's financial statement.
 * It then saves a ProdutosAdicionais row linking the company to the plan. The company ID comes
 * from the id request value. The framework session lives in ASP.NET session state under the key
 * "session".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO
{
    public partial class financeiro_addproduto : System.Web.UI.Page
    {
        public Session SLDSession
        {
            get
            {
                // The session is created on first access and reused afterwards. An inactive
                // session is still returned, after "produza.aspx" is stored as the last page.
                if (Session["session"] == null)
                    Session["session"] = Global.GetSession(Session, Response);

                Session _session = (Session)Session["session"];
                if (!_session.Active)
                    Global.SetUltimaPagina(Session, "produza.aspx");

                return _session;
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
           string redirect = "";
           try
           {
               // Plan ID, company ID and base date are parsed here; any malformed value throws
               // into the catch below before anything is saved.
               int _planoSelected = int.Parse(ddlPlano.SelectedValue);
               int _loginId = SLDSession.GetFirstInt("select id from usuarios where disabled = 0 and login like 'admin%%' and empresa = @arg1", Request["id"].ToString());
               int _value = SLDSession.GetFirstInt("select valor from planos where id = @arg1", _planoSelected);
              string _planName = SLDSession.GetFirstString("select nome from planos where id = @arg1", _planoSelected);

              Framework.ExtratoFinanceiro _extrato = new Framework.ExtratoFinanceiro(SLDSession);
              _extrato.DataBase = DateTime.Parse(txtDataBase.Text);
              _extrato.Documento = "";
              _extrato.Empresa = int.Parse(Request["id"].ToString());
              _extrato.TipoDeRegistro = Framework.ExtratoFinanceiro.TipoRegistro.Debito;
              _extrato.Titulo = "Mensalidade plano adicional " + _planName;
              _extrato.Valor = new real(_value);
              // The debit is saved before the product row. If the second Save throws, the debit
              // stays recorded and only the error message is shown.
              _extrato.Save();

              Framework.ProdutosAdicionais _produtosAdd = new Framework.ProdutosAdicionais(SLDSession);
              _produtosAdd.Empresa = _extrato.Empresa;
              _produtosAdd.Plano = _planoSelected;
              _produtosAdd.Save();

           }
           catch (Exception ex)
           {
               // Any parse or database failure is shown as the exception message in ltr instead of
               // propagating.
               ltr.Text = ex.Message;
           }

            if (redirect != "")
                Response.Redirect(redirect);
        }
    }
}
