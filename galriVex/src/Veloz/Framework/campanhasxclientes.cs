/*
 * Maps the campanhasxclientes table, where each row links a campaign, a client CPF and a user and
 * carries an atendido flag. Methods query link rows through Itens on the object's Session, then
 * open each referenced Campanhas or Clientes. Other methods delete links by client or by campaign.
 * Clients are opened through a separate session: SessionCustomers in ListClientes and the caller's
 * sessioncad in the other two client methods.
 */
using System.Collections.Generic;


using galriVex.Veloz.Framework;

using galriVex.Veloz;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("campanhasxclientes")]

    public class campanhasxclientes : BaseClass
    {
        public campanhasxclientes()
        {

        }

        /// <summary>
        /// Sets the Session that every query and delete method here goes through. Campanha and
        /// ClienteCPF start at 0.
        /// </summary>
        public campanhasxclientes(Session session)
        {
            this.Session = session;
            Campanha = 0;
            ClienteCPF = 0;
        }

        [DBColumnProperty("usuarioid", DBFieldTypes.dbInt, 0, false, false)]
        public int UsuarioID
        {
            get;
            set;
        }

        /// <summary>
        /// The CPF is held as a double while its column is typed bigint, and that same double is
        /// passed as the query argument.
        /// </summary>
        [DBColumnProperty("clientecpf", DBFieldTypes.dbBigint, 0, false, false)]
        public double ClienteCPF
        {
            get;
            set;
        }

        [DBColumnProperty("campanha", DBFieldTypes.dbInt, 0, false, false)]
        public int Campanha
        {
            get;
            set;
        }

        [DBColumnProperty("atendido", DBFieldTypes.dbInt, 0, false, false)]
        public int Atendido
        {
            get;
            set;
        }

        public List<Campanhas> ListCampanhas(double ClienteCPF)
        {
            List<Campanhas> lcampanhas = new List<Campanhas>();

            // A null result from Itens yields an empty list. Each matching link opens one
            // Campanhas by id, so duplicate links produce repeated entries.
            var itens = new campanhasxclientes(Session).Itens("clientecpf  = @arg1 ", ClienteCPF);
            if (itens != null)
            {
                foreach (campanhasxclientes cu in itens)
                {
                    Campanhas campanhas = new Campanhas(Session);
                    campanhas.Open(cu.Campanha);
                    lcampanhas.Add(campanhas);
                }
            }

            return lcampanhas;

        }

        public void DeleteFromCliente(double ClienteCPF)
        {
            Session.ExecuteNonQuery("delete from  campanhasxclientes where clientecpf = @arg1", ClienteCPF);
        }

        public void DeleteFromCampanha(int campanha)
        {
            Session.ExecuteNonQuery("delete from  campanhasxclientes where campanha = @arg1 ", campanha);
        }

        public Clientes[] ListClientes(int campanha, int usuarioid)
        {
            List<Clientes> lclientes = new List<Clientes>();

            // Clients are opened by CPF through the static SessionCustomers session, not through
            // this object's Session.
            foreach (campanhasxclientes ca in new campanhasxclientes(Session).Itens("campanha = @arg1 and usuarioid = @arg2", campanha, usuarioid))
            {
                Clientes c = new Clientes(galriVex.Veloz.Framework.Session.SessionCustomers);
                c.OpenCPF(ca.ClienteCPF);
                lclientes.Add(c);
            }
            return lclientes.ToArray();
        }

        public Clientes[] ListClientesNaoAtendidos(int campanha, int usuarioid, Session sessioncad)
        {
            List<Clientes> lclientes = new List<Clientes>();

            foreach (campanhasxclientes ca in new campanhasxclientes(Session).Itens("campanha = @arg1 and usuarioid = @arg2 and atendido = 0", campanha, usuarioid))
            {
                Clientes c = new Clientes(sessioncad);
                c.OpenCPF(ca.ClienteCPF);
                lclientes.Add(c);
            }
            return lclientes.ToArray();
        }

        public Clientes[] GetLastClientesNaoAtendidos(int campanha, int usuarioid, Session sessioncad)
        {
            List<Clientes> lclientes = new List<Clientes>();

            // Takes at most one unattended link. If its CPF opens no client (ID not above 0),
            // every link for that CPF is deleted in all campaigns, and the method calls itself to
            // try the next link. It returns either one client or an empty array.
            foreach (campanhasxclientes ca in new campanhasxclientes(Session).Itens("campanha = @arg1 and usuarioid = @arg2 and atendido = 0 limit 1", campanha, usuarioid))
            {
                Clientes c = new Clientes(sessioncad);
                c.OpenCPF(ca.ClienteCPF);
                if (c.ID > 0)
                {
                    lclientes.Add(c);
                }
                else
                {
                    Session.ExecuteNonQuery("delete from campanhasxclientes where clienteCPF = @arg1", ca.ClienteCPF);
                   return GetLastClientesNaoAtendidos(campanha, usuarioid, sessioncad);
                }
            }
            return lclientes.ToArray();
        }
    }
}
