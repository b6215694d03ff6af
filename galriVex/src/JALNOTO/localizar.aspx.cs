/*
 * Search results page for a CPF or matricula passed in the pesquisa query string. A valid CPF not
 * yet consulted is first looked up through Consultas.ConsultaVelozCad. A Consultas object is then
 * built for the term, and its Matriculas and CPFs matches are merged without duplicates into the
 * per-request registros list bound to the dgvMais grid. Clicking View on a row redirects to
 * clientescad.aspx with that row's CPF, matricula and convenio.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using galriVex.Veloz.Framework;
using galriVex.Framework.Business;
using System.Collections.Generic;
using galriVex.JALNOTO.Framework;

namespace galriVex.JALNOTO
{
    public partial class localizar : System.Web.UI.Page
    {
        /// <summary>
        /// Rows for the grid; each request's page instance starts with an empty list, and ADD is
        /// the only method that adds to it.
        /// </summary>
        List<galriVex.JALNOTO.Framework.Registro> registros = new List<galriVex.JALNOTO.Framework.Registro>();

        public galriVex.Veloz.Framework.Session SLDSession
        {
            get
            {
                if ((galriVex.Veloz.Framework.Session)Session["session"] == null)
                {
                    Session["session"] = Global.GetSession(Session, Response);
                }

                galriVex.Veloz.Framework.Session session = (galriVex.Veloz.Framework.Session)Session["session"];
                // When the session is not active, localizar.aspx is recorded as the last page
                // through Global.SetUltimaPagina before the session is returned.
                if (!session.Active)
                    Global.SetUltimaPagina(Session, "localizar.aspx");

                return session;
            }
            set
            {
                Session["session"] = value;
            }
        }

        bool Pesquisa(string pesquisa)
        {
            // The term is converted to a CPF whatever it holds; only a term whose CPF is valid and
            // not already consulted triggers the extra ConsultaVelozCad lookup.
            CPF cpf = (CPF)pesquisa;
            if (cpf.Valid && !Consultas.AlreadConsulted(cpf, SLDSession))
            { 
                Consultas.ConsultaVelozCad(cpf, SLDSession);
            }

            // Matriculas results are added before CPFs, so when both contain the same CPF and
            // matricula pair, the row from Matriculas is the one kept.
            Consultas consultas = new Consultas(pesquisa, SLDSession);

            if (consultas.Matriculas.Count > 0)
            {
                foreach (galriVex.JALNOTO.Framework.Registro r in consultas.Matriculas)
                {
                    ADD(r.CPF, r.Matricula, r.Nome, r.Orgao);
                }
            }

            if (consultas.CPFs.Count > 0)
            {
                foreach (galriVex.JALNOTO.Framework.Registro r in consultas.CPFs)
                {
                    ADD(r.CPF, r.Matricula, r.Nome, r.Orgao);
                }
            }

            
            if (consultas.Empresas.Count > 0)
            {
                foreach (galriVex.JALNOTO.Framework.Registro r in consultas.Empresas)
                {
                      
                }
            }

            if (consultas.Usuarios.Count > 0)
            {
                foreach (galriVex.JALNOTO.Framework.Registro r in consultas.Usuarios)
                {
                     
                }
            }

            // The grid is bound even when nothing matched, giving an empty grid; the return value
            // is true when at least one row was added.
            dgvMais.DataSource = registros.ToArray();
            dgvMais.DataBind();

            return (registros != null && registros.Count > 0);
        }

        /// <summary>
        /// Adds a row unless one with the same CPF value and matricula value is already in
        /// registros. For example, one CPF with two matriculas gives two rows, while the same pair
        /// found twice gives one. The convenio argument is cast through int to Convenios.
        /// </summary>
        void ADD(object cpf, object matricula, object nome, object convenio)
        {
            bool jatem = false;
            foreach (galriVex.JALNOTO.Framework.Registro r in registros)
            {
                if (r.CPF.Value == ((galriVex.JALNOTO.Framework.CPF)cpf.ToString()).Value &&
                    r.Matricula.Value == ((galriVex.JALNOTO.Framework.Matricula)matricula.ToString()).Value)
                {
                    jatem = true; return;
                }
            }

            if (!jatem)
            {
                galriVex.JALNOTO.Framework.Registro r = new galriVex.JALNOTO.Framework.Registro();

                r.CPF = (galriVex.JALNOTO.Framework.CPF)cpf.ToString();
                r.Matricula = (galriVex.JALNOTO.Framework.Matricula)matricula.ToString();
                r.Nome = nome.ToString();
                r.Orgao = (Convenios)(int)convenio;
                registros.Add(r);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Global.GetFromCookie(SLDSession, Response, Request);

            // The search runs only on the first GET, not on postbacks such as the grid's row
            // commands.
            if (!IsPostBack)
            {
                if (this.Page.Request["pesquisa"] != null && this.Page.Request["pesquisa"] != "")
                {
                    Pesquisa(this.Page.Request["pesquisa"].ToString());
                }
            }
        }

        protected void dgvMais_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Convert the row index stored in the CommandArgument property to an Integer.
                int index = Convert.ToInt32(e.CommandArgument);

                // Retrieve the row that contains the button clicked  
                // by the user from the Rows collection.
                GridViewRow row = dgvMais.Rows[index];

                // Reads the key fields back from the rendered cells, so this depends on CPF,
                // matricula and convenio sitting in columns 1, 2 and 4 of the grid; the convenio
                // cell must hold text that Enum.Parse accepts for Convenios.
                CPF cpf = (CPF)row.Cells[1].Text;
                Matricula matricula = (Matricula)row.Cells[2].Text;
                Convenios convenio = (Convenios)Enum.Parse(typeof(Convenios), row.Cells[4].Text);

                if (e.CommandName == "View")
                {
                    // Passing false to Redirect lets the request finish instead of ending it at
                    // this call.
                    Response.Redirect("clientescad.aspx?object=clientes&op=view&cpf=" + cpf.Value + "&matricula=" + matricula.Value+"&origem=mais&convenio=" + (int)convenio, false);
                }
            }
            catch (Exception Erro)
            {
                // Any failure, such as a bad index or an unparsable cell, is reported through
                // Global.DisparaErro instead of propagating.
                Global.DisparaErro(Erro, SLDSession, Session, Request, this);
            }

        }
    }
}
