/*
 * Describes a client appointment record as a BaseClass subclass whose attributes give its table
 * and, for each property, the column name, field type and size; the session constructor
 * initializes through the session and then sets defaults: an empty matricula, the current time and
 * a zero CPF.
 */
#region

using System;
using galriVex.JALNOTO.Framework;
using galriVex.Veloz.Framework;

#endregion

namespace galriVex.Framework.Business
{
    [DBTableClass("clientesagendamentos")]
    public class Agendamentos : BaseClass
    {
        public Agendamentos()
        {
        }

        /// <summary>
        /// Atendido, Empresa and Owner are not assigned here, so they start at the int default of
        /// 0.
        /// </summary>
        public Agendamentos(Session session) : base(session)
        {
            Inicialize(session);
            Matricula = "";
            Agendamento = DateTime.Now;
            CPF = (CPF)0L;
        }

        [DBColumnProperty("cpf", DBFieldTypes.dbBigint, 0, false, false)]
        public CPF CPF { get; set; }

        [DBColumnProperty("matricula", DBFieldTypes.dbVarChar, 20, false, false)]
        public string Matricula { get; set; }

        [DBColumnProperty("agendamento", DBFieldTypes.dbdatetime, 20, false, false)]
        public DateTime Agendamento { get; set; }

        [DBColumnProperty("atendido", DBFieldTypes.dbInt, 0, false, false)]
        public int Atendido { get; set; }

        [DBColumnProperty("empresa", DBFieldTypes.dbInt, 0, false, false)]
        public int Empresa { get; set; }

        [DBColumnProperty("owner", DBFieldTypes.dbInt, 0, false, false)]
        public int Owner { get; set; }
    }
}
