/*
 * Shows one company, chosen by the id query value, as a read-only print view. Open copies its
 * fields into the page controls, shows its status as SIM or NÃO, and opens the master company to
 * display that company's name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;


namespace galriVex.JALNOTO
{
    public partial class empresasprint : System.Web.UI.Page
    {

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
                    Global.SetUltimaPagina(Session, "empresasprint.aspx?id=" + Request["id"]);

                }
                return ((Session)Session["session"]);
            }
            set { Session["session"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            Global.GetFromCookie(SLDSession, Response, Request);

            int id = 0;

            if (Request["id"] != null)
            {
                // The "0" prefix lets an empty id parse: "" becomes "0" giving 0, and "12" becomes
                // "012" giving 12. A missing id stays 0.
                id = int.Parse("0" + Request["id"]);
            }

            Open(id);

        }

        private void Open(int id)
        {

            Empresas ent = new Empresas(SLDSession);

            ent.Open(id);

            txtBairro.Text = ent.Bairro;
            txtCEP.Text = ent.CEP;
            txtCidade.Text = ent.Cidade;
            txtCNPJ.Text = ent.CNPJ.ToString();
            txtEmail.Text = ent.Email;
            txtIE.Text = ent.IE.ToString();
            txtLogradouro.Text = ent.Logradouro;
            txtNomeFantasia.Text = ent.NomeFantasia;
            txtRazaoSocial.Text = ent.RazaoSocial;
            txtTelefone1.Text = ent.Telefone1;
            txtTelefone2.Text = ent.Telefone2;
            ddlUF.Text = ent.UF;

            // Only Ativo shows SIM; every other status shows NÃO.
            if (ent.Disabled == PublishStatus.Ativo)
            {
                chkAtivo.Text = "SIM";
            }
            else
            {
                chkAtivo.Text = "NÃO";
            }

            // A second Empresas instance is used so that the displayed company is not overwritten
            // when the master record is opened.
            Empresas entM = new Empresas(SLDSession);
            entM.Open(ent.Master);
            ddlSublocadoDe.Text = entM.RazaoSocial;
        }

    }
}
