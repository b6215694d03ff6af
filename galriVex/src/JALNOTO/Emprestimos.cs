/*
 * Plain holder of loan fields (a status code, bank code and name, plan, a start value and an
 * installment amount) with no behaviour of its own; the constructor sets nothing.
 */
using galriVex.JALNOTO.Framework;

using MySql.Data.MySqlClient;
using galriVex.Veloz.Framework;


namespace galriVex.JALNOTO {
    public class Emprestimos
    {

        public int SituacaoEmpr { get; set; }
        public string CodigoBanco { get; set; }
        public string Plano { get; set; }
        public Prazo Inicio { get; set; }
        public real Parcela { get; set; }
        public string Banco { get; set; }
       
        public Emprestimos()
        {

        }
    }
}
