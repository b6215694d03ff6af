/*
 * Divides a value by a coefficient parsed from text and returns the formatted result, or a short
 * marker string when no amount can be computed.
 */
using System;

using galriVex.Veloz.Framework;
namespace galriVex.JALNOTO.Framework
{
    public class CalculadoraDeCrédito
    {
        public string GetNovo(real valor, string Coeficiente)
        {
            string Result = "";
            try
            {
                // A value of zero or less returns "-". A coefficient of zero or less returns
                // "S.Coef". For example, 1000 with coefficient 0.025 gives 40000.
                if (valor.value > 0)
                {
                    coeficiente coeficiente = new coeficiente(Coeficiente);
                    if ((double)coeficiente > 0)
                    {
                        double result = (double)valor / (double)coeficiente;
                        if (result < 0) result = 0;
                        Result = new real(result).ToString();
                    }
                    else
                        Result = "S.Coef";
                }
                else
                    Result = "-";
            }
            catch (Exception ex)
            {
                // Any failure, such as an unparseable coefficient, is reported through
                // Global.DisparaErro and yields an empty string.
                Global.DisparaErro(ex, null, null, null, this);
                Result = "";
            }
            return Result;
        }

    }
}
