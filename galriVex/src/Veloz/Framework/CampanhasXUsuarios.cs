/*
 * Maps rows of the campanhasxusers link table, each pairing a user id with a campaign id, through
 * the BaseClass attribute mapping. The list methods fetch matching link rows with Itens and then
 * open each linked Campanhas or Usuarios by id, which costs one query per row. The delete methods
 * remove every link row for one user or one campaign.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
namespace galriVex.Veloz.Framework
{
    [DBTableClass("campanhasxusers")]
    public class CampanhasXUsuarios : BaseClass
    {
        #region Constructors

        public CampanhasXUsuarios()
        {
           
        }
        /// <summary>
        /// Binds the session and zeroes both ids, so an unfilled link row holds 0 and 0.
        /// </summary>
        public CampanhasXUsuarios(Session session)
        {
            this.Session = session;
            this.Campanha = 0;
            this.Usuario = 0;
        }
        #endregion

        [DBColumnProperty("usuario", DBFieldTypes.dbInt, 0, false, false)]
        public int Usuario { get; set; }
        [DBColumnProperty("campanha", DBFieldTypes.dbInt, 0, false, false)]
        public int Campanha { get; set; }


        /// <summary>
        /// Returns an empty list when Itens returns null. Each link row becomes one opened
        /// campaign, so duplicate link rows produce duplicate entries.
        /// </summary>
        public List<Campanhas> ListCampanhas(int usuario)
        {
            List<Campanhas> lista = new List<Campanhas>();
            CampanhasXUsuarios aux = new CampanhasXUsuarios(Session);
            object[] itens = aux.Itens("usuario  = @arg1 ", usuario);
            if (itens != null)
            {
                foreach (CampanhasXUsuarios itemX in itens)
                {
                    Campanhas camp = new Campanhas(Session);
                    camp.Open(itemX.Campanha);
                    lista.Add(camp);
                }
            }
            return lista;
        }

        public void DeleteFromUsuario(int usuario)
        {
            Session.ExecuteNonQuery("delete from  campanhasxusers where usuario = @arg1", usuario);
        }

        public void DeleteFromCampanha(int campanha)
        {
            Session.ExecuteNonQuery("delete from  campanhasxusers where campanha = @arg1 ", campanha);
        }


        /// <summary>
        /// Opens one Usuarios per link row for the campaign and returns them in the order Itens
        /// yields them.
        /// </summary>
        public Usuarios[] ListUsuarios(int campanha)
        {
            List<Usuarios> lista = new List<Usuarios>();
            CampanhasXUsuarios aux = new CampanhasXUsuarios(Session);
            foreach (CampanhasXUsuarios userCamp in aux.Itens("campanha = @arg1", campanha))
            {
                Usuarios usuario = new Usuarios(Session);
                usuario.Open(userCamp.Usuario);
                lista.Add(usuario);
            }
            return lista.ToArray();
            
        }

        
    }
}
