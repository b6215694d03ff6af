using System.Collections.Generic;
using galriVex.Veloz.Framework.DataLayer;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("matriculas")]
    public class Matriculas : DataClass
    {
        private List<Holerites> holerites = new List<Holerites>();

        public Matriculas()
        { }
        /// <summary>
        /// Construtor para uso da classe
        /// </summary>
        /// <param name="session">Sessão;</param>
        public Matriculas(Session session)
            : base(session)
        {
            Inicialize(session);
            this.Valor = "";
        }

        /// <summary>
        /// Identificador numerico da matricula
        /// </summary>
        [DBColumnProperty("valor", DBFieldTypes.dbVarChar, 20, false, false)]
        public string Valor { get; set; }

        /// <summary>
        /// CPF do cliente ao qual a matrícula pertence
        /// </summary>
        [DBColumnProperty("clienteCPF", DBFieldTypes.dbBigint, 0, false, false)]
        public double ClienteCPF { get; set; }

        /// <summary>
        /// Convenio ao qual a matricula esta cadastrada
        /// </summary>
        [DBColumnProperty("convenio", DBFieldTypes.dbInt, 0, false, false)]
        public Convenios Convenio { get; set; }

        /// <summary>
        /// Especie do convenio ao qual a matricula esta cadastrada
        /// </summary>
        [DBColumnProperty("especie", DBFieldTypes.dbVarChar, 50, false, false)]
        public string Especie { get; set; }

        /// <summary>
        /// Lista de matrículas do cliente informado
        /// </summary>
        /// <param name="CPF">CPF do cliente</param>
        /// <returns>Lista de matrículas do cliente informado</returns>
        public Matriculas[] Itens(double CPF, string Matricula)
        {
            // retorna itens
            return this.Itens(this.GetType(),
                "clienteCPF = @arg1 and valor = @arg2",
                CPF, Matricula);
        }

        public Matriculas[] Itens(double CPF)
        {
            // retorna itens
            return this.Itens(this.GetType(),
                "clienteCPF = @arg1",
                CPF);
        }

        public Matriculas[] Itens(string Matricula)
        {
            // retorna itens
            return this.Itens(this.GetType(),
                "valor = @arg1",
                Matricula);
        }

        /// <summary>
        /// Retorna a lista de matrículas
        /// </summary>
        /// <param name="conditional"></param>
        /// <param name="conditionalparans"></param>
        /// <returns></returns>
        public Matriculas[] Itens(string conditional, params object[] conditionalparans)
        {
            // Retorna
            return this.Itens(this.GetType(), conditional, conditionalparans);
        }

        /// <summary>
        /// Retorna a lista de matrículas
        /// </summary>
        /// <param name="objecttype"></param>
        /// <param name="conditional"></param>
        /// <param name="conditionalparans"></param>
        /// <returns></returns>
        public Matriculas[] Itens(System.Type objecttype, string conditional, params object[] conditionalparans)
        {
            // Retorna
            object[] objs = this.SelectWhere(objecttype, 0, conditional, conditionalparans);

            List<Matriculas> itens = new List<Matriculas>();
            foreach (Matriculas mat in objs)
            {
                mat.Inicialize(this.Session);
                itens.Add(mat);
            }
            return itens.ToArray();
        }

        /// <summary>
        /// Retorna a lista de holerites da matricula
        /// </summary>
        /// 
        public List<Holerites> Horelerites
        {
            get
            {
                if (this.holerites == null || this.holerites.Count <= 0)
                {
                    Holerites holeriteFind = new Holerites(this.Session);
                    this.holerites = new List<Holerites>(holeriteFind.Itens(ClienteCPF, Valor));
                }
                return holerites;
            }
            set
            {
                this.holerites = value;
            }
        }

        /// <summary>
        /// Margem em valor para esta matricula
        /// </summary>
        public double Margem { get; set; }

        /// <summary>
        /// Rendimento por esta matricula
        /// </summary>
        public double Rendimentos { get; set; }
    }
}
