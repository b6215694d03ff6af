/*
 * Handles a PagSeguro payment notification. It reads notificationType and notificationCode,
 * fetches the transaction through NotificationService, and acts only on TransactionType 1. Status
 * 3 marks the payment and extends the company's next due date; status 5 disables the company; any
 * other case only sends a mail. Payment rows are matched by the transaction's Reference. When the
 * matched row has no company, the code falls back to the active company whose email equals the
 * sender's email. Progress mails go to a fixed address at each step, and any exception that
 * escapes reaches the outer catch, which mails the message to two addresses.
 */
namespace galriVex.JALNOTO
{
    using galriVex.JALNOTO.Framework;
    using System;
    using Uol.PagSeguro;

    public class notificapagamento : System.Web.UI.Page
    {
        /// <summary>
        /// Unlike bancos, this getter does not check Active, so the notification is processed even
        /// with an inactive session object.
        /// </summary>
        public Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((Veloz.Framework.Session)this.Session["session"] == null)
                {
                    this.Session["session"] = galriVex.JALNOTO.Global.GetSession(this.Session, this.Response);
                }
                Veloz.Framework.Session s = (Veloz.Framework.Session)this.Session["session"];

                return s;
            }
            set
            {
                this.Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Email ed1 = new Email("financeiro@sistema.example");

            try
            {
                string notificationType = Request.Form["notificationType"];
                // The values are read from the POST form first.
                string notificationCode = Request.Form["notificationCode"];

                /**** TESTE ***/
                if (!String.IsNullOrEmpty(Request["notificationType"]))
                    notificationType = Request["notificationType"];
                // A non-empty value found through Request, which also searches the query string,
                // overrides the form value. This also covers the notificationType override just
                // above.
                if (!String.IsNullOrEmpty(Request["notificationCode"]))
                    notificationCode = Request["notificationCode"];
                // A missing value becomes the text "NULL", so the diagnostic mail and the ToLower
                // call below never see null. A missing code is then passed as "NULL" to
                // CheckTransaction.
                if (notificationType == null) notificationType = "NULL";
                if (notificationCode == null) notificationCode = "NULL";

                ed1.Send("Parametros recebidos", "NotificationType = " + notificationType + " ;<br/> NotificationCode = " + notificationCode);

                // The comparison is case-insensitive through ToLower. Any other type falls through
                // to the "não tratado" mail with no database change.
                if (notificationType.ToLower() == "transaction")
                {
                    AccountCredentials ac = new AccountCredentials("financeiro@sistema.example", "YOUR_PAGSEGURO_TOKEN");
                    // If no transaction comes back, a mail is sent and the method returns before
                    // touching the database.
                    Transaction t = NotificationService.CheckTransaction(ac, notificationCode);
                    if (t == null)
                    {
                        ed1 = new Email("financeiro@sistema.example");
                        ed1.Send("2 - ", "Transaction null");
                        return;
                    }
                    ed1 = new Email("financeiro@sistema.example");
                    ed1.Send("2 - Transaction code", "Transaction code: " + t.Code);
                    // Only TransactionType 1 is handled; any other type gets a mail and nothing
                    // else.
                    if (t.TransactionType == 1)
                    {
                        if (t.TransactionStatus == 3)
                        {
                            if ((t.Reference == null) || (t.Reference == ""))
                            {
                                ed1 = new Email("financeiro@sistema.example");
                                ed1.Send("3", "Transaction.Reference null para " + notificationCode);
                            }
                            else
                            {
                                ed1 = new Email("financeiro@sistema.example");
                                ed1.Send("3", "Transaction.Reference = " + t.Reference);
                            }

                            // Stores the transaction code on the payment row matched by reference
                            // before any row is read.
                            this.SLDSession.ExecuteNonQuery("update pagamentos set trans = @arg1 where ref = @arg2", t.Code, t.Reference);
                            var empresa = this.SLDSession.GetFirstInt("select empresa from pagamentos where ref = @arg1", t.Reference);
                            var plano = this.SLDSession.GetFirstInt("select plano from pagamentos where ref = @arg1", t.Reference);
                            var periodicidade = this.SLDSession.GetFirstInt("select periodicidade from planos where id = @arg1", plano);
                            // pago is read before the next statement sets it to 1, so it holds the
                            // state from before this notification. A repeated notification for the
                            // same reference therefore sees pago = 1 and only sends the
                            // early-release mail.
                            var pago = this.SLDSession.GetFirstInt("select pago from pagamentos where ref = @arg1", t.Reference);
                            this.SLDSession.ExecuteNonQuery("update pagamentos set pago = 1 where pago = 0 and ref = @arg1", t.Reference);


                            // When the reference row has no company, the company comes from the
                            // active company record matching the sender's email. Every unpaid row
                            // of that company is stamped with the transaction code, and plano is
                            // then re-read from the rows now carrying that code.
                            if (empresa == 0)
                            {
                                var idemp = this.SLDSession.GetFirstInt("select id from empresas where disabled = 0 and email = @arg1", t.Sender.Email);
                                this.SLDSession.ExecuteNonQuery("update pagamentos set trans = @arg1 where empresa = @arg2 and pago = 0", t.Code, idemp);
                                empresa = idemp;

                                plano = this.SLDSession.GetFirstInt("select plano from pagamentos where trans = @arg1", t.Code);
                                periodicidade = this.SLDSession.GetFirstInt("select periodicidade from planos where id = @arg1", plano);


                            }


                            // The due date is extended only when this notification is the first to
                            // mark the payment.
                            if (pago == 1)
                            {
                                //// Mandar email dizendo que nao pode ser efetuado pagaemento
                                ed1 = new Email("financeiro@sistema.example");
                                ed1.Send("Pagamento não cadastrado por liberação antecipada", "Transaction.Reference = " + t.Reference + " não foi liberado por já haver liberação anterior.");

                            }
                            else
                            {
                                // The default of one month from now is kept if the lookup or the
                                // date parse throws. The catch reports the error through
                                // DisparaErro and processing continues.
                                DateTime proximo = DateTime.Now.AddMonths(1);
                                try
                                {
                                    String sproximo = this.SLDSession.GetFirstString("select proximovencimento from empresas where id = @arg1 and disabled = 0", empresa);
                                    proximo = DateTime.Parse(sproximo);
                                    // If the stored due date is still ahead, a month is added to
                                    // it. For example, a date 10 days ahead becomes about 40 days
                                    // ahead. A past date restarts at one month from today.
                                    if (proximo > DateTime.Now)
                                    {
                                        proximo = proximo.AddMonths(1);
                                    }
                                    else
                                    {
                                        proximo = DateTime.Now.AddMonths(1);
                                    }
                                }
                                catch (Exception ed) 
                                {
                                    galriVex.JALNOTO.Global.DisparaErro(ed, this.SLDSession, this.Session, this.Request, this);

                                }

                                // A result more than 45 days out is refused: for example, a due
                                // date 20 days ahead becomes about 50 days ahead and is not
                                // written. In that case only the refusal mail is sent and the
                                // company row is not updated.
                                if (proximo > DateTime.Now.AddDays(45))
                                {
                                    // Mandar email
                                    ed1 = new Email("financeiro@sistema.example");
                                    ed1.Send("Pagamento não cadastrado por data superior", "Transaction.Reference = " + t.Reference + " não foi liberado por já haver data superior a 45 dias");
                                }
                                else
                                {

                                    // The arguments are listed in @arg1, @arg2, @arg3 order, not
                                    // in the order the placeholders appear in the SQL. So
                                    // proximovencimento gets proximo, ultimopagamento gets the
                                    // current time and id matches empresa.
                                    this.SLDSession.ExecuteNonQuery("update empresas set proximovencimento = @arg1, ultimopagamento = @arg3 where id = @arg2"
                                                                   ,proximo
                                                                   ,empresa
                                                                   ,DateTime.Now);

                                }
                                // Runs whether or not the due date was updated. A failure to mail
                                // the payer is reported through DisparaErro and does not reach the
                                // outer catch.
                                try
                                {
                                    Email email = new Email(t.Sender.Email);
                                    email.Send("Pagamento confirmado!", "Prezado! Foi indentificado o seu pagamento e o sistema foi liberado até o período de " + proximo + "!" + "  em " + DateTime.Now.ToString());
                                }
                                catch (Exception ed)
                                {

                                    galriVex.JALNOTO.Global.DisparaErro(ed, this.SLDSession, this.Session, this.Request, this);

                                }

                            }
                        }
                        else if ((t.TransactionStatus == 5))
                        {
                            // Uses the same reference lookup and sender-email fallback as the
                            // status 3 branch. Here the fallback stamps only rows with pago = -1.
                            this.SLDSession.ExecuteNonQuery("update pagamentos set trans = @arg1 where ref = @arg2", t.Code, t.Reference);

                            var empresa = this.SLDSession.GetFirstInt("select empresa from pagamentos where ref = @arg1", t.Reference);
                            if (empresa == 0)
                            {
                                var idemp = this.SLDSession.GetFirstInt("select id from empresas where disabled = 0 and email = @arg1", t.Sender.Email);
                                this.SLDSession.ExecuteNonQuery("update pagamentos set trans = @arg1 where empresa = @arg2 and pago = -1", t.Code, idemp);
                                empresa = idemp;
                            }

                            // Setting disabled = 2 applies only to a company that is currently
                            // active (disabled = 0), so a company already disabled keeps its
                            // value. It also drops out of every "disabled = 0" lookup.
                            this.SLDSession.ExecuteNonQuery("update empresas set disabled = 2 where id = @arg1 and disabled = 0", empresa);


                            try
                            {
                                Email email = new Email(t.Sender.Email);
                                email.Send("Notificação Pagseguro!", "Prezado! Recebemos uma notificação pagSeguro. Até o caso ser regularizado o sistema estará temporariamente desabilitado!" + "  em " + DateTime.Now.ToString());
                            }
                            catch (Exception ed)
                            {

                                galriVex.JALNOTO.Global.DisparaErro(ed, this.SLDSession, this.Session, this.Request, this);

                            }
                        }
                        else
                        {
                            // Statuses other than 3 and 5 only produce a mail that includes the
                            // status value. No database change is made.
                            ed1 = new Email("financeiro@sistema.example");
                            ed1.Send("PagSeguro não tratado", "uma operação " + t.Reference + " não foi tratada por ser do status " + t.TransactionStatus + "  em " + DateTime.Now.ToString());

                        }
                    }
                    else
                    {

                        ed1 = new Email("financeiro@sistema.example");
                        ed1.Send("PagSeguro não tratado", "uma operação não foi tratada por ser do tipo " + t.TransactionType + " em " + DateTime.Now.ToString());
                    }


                }
                else
                {
                    ed1 = new Email("financeiro@sistema.example");
                    ed1.Send("PagSeguro não tratado", "uma operação não foi tratada por não ser do tipo transaction em " + DateTime.Now.ToString());

                }
            }
            catch(Exception z)
            {
                // A failure inside these sends is not caught here, so it propagates out of
                // Page_Load.
                ed1 = new Email("financeiro@sistema.example");
                ed1.Send("Erro Pag seguro", "Erro ao executar " + z.Message);
                ed1 = new Email("suporte@correio.example");
                ed1.Send("Erro Pag seguro", "Erro ao executar " + z.Message);
            }
        }
    }
}
