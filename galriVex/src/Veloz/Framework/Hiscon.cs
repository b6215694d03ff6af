/*
 * Groups an Emprestimos sequence with a separate EmprestimosAtuais list; both properties stay null
 * until assigned.
 */
using System.Collections.Generic;
using System.Web;
using galriVex.JALNOTO;

namespace galriVex.Veloz.Framework
{
    public class Hiscon
    {
        public IEnumerable<Emprestimos> Emprestimos { get; set; }
        public List<Emprestimos> EmprestimosAtuais { get; set; }
    }
}
