/*
 * Holds a loan's final-installment month as MMAA text, converts it to a date and counts the months
 * left until then.
 */
using System;

namespace galriVex.JALNOTO.Framework
{
    /// <summary>
    /// Mês/ano da última parcela de um empréstimo, no formato MMAA (o mesmo de dividas.prazo).
    /// </summary>
    public class Prazo
    {
        public Prazo(string valor)
        {
            // Null becomes "" and short values are zero-padded: "325" becomes "0325" and ""
            // becomes "0000". Longer values stay as they are.
            Value = (valor ?? "").Trim().PadLeft(4, '0');
        }

        public string Value { get; private set; }

        public DateTime Data
        {
            get
            {
                int mes, ano;
                // Any value that is not exactly four digits with a month from 1 to 12 yields
                // DateTime.MinValue. The year is 2000 plus the last two digits.
                if (Value.Length == 4 && int.TryParse(Value.Substring(0, 2), out mes) && int.TryParse(Value.Substring(2, 2), out ano) && mes >= 1 && mes <= 12)
                    return new DateTime(2000 + ano, mes, 1);
                return DateTime.MinValue;
            }
        }

        public int GetPendentes()
        {
            DateTime data = Data;
            // Counts calendar months from now to the prazo month. A prazo in month 3 of next year,
            // seen in month 10, gives 12 + 3 - 10 = 5, and a past month gives a negative count.
            return (data.Year - DateTime.Now.Year) * 12 + data.Month - DateTime.Now.Month;
        }

        public override string ToString()
        {
            return Value.Length == 4 ? Value.Substring(0, 2) + "/" + Value.Substring(2, 2) : Value;
        }

        public static explicit operator Prazo(string x)
        {
            return new Prazo(x);
        }
    }
}
