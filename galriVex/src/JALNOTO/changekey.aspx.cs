/*
 * Password-change page. On click it takes the user id from the query string and requires the two
 * password boxes to match and to have at least six characters after trimming. It then opens that
 * user record, sets the new password and saves it, reporting each outcome in ltr.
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
    public partial class changekey : System.Web.UI.Page    
    {

        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {

                if (Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session sld = (galriVex.Veloz.Framework.Session)Session["session"];
                // When the session is not active, a return page on usuarioscad.aspx is recorded,
                // carrying the id, op and object query values.
                if (!sld.Active)
                {
                    Global.SetUltimaPagina(Session, "usuarioscad.aspx?id=" + Request["id"] + "&op=" + Request["op"] + "&object=" + Request["object"]);                    
                }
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

        protected void btnTrocarSenha_Click(object sender, EventArgs e)
        {
            int id = 0;
            if (Request["id"] != null)
            {
                // Prefixing "0" lets a blank id parse: "" becomes "0", which parses as 0, and "12"
                // becomes "012", which parses as 12. Non-digit text still throws.
                id = int.Parse("0" + Request["id"]);
            }
            if (txtSenha.Text.Trim() != txtConfirmarSenha.Text.Trim())
            {
                ltr.Text = "Senhas não conferem";
                return;
            }
            if (txtSenha.Text.Trim().Length < 6)
            {
                ltr.Text = "Senha tem que ter 6 ou mais caracteres";
                return;
            }
            Usuarios u = new Usuarios(SLDSession);
            u.Open(id);
            // The checks above use trimmed text, but the value assigned here is exactly as typed,
            // surrounding spaces included.
            u.Password = txtSenha.Text;
            u.Save();

            ltr.Text = "Senha alterada";
        }
    }
}
