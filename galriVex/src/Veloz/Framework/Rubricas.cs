/*
 * Holds one item with type, period, registration, amount, term in months and last discount date.
 * From the term and that date it derives a start date and an estimated count of paid months.
 */
using System;
using System.Web;

namespace galriVex.Veloz.Framework
{
    public class Rubricas
    {
        /// <summary>
        /// Only Valor is set here, so the strings stay null and UltimoDesconto stays
        /// DateTime.MinValue, unlike in the other constructor.
        /// </summary>
        public Rubricas()
        {
            Valor = 0;
        }

        public Rubricas(Session session)
        {
            Descrição = "";
            Prazo = 0;
            Tipo = TipoDeRubrica.Desconto; /* default */
            UltimoDesconto = new DateTime(1900, 1, 1);
            Valor = 0;
            Codigo = "";
            Matricula = "";
        }

        public TipoDeRubrica Tipo { get; set; }
        public int Ano { get; set; }
        public int Mes { get; set; }
        public string Matricula { get; set; }
        public double ClienteCPF { get; set; }
        public string Descrição { get; set; }
        public string Codigo { get; set; }
        public real Valor { get; set; }
        public double DValor { get { return (Double)Valor; } }
        public int Prazo { get; set; }
        /// <summary>
        /// Steps back Prazo months from UltimoDesconto. With the MinValue date from the
        /// parameterless constructor and a positive Prazo, AddMonths throws and the current time is
        /// returned instead.
        /// </summary>
        public DateTime Inicio { get {
            DateTime i;
            try
            {
                i = UltimoDesconto.AddMonths(Prazo * -1);
            }
            catch (Exception)
            {
                i = DateTime.Now;
            }
            return i;
        } }
        /// <summary>
        /// Counts whole 30-day periods since Inicio, so 95 days gives 3. A zero or negative Prazo,
        /// or an Inicio under 30 days ago or in the future, yields 0.
        /// </summary>
        public int Pagas
        {
            get
            {
                if (Prazo > 0)
                {
                    TimeSpan dt = DateTime.Now - Inicio;
                    int pagas = (int)(dt.TotalDays / 30);
                    if (pagas > 0)
                    {
                        return pagas;
                    }
                }
                return 0;
            }
        }
        public DateTime UltimoDesconto { get; set; }
    }
}
