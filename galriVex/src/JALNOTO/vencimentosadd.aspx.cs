/*
 * Records a manual payment for the company named by the "id" request value and extends its due
 * date. On first load the payment date is prefilled with today and the due date with 30 days
 * later. On submit with the expected password, the handler finds the latest payment reference
 * issued since the last payment, saves the new dates, and marks that payment as paid. It also sets
 * an unset activation date and logs a summary in acionamentosempresa before closing the window. A
 * wrong password redirects to ops.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace galriVex.JALNOTO {
public partial class vencimentosadd : System.Web.UI.Page {

    public galriVex.Veloz.Framework.Session SLDSession {
        get {
            if (((galriVex.Veloz.Framework.Session)Session["session"]) == null) {
                Session["session"] = galriVex.JALNOTO.Global.GetSession(Session, Response);
            }
            galriVex.Veloz.Framework.Session sess = ((galriVex.Veloz.Framework.Session)Session["session"]);
            if (sess.Active == false) {
                // The return URL keeps the company id, so the user can come back to the same
                // record.
                galriVex.JALNOTO.Global.SetUltimaPagina(Session, "vencimentosadd.aspx?id=" + Request["id"]);
            }
            return sess;
        }
        set {
            Session["session"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            // The dates are written in the server's short date format, and DateTime.Parse in the
            // click handler reads them back in that same culture.
            txtPagamento.Text = DateTime.Now.ToShortDateString();
            txtVencimento.Text = DateTime.Now.AddDays(30).ToShortDateString();
        }
    }

    protected void btnExecutar_Click(object sender, EventArgs e) {
        if (txtSenha.Text == "<PASSWORD>") {
            if (string.IsNullOrEmpty(Request["id"])) {
                Response.Redirect("ops.aspx?msg=id invalido");
                return;
            }

            galriVex.Framework.Business.Empresas empresa = new galriVex.Framework.Business.Empresas(SLDSession);
            empresa.Open(int.Parse(Request["id"].ToString()));

            // This must run before UltimoPagamento is overwritten, because the old value is the
            // lower bound of the search window.
            string pagamentoRef = SLDSession.GetFirstString("select ref from pagamentos where empresa = @arg1 and emissao >= @arg2 and emissao <= @arg3 order by emissao desc", empresa.ID, empresa.UltimoPagamento, DateTime.Now);

            empresa.UltimoPagamento = DateTime.Parse(txtPagamento.Text);
            empresa.Vencimento = DateTime.Parse(txtVencimento.Text);
            empresa.ActivationKey = "";
            empresa.Save();

            // Writes the dates again directly and also sets gold to 1 and plus to 0, which the
            // property assignments above do not cover.
            SLDSession.ExecuteNonQuery("update empresas set proximovencimento = @arg1, ultimopagamento = @arg2, gold = 1, plus = 0 where disabled = 0 and id = @arg3",
                empresa.Vencimento, empresa.UltimoPagamento, empresa.ID);

            SLDSession.ExecuteNonQuery("update pagamentos set pago = 1 where ref = @arg1", pagamentoRef);
            
            // A year of 1990 or earlier is treated as never activated, so the activation date
            // becomes the payment date.
            if (empresa.DataAtivacao.Year <= 1990) {
                SLDSession.ExecuteNonQuery("update empresas set dataativacao = @arg1 where disabled = 0 and id = @arg2", empresa.UltimoPagamento, empresa.ID);
                empresa.DataAtivacao = empresa.UltimoPagamento;
            }

            string resumo = "Pagamento efetuado em " + txtPagamento.Text + " com vencimento prorrogado para " + txtVencimento.Text + " com número de comprovante " + txtNumeroComprovante.Text;
            if (resumo != "") {
                // idempresa stores the target company from the request, while empresa stores the
                // logged-in user's own company.
                int idEmpresa = SLDSession.GetFirstInt("select empresa from usuarios where id = @arg1 and disabled = 0", SLDSession.LoggedUser.ID);
                SLDSession.ExecuteNonQuery("insert into acionamentosempresa (idempresa,empresa,resumo,data,usuario) values (@arg1,@arg2,@arg3,now(),@arg4)",
                Request["id"],
                idEmpresa,
                resumo,
                SLDSession.LoggedUser.ID);
            }

            Response.Write("Operação salva");
            btnExecutar.Visible = false;
            // Closes the pop-up window after the confirmation text is written.
            Response.Write("<script>window.close();</script>");
        } else {
            Response.Redirect("ops.aspx?msg=senha invalida");
        }
    }

}
}
