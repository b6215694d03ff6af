/*
 * Self-service sign-up page. The button handler validates the CNPJ, phone, email, company title
 * and password. It then checks that the CNPJ, email and admin login are not already stored,
 * inserts an inactive company, and then inserts an inactive admin user whose limits come from the
 * chosen plan. Finally it emails an activation link. If a later step fails, rows already inserted
 * are deleted, so a retry is not blocked by the uniqueness checks. Every failure is an exception
 * whose message the catch shows in ltr. Only success sets the redirect target, which is followed
 * after the try block.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using System.Security.Cryptography;
using galriVex.JALNOTO.Framework;
using galriVex.Framework.Business;
using Usuarios = galriVex.Framework.Business.Usuarios;
namespace galriVex.JALNOTO
{
    public partial class assinar : System.Web.UI.Page    
    {

        /// <summary>
        /// Lazily creates the framework session through Global.GetSession and keeps it in ASP.NET
        /// session state under "session", so every query in this request and later postbacks share
        /// one object.
        /// </summary>
        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {

                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session sld = (galriVex.Veloz.Framework.Session)Session["session"];
                return sld;
            }
            set
            {
                Session["session"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sign-up handler. Each check throws with a user-facing message, so the first failed rule
        /// stops the whole process and nothing is written.
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            string u = "";
            try
            {
                Util ut = new Util();
                double cnpj1;
                // If the text left after RemoveCharacters is not a number, double.Parse throws,
                // and its own message is shown instead of the CNPJ message below.
                cnpj1 = double.Parse(ut.RemoveCharacters(txtCNPJ.Text));
                // This is only a lower bound: 10000 is rejected, while 10001 or any larger number
                // passes.
                if (cnpj1 <= 10000)
                {
                    throw new Exception("O CNPJ informado é inválido. Informe um CNPJ válido!");
                }
                    
                galriVex.JALNOTO.Framework.Telefone tel = new galriVex.JALNOTO.Framework.Telefone(txtTelefone1.Text);
                if (!tel.Valid)
                {

                    throw new Exception("O Telefone informado é inválido. Informe um telefone válido! Informe Dois dígitos do DDD mais os Quatro dígitos do Telefone!");
                }
                Email emailvalidacao = new Email(txtEmail.Text);
                if (!emailvalidacao.Valid)
                {

                    throw new Exception("O email informado é inválido. Informe um email válido!");
                }
                
                // Both length rules count trimmed text, so "  abc12  " counts as 5 characters and
                // fails.
                if (txtLogin.Text.Trim().Length < 6)
                {
                    throw new Exception("O tamanho mínimo de um nome do título da empresa é de 6 caractéres!");
                }
                if (txtSenha.Text.Trim().Length < 6)
                {
                    throw new Exception("O tamanho mínimo de uma senha é de 6 caractéres!");
                }
                if (txtLogin.Text.Trim() == txtSenha.Text.Trim())
                {
                    throw new Exception("A senha não pode ser igual ao título da empresa!");
                }

                // The title becomes part of the admin login "admin@" + title and the company
                // domain, so separators such as @, ., / and spaces are refused; characters not
                // listed here pass.
                if (txtLogin.Text.Contains(" ") || txtLogin.Text.Contains("-") 
                || txtLogin.Text.Contains("@") || txtLogin.Text.Contains("/") 
                || txtLogin.Text.Contains("\\") || txtLogin.Text.Contains(",") 
                || txtLogin.Text.Contains(".") || txtLogin.Text.Contains("?") 
                || txtLogin.Text.Contains("!") || txtLogin.Text.Contains("$")
                || txtLogin.Text.Contains("#") || txtLogin.Text.Contains("!")
                || txtLogin.Text.Contains("~")
                )
                {
                    throw new Exception("O título da empresa é inválido! Não pode conter caracteres especiais!");
                }

                // This is parsed from the same text as cnpj1, so it holds the same value.
                double cnpj = double.Parse(ut.RemoveCharacters(txtCNPJ.Text));



                // Any count other than zero, including a negative return, blocks sign-up.
                int verifica = SLDSession.ExecuteScalar("select count(*) from empresas where cnpj = @arg1", cnpj);
                if(verifica < 0 || verifica >0){
                    throw new Exception("Já existe este cnpj em nossas bases. Recupere senha caso não consiga acessar!");
                }

                verifica = SLDSession.ExecuteScalar("select count(*) from empresas where email = @arg1", txtEmail.Text);
                if (verifica < 0 || verifica >0)
                {
                    throw new Exception("Já existe este email em nossas bases. Recupere senha caso não consiga acessar!");
                }

                // The email is checked against both companies and users, so an address already
                // used by either cannot register again.
                verifica = SLDSession.ExecuteScalar("select count(*) from usuarios where email = @arg1", txtEmail.Text);
                if (verifica < 0 || verifica >0)
                {
                    throw new Exception("Já existe este email em nossas bases. Recupere senha caso não consiga acessar!");
                }


                verifica = SLDSession.ExecuteScalar("select count(*) from usuarios where login = @arg1", "admin@"+ txtLogin.Text);
                if (verifica < 0 || verifica > 0)
                {
                    throw new Exception("Já existe este título de empresa em nossas bases. Utilize um título diferente!");
                }




                // The company starts as Inativo and is due in 7 days. Both the fantasy name and
                // the domain take the title exactly as typed.
                Empresas empresa = new Empresas(SLDSession);
                empresa.Cidade = txtCidade.Text;
                empresa.CNPJ = cnpj;
                empresa.NomeFantasia = txtLogin.Text;
                empresa.Dominio = txtLogin.Text;
                empresa.Disabled = PublishStatus.Inativo;
                empresa.Email = (Email)txtEmail.Text;
                empresa.RazaoSocial = txtRazaoSocial.Text;
                empresa.Telefone1 = (Telefone)txtTelefone1.Text;
                // The key is the session id followed by the current tick count. For example, SSID
                // "S1" with ticks 123 gives "S1123", and the emailed link carries this key.
                empresa.ActivationKey = SLDSession.SSID + DateTime.Now.Ticks.ToString();                
                empresa.Master = 2;
                empresa.UF = ddlUF.SelectedValue;
                empresa.Vendedor = "GALRIVEX";
                empresa.Plano = int.Parse(ddlPlano.SelectedValue);
                empresa.Vencimento = DateTime.Now.AddDays(7);
                // Insert returns the new company id; only a positive value is treated as success.
                int emp = empresa.Insert();
                if (emp > 0)
                {
                    Usuarios ul = new Usuarios(SLDSession);
                    ul.Disabled = PublishStatus.Inativo;
                    ul.Email = (Email)txtEmail.Text;
                    ul.Empresa = emp;
                    // Maps the plan to the admin's user limit and GPOID. For example, plan 5 gives
                    // 10 users with GPOID 1, and plan 13 gives 10 users with GPOID 5. Plans not
                    // listed, such as 3, 8, 9 or anything above 17, leave both values as the new
                    // Usuarios object had them.
                    if (empresa.Plano == 1)
                    {
                        ul.LimiteUsuarios = 5;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 2)
                    {
                        ul.LimiteUsuarios = 5;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 4)
                    {
                        ul.LimiteUsuarios = 5;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 5)
                    {
                        ul.LimiteUsuarios = 10;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 6)
                    {
                        ul.LimiteUsuarios = 10;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 7)
                    {
                        ul.LimiteUsuarios = 20;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 10)
                    {
                        ul.LimiteUsuarios = 1;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 11)
                    {
                        ul.LimiteUsuarios = 3;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 12)
                    {
                        ul.LimiteUsuarios = 5;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 13)
                    {
                        ul.LimiteUsuarios = 10;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 14)
                    {
                        ul.LimiteUsuarios = 20;
                        ul.GPOID = 5;
                    }
                    else if (empresa.Plano == 15)
                    {
                        ul.LimiteUsuarios = 5;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 16)
                    {
                        ul.LimiteUsuarios = 10;
                        ul.GPOID = 1;
                    }
                    else if (empresa.Plano == 17)
                    {
                        ul.LimiteUsuarios = 20;
                        ul.GPOID = 1;
                    }

                    ul.Login = "admin@" + txtLogin.Text.Trim();
                    ul.Master = 2;
                    ul.Nome = "Administrador de sistemas " + txtLogin.Text;
                    // The password is taken trimmed, matching the length and equality checks
                    // above.
                    ul.Password = txtSenha.Text.Trim();
                    int userid = ul.Insert();

                    // The user was created, so the activation email is composed. Both rows stay
                    // inactive until the emailed key is used.
                    if(userid > 0){

                    string html = "<p>Prezado(a) <b>" + empresa.RazaoSocial + "</b></p>";
                    html += "<p></p>";
                    html += "<p>O login admin@" + txtLogin.Text + " foi criado com sucesso no sistema MaisCadastros, no dia/hora " + DateTime.Now + "</p> \r\n";
                    html += "<p>Prorém, para confirmarmos que este cadastro não foi criado sem o seu concentimento, este mesmo deve ser confirmado!</p> \r\n";
                    html += "<p></p>";
                    html += "<p>Se você mesmo que criou este acesso, clique no link abaixo. Caso contrário, ignore este email!</p>";
                    html += "<p>http://www.portal.example/activating.aspx?ssid=" + empresa.ActivationKey + "</p>";
                    html += "<p></p>";

                    Email e1 = (Email)txtEmail.Text;
                    // Send reports success as a bool. Only then is a redirect target set, carrying
                    // the company's email in the query string.
                    if (e1.Send("[Ativação de conta MaisCadastros]", html))
                    {
                        u = "activating.aspx?email=" + (string)empresa.Email;
                    }
                    else
                    {
                        // If the email cannot be sent, the user row is removed before the company
                        // row, the reverse of the insert order, so the same CNPJ, email and title
                        // can be submitted again.
                        SLDSession.ExecuteNonQuery("delete from usuarios where id = @arg1", userid);
                        SLDSession.ExecuteNonQuery("delete from empresas where id = @arg1", emp);
                        throw new Exception("Falha ao enviar email. Verifique as informações e tente novamente!");
                    }
                    }
                    else
                    {
                        // The user insert failed, so the company row is removed; otherwise its
                        // CNPJ and email would block a retry.
                        SLDSession.ExecuteNonQuery("delete from empresas where id = @arg1", emp);
                        throw new Exception("Ocorreu alguma falha que evitou o seu cadastro de usuário. Verifique os dados e tente novamente!");
                    }

                  
                }
                else
                {
                    throw new Exception("Ocorreu alguma falha que evitou o seu cadastro. Verifique os dados e tente novamente!");
                }
            }
            catch (Exception err)
            {
                // Every validation and database failure ends here. u stays empty, so the page
                // re-renders showing the message.
                ltr.Text = err.Message;
            }
                // The redirect sits outside the try, because Response.Redirect ends the request by
                // throwing ThreadAbortException, and the catch above would otherwise intercept it.
                if (u != "")
                { 
                    Response.Redirect(u);
                }
            
        }
    }
}
