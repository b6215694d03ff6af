/*
 * Records a payment for a company and moves its billing forward. On confirm it saves a credit
 * entry for the entered amount. It then saves a debit for the company's plan fee, dated 30 days
 * after the payment, plus one such debit for each active additional product plan. Finally it
 * updates the company's due date, last payment date and, where needed, activation date, then
 * disables the button. SLDSession lazily creates the session and records the extratofinanceiro
 * page as the last page when the session is inactive.
 */
using System;
using System.Linq;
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
    public partial class financeiro_credito : System.Web.UI.Page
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
            // int.Parse throws on a missing or non-numeric id, and DateTime.Parse throws on an
            // unparseable date. Both happen before the first Save, so bad input saves nothing.
            int empresa = int.Parse(Request["id"].ToString());
            ExtratoFinanceiro extrato = new ExtratoFinanceiro(SLDSession);
            extrato.DataBase = DateTime.Parse(txtDataBase.Text);
            extrato.Documento = txtDocumento.Text;
            extrato.Empresa = empresa;
            extrato.TipoDeRegistro = ExtratoFinanceiro.TipoRegistro.Credito;
            extrato.Titulo = "Pagamento";
            extrato.Valor = txtValor.Text;
            extrato.Save();

            // The plan is found only for a company whose disabled flag is 0. The plan's fee is
            // read as an integer and its name becomes part of the debit title.
            int plano = SLDSession.GetFirstInt("select plano from empresas where disabled = 0 and id = @arg1", empresa);
            int valor = SLDSession.GetFirstInt("select valor from planos where id = @arg1", plano);
            string titulo = SLDSession.GetFirstString("select nome from planos where id = @arg1", plano);

            extrato = new ExtratoFinanceiro(SLDSession);
            extrato.DataBase = DateTime.Parse(txtDataBase.Text).AddDays(30); ;
            extrato.Documento = "";
            extrato.Empresa = empresa;
            extrato.TipoDeRegistro = ExtratoFinanceiro.TipoRegistro.Debito;
            extrato.Titulo = "Mensalidade plano " + titulo;
            extrato.Valor = (string)new galriVex.Veloz.Framework.real(valor);
            extrato.Save();

            //Comparando se a compra já vem com plano adicional
            ProdutosAdicionais plads = new ProdutosAdicionais(SLDSession);
            // extrato.Empresa equals empresa here. Each additional product gets its own debit
            // carrying the same date, 30 days after the payment.
            foreach (ProdutosAdicionais pla in plads.ActiveItens(extrato.Empresa))
            {
                plano = pla.Plano;

                valor = SLDSession.GetFirstInt("select valor from planos where id = @arg1", plano);
                titulo = SLDSession.GetFirstString("select nome from planos where id = @arg1", plano);

                extrato = new ExtratoFinanceiro(SLDSession);
                extrato.DataBase = DateTime.Parse(txtDataBase.Text).AddDays(30); ;
                extrato.Documento = "";
                extrato.Empresa = empresa;
                extrato.TipoDeRegistro = ExtratoFinanceiro.TipoRegistro.Debito;
                extrato.Titulo = "Mensalidade plano adicional " + titulo;
                extrato.Valor = (string)new galriVex.Veloz.Framework.real(valor);
                extrato.Save();
            }

           
            {
                //Apenas atualiza a ultima data de pagamento da empresa
                galriVex.Framework.Business.Empresas empresabiz = new galriVex.Framework.Business.Empresas(SLDSession);
                // extrato now refers to the last debit saved. Whether or not the loop ran,
                // Vencimento therefore ends up 31 days after the payment date.
                empresabiz.Open(extrato.Empresa);
                empresabiz.Vencimento = extrato.DataBase.AddDays(1);
               
                empresabiz.Plus = 0;
                empresabiz.UltimoPagamento = DateTime.Parse(txtDataBase.Text);
                // Only companies whose activation year is before the year tested here take the
                // payment date as their activation date. Later activation dates are kept.
                if (empresabiz.DataAtivacao.Year < 2012)
                {
                    empresabiz.DataAtivacao = empresabiz.UltimoPagamento;
                }
                empresabiz.Save();
                // Disabling the button after saving stops this rendered form from being confirmed
                // a second time.
                btnConfirm.Enabled = false;
            }
        }
    }
}
