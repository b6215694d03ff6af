/*
 * Models one payment line with a name, an instalment value held as text, a Prazo term and a
 * coefficient, and derives a balance and a purchase amount as formatted strings. Saldo is 75% of
 * the value times the pending instalments reported by Prazo. Compra divides the value by the
 * coefficient and subtracts that Saldo. Both getters recompute on every read and only store the
 * result in their backing fields. On bad input they return "-", "S.Coef" or "" instead of
 * throwing.
 */
using System;

using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO.Framework
{
    public class Pagamentos
    {
        private string _saldo = "";
        private string _compra = "";

        /// <summary>
        /// Restantes is taken from Prazo.GetPendentes() and clamped to zero, so a negative pending
        /// count is stored as 0.
        /// </summary>
        public Pagamentos(string Nome, string Valor, string prazo, string Coeficiente, int plano)
        {
            this.Nome = Nome;
            this.Valor = Valor;
            this.Prazo = (Prazo)prazo;
            this.Coeficiente = Coeficiente;
            this.Plano = plano;
            this.Restantes = this.Prazo.GetPendentes();

            if (Restantes < 0)
                Restantes = 0;
        }

        /// <summary>
        /// The shorter constructors fix Plano at 60 and Coeficiente at "0". Restantes is not
        /// computed here and keeps its default of 0.
        /// </summary>
        public Pagamentos(string banco, string valor, string prazo)
        {
            this.Nome = banco;
            this.Valor = valor;
            this.Prazo = (Prazo)prazo;
            this.Plano = 60;
            this.Coeficiente = "0";
        }

        public Pagamentos(string banco, string valor, Prazo prazo)
        {
            this.Nome = banco;
            this.Valor = valor;
            this.Prazo = prazo;
            this.Plano = 60;
            this.Coeficiente = "0";
        }

        public string Coeficiente
        {
            get;
            set;
        }

        public string Nome
        {
            get;
            set;
        }

        public string Valor
        {
            get;
            set;
        }

        public Prazo Prazo
        {
            get;
            set;
        }

        public int Restantes
        {
            get;
            set;
        }

        public int Plano
        {
            get;
            set;
        }

        public string Saldo
        {
            get
            {
                try
                {
                    real value = new real(this.Valor);
                    // Example: Valor 100 with 10 pending instalments gives 10 × 100 × 0.75 = 750.
                    real saldo = new real(this.Prazo.GetPendentes() * (double)value * .75);

                    // A negative product, from a negative pending count or value, is shown as "-"
                    // rather than as a negative amount.
                    if ((double)saldo < 0)
                        this._saldo = "-";
                    else this._saldo = (string)saldo;
                }
                catch (Exception)
                {
                    // Parsing failures give an empty string without being reported, unlike in
                    // Compra.
                    this._saldo = "";
                }
                return this._saldo;
            }
        }

        public string Compra
        {
            get
            {
                try
                {
                    real value = new real(this.Valor);
                    // Reading Saldo here recomputes it. A "-" balance makes Compra "-" too;
                    // otherwise the balance string is parsed back into a real for the subtraction.
                    if (this.Saldo != "-")
                    {
                        real saldo = new real(this.Saldo);
                        coeficiente coeficiente = new coeficiente(this.Coeficiente);
                        if ((double)coeficiente > 0)
                        {
                            // Example: Valor 100, coefficient 0.05 and Saldo 750 give 2000 − 750 =
                            // 1250. A result below zero is clamped to 0.
                            double result = (double)value / (double)coeficiente;
                            result -= (double)saldo;
                            if (result < 0) result = 0;
                            this._compra = (string)new real(result);
                        }
                        else
                            this._compra = "S.Coef";
                    }
                    else
                        this._compra = "-";
                }
                catch (Exception ex)
                {
                    Global.DisparaErro(ex, null, null, null, this);
                    this._compra = "";
                }
                return this._compra;
            }
        }

        /// <summary>
        /// Banco is separate from Nome, and no constructor sets it.
        /// </summary>
        public string Banco
        {
            get;
            set;
        }

    }
}
