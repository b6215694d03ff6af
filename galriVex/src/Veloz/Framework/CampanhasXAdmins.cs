/*
 * Maps the CampanhasXAdmins link table, where each row pairs a usuario id with a campanha id,
 * through the DBTableClass and DBColumnProperty attributes on a BaseClass subclass. Its methods
 * list the campaigns linked to a user or the users linked to a campaign, opening each linked
 * record in turn. They also delete every link for a given user or campaign.
 */
using System.Collections.Generic;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("CampanhasXAdmins")]
    public class CampanhasXAdmins : BaseClass
    {
        public CampanhasXAdmins() { }

        /// <summary>
        /// The list methods build their query objects with this constructor so those objects carry
        /// the session; both ids start at zero.
        /// </summary>
        public CampanhasXAdmins(Session session)
        {
            this.Session = session;
            Campanha = 0;
            Usuario = 0;
        }

        [DBColumnProperty("usuario", DBFieldTypes.dbInt, 0, false, false)]
        public int Usuario { get; set; }

        [DBColumnProperty("campanha", DBFieldTypes.dbInt, 0, false, false)]
        public int Campanha { get; set; }

        public List<Campanhas> ListCampanhas(int usuario)
        {
            List<Campanhas> retval = new List<Campanhas>();
            CampanhasXAdmins pv = new CampanhasXAdmins(Session);
            // A null result from Itens is treated as no links and gives an empty list.
            object[] itens = pv.Itens("usuario  = @arg1 ", usuario);

            if (itens != null)
            {
                foreach (CampanhasXAdmins cs in itens)
                {
                    Campanhas c = new Campanhas(Session);
                    // Each link row costs one Open call on a new Campanhas object.
                    c.Open(cs.Campanha);
                    retval.Add(c);
                }
            }

            return retval;
        }

        public void DeleteFromUsuario(int usuario)
        {
            // Removes every link row for the user in one statement; the user and campaign records
            // themselves are left alone.
            Session.ExecuteNonQuery("delete from  CampanhasXAdmins where usuario = @arg1", usuario);
        }

        public void DeleteFromCampanha(int campanha)
        {
            Session.ExecuteNonQuery("delete from  CampanhasXAdmins where campanha = @arg1 ", campanha);
        }

        public Framework.Usuarios[] ListUsuarios(int campanha)
        {
            List<Framework.Usuarios> usuarios = new List<Framework.Usuarios>();
            CampanhasXAdmins pv = new CampanhasXAdmins(Session);

            foreach (CampanhasXAdmins cs in pv.Itens("campanha = @arg1", campanha))
            {
                Framework.Usuarios u = new Framework.Usuarios(Session);
                // Each link row opens one Usuarios record, and the collected users are returned as
                // an array.
                u.Open(cs.Usuario);
                usuarios.Add(u);
            }

            return usuarios.ToArray();
        }
    }
}
