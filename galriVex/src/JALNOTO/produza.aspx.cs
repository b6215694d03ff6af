/*
 * Code-behind for a sign-up page that creates a company account and its first administrator user.
 * Page_Load restores the session from its cookie and lists the active plans. The button handler
 * validates the form, rejects emails or titles already in use, inserts the company, then inserts
 * the user with limits taken from the chosen plan, and mails the login details. Every failure
 * throws a message that the catch shows in ltr. When the user insert or the mail fails, the rows
 * already inserted are deleted. Only a fully successful run redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using galriVex.Framework.Business;
using galriVex.JALNOTO.Framework;
using galriVex.Veloz.Framework;
using Usuarios = galriVex.Framework.Business.Usuarios;

namespace galriVex.JALNOTO
{
    public partial class produza : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included. Plan rows from select * are read by position,
        /// showing columns 1 and 4, so reordering the planos columns changes what is displayed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
         
           
            Global.GetFromCookie(SLDSession, Response, Request);

            object[][] t = SLDSession.GetObjects("select * from planos where ativo = 1");
            if (t != null && t.Length > 0)
            {
                foreach (object[] v in t)
                {
                    ltrprecos.Text += "<div>" + v[1] + " - R$ " + v[4] + "</div>";
                }

            }
        }



        /// <summary>
        /// backUrl is set only after the mail has gone out. The redirect sits after the try block
        /// so the response abort raised by Response.Redirect is not caught and shown as an error
        /// message.
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            string backUrl = "";

            try
            {
                // A loose check: the text only has to contain an @ and a dot somewhere, in any
                // order.
                if (!txtEmail.Text.Contains("@") || !txtEmail.Text.Contains("."))
                    throw new Exception("O email informado é inválido. Informe um email válido!");

                // Lengths are measured after trimming, but the character check below uses the
                // untrimmed text, so leading or trailing spaces still reject the title.
                if (txtLogin.Text.Trim().Length < 4)
                    throw new Exception("O tamanho mínimo de um nome do título da empresa é de 4 caractéres!");

                if (txtSenha.Text.Trim().Length < 6)
                    throw new Exception("O tamanho mínimo de uma senha é de 6 caractéres!");

                if (txtLogin.Text.Trim() == txtSenha.Text.Trim())
                    throw new Exception("A senha não pode ser igual ao título da empresa!");

                // The title becomes the company domain and follows admin@ in the login; any of
                // these characters rejects it.
                if (txtLogin.Text.Contains(" ") || txtLogin.Text.Contains("-") || txtLogin.Text.Contains("@") || txtLogin.Text.Contains("/") || txtLogin.Text.Contains("\\") || txtLogin.Text.Contains(",") || txtLogin.Text.Contains(".") || txtLogin.Text.Contains("?") || txtLogin.Text.Contains("!") || txtLogin.Text.Contains("$") || txtLogin.Text.Contains("#") || txtLogin.Text.Contains("!") || txtLogin.Text.Contains("~"))
                    throw new Exception("O título da empresa é inválido! Não pode conter espaços, acentos e caractéres especiais");


                // The email must be unused in both empresas and usuarios. Any nonzero count, a
                // negative one included, is treated as already taken.
                int e1 = SLDSession.ExecuteScalar("select count(*) from empresas where email = @arg1", new object[] { txtEmail.Text });

                if (e1 < 0 || e1 > 0)
                    throw new Exception("Já existe este email em nossas bases. Recupere senha caso não consiga acessar!");

                e1 = SLDSession.ExecuteScalar("select count(*) from usuarios where email = @arg1", new object[] { txtEmail.Text });

                if (e1 < 0 || e1 > 0)
                    throw new Exception("Já existe este email em nossas bases. Recupere senha caso não consiga acessar!");


                // Title uniqueness is checked through the login it would produce, not through
                // empresas.
                e1 = SLDSession.ExecuteScalar("select count(*) from usuarios where login = @arg1", new object[] { "admin@" + txtLogin.Text });

                if (e1 < 0 || e1 > 0)
                    throw new Exception("Já existe este título de empresa em nossas bases. Utilize um título diferente!");


                Empresas empresa = new Empresas(SLDSession);

                empresa.Cidade = txtCidade.Text;
                empresa.CNPJ = Double.Parse("0");
                empresa.NomeFantasia = txtLogin.Text;
                empresa.Dominio = txtLogin.Text;
                // Overwritten with Ativo a few lines below, so the company is stored active.
                empresa.Disabled = galriVex.Veloz.Framework.PublishStatus.Inativo;

                empresa.Email = (galriVex.JALNOTO.Framework.Email)txtEmail.Text;
                empresa.RazaoSocial = txtEmail.Text;
                empresa.Telefone1 = (galriVex.JALNOTO.Framework.Telefone)txtTelefone1.Text;
                // Session id followed by the current tick count.
                empresa.ActivationKey = SLDSession.SSID + DateTime.Now.Ticks.ToString();
                empresa.Master = 2;
                empresa.UF = ddlUF.SelectedValue;

                empresa.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
                empresa.Plano = int.Parse(ddlPlano.SelectedValue);
                // The due date is one day after sign-up.
                empresa.Vencimento = DateTime.Now.AddDays(1);
                empresa.Vendedor = ddlVendedor.SelectedValue;
                empresa.Gold = 1;
                // A positive x is the new company id. It links the user and is the row deleted if
                // a later step fails.
                int x = empresa.Insert();

                if (x > 0)
                {
                    Usuarios user = new Usuarios(SLDSession);

                    user.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
                    user.Email = (galriVex.JALNOTO.Framework.Email)txtEmail.Text;
                    user.Empresa = x;

                    // The plan number picks the user limit and GPOID: plan 5 gives 10 users with
                    // GPOID 1, and plan 11 gives 3 users with GPOID 5. Plans not listed here, such
                    // as 3, leave both properties as Usuarios initialises them.
                    if (empresa.Plano == 1)
                    {
                        user.LimiteUsuarios = 5;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 2)
                    {
                        user.LimiteUsuarios = 5;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 4)
                    {
                        user.LimiteUsuarios = 5;
                        user.GPOID = 1;
                    }
                    else if (empresa.Plano == 5)
                    {
                        user.LimiteUsuarios = 10;
                        user.GPOID = 1;
                    }
                    else if (empresa.Plano == 6)
                    {
                        user.LimiteUsuarios = 10;
                        user.GPOID = 1;
                    }
                    else if (empresa.Plano == 7)
                    {
                        user.LimiteUsuarios = 20;
                        user.GPOID = 1;
                    }

                    else if (empresa.Plano == 10)
                    {
                        user.LimiteUsuarios = 1;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 11)
                    {
                        user.LimiteUsuarios = 3;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 12)
                    {
                        user.LimiteUsuarios = 5;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 13)
                    {
                        user.LimiteUsuarios = 10;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 14)
                    {
                        user.LimiteUsuarios = 20;
                        user.GPOID = 5;
                    }
                    else if (empresa.Plano == 15)
                    {
                        user.LimiteUsuarios = 5;
                        user.GPOID = 1;
                    }
                    else if (empresa.Plano == 16)
                    {
                        user.LimiteUsuarios = 10;
                        user.GPOID = 1;
                    }
                    else if (empresa.Plano == 17)
                    {
                        user.LimiteUsuarios = 20;
                        user.GPOID = 1;
                    }

                    // The login uses the trimmed title, while Nome and the mail text use it
                    // untrimmed.
                    user.Login = "admin@" + txtLogin.Text.Trim();
                    user.Master = 2;
                    user.Nome = "Administrador de sistemas " + txtLogin.Text;
                    user.Password = txtSenha.Text.Trim();
                    // A positive um is the new user id.
                    int um = user.Insert();
                    if (um > 0)
                    {
                        string body = "<p>Prezado(a) <b>" + empresa.RazaoSocial + "</b></p>";
                        body += "<p></p>";

                        body += "<p>O login admin@" + txtLogin.Text + " foi criado com sucesso no sistema LanvoTor, no dia/hora " + DateTime.Now + "</p> \r\n";
                        body += "<p>A sua senha de acesso é " + txtSenha.Text + "</p> \r\n";
                        body += "<p></p> \r\n";
                        body += "<p></p>\r\n";
                        body += "<p>Agradecemos o seu cadastro. Para acessar o sistema utilize o link abaixo:</p>\r\n";
                        body += "<p>http://www.teste.lanvotor.example/</p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p>Nosso suporte é de Seg a Sex das 9:00 as 12:00 e das 13:00 as 18:00</p>\r\n";
                        body += "<p>suporte@lanvotor.example</p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p>Nos adicione no MSN:</p>\r\n";
                        body += "<p>suporte@lanvotor.example</p>\r\n";
                        body += "<p>ou nos procure no SKYPE</p>\r\n";
                        body += "<p>suporte.lanvotor</p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p></p>\r\n";
                        body += "<p></p>\r\n";



                        galriVex.JALNOTO.Framework.Email email = (galriVex.JALNOTO.Framework.Email)txtEmail.Text;
                        // Only when the mail is sent does the redirect target get set.
                        if (email.Send("[Ativação de conta LanvoTor]", body))
                        {
                            backUrl = "default.aspx";
                        }
                        else
                        {
                            // Deletes the user first and then the company before reporting the
                            // failure.
                            SLDSession.ExecuteNonQuery("delete from usuarios where id = @arg1", new object[] { um });
                            SLDSession.ExecuteNonQuery("delete from empresas where id = @arg1", new object[] { x });
                            throw new Exception("Falha ao enviar email. Verifique as informações e tente novamente!");
                        }
                    }
                    else
                    {
                        // The user insert failed, so the company is removed, which frees its email
                        // and title for another attempt.
                        SLDSession.ExecuteNonQuery("delete from empresas where id = @arg1", new object[] { x });
                        throw new Exception("Ocorreu alguma falha que evitou o seu cadastro de usuário. Verifique os dados e tente novamente!");
                    }
                }
                else
                {
                    throw new Exception("Ocorreu alguma falha que evitou o seu cadastro. Verifique os dados e tente novamente!");
                }
            }
            catch (Exception ex)
            {
                // Every validation and failure message lands here, and the page is shown again
                // because backUrl is still empty.
                ltr.Text = ex.Message;
            }

            if (backUrl != "")
                Response.Redirect(backUrl);
        }


        /// <summary>
        /// Lazily creates the framework session and keeps it in ASP.NET session state under
        /// "session". If it is inactive, this page is recorded as the last page, but the getter
        /// still returns the inactive session.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session session = (galriVex.Veloz.Framework.Session)Session["session"];

                if (!session.Active)
                {
                    Global.SetUltimaPagina(Session, "produza.aspx");
                }
                return session;
            }
            set { Session["session"] = value; }
        }
    }
}
