/*
 * Helpers for numbers held as text: RemoveCharacters strips currency symbols, separators and
 * spaces while keeping a single leading minus, Parse turns that result into a double, and FillLeft
 * pads a value on the left to a fixed width.
 */
using System;
using System.Linq;
using System.Web;

namespace galriVex
{
    [Serializable]
    public class Util
    {
        public string RemoveCharacters(string numero)
        {
            bool isNegative = false;
            numero = numero.Trim();
            numero = numero.Replace("R$","").Replace("$", "");
            numero = numero.Replace("/", "").Replace("\\", "").Replace(".", "").Replace(",", "").Replace("(", "").Replace(")", "").Replace(" ", "").Trim();

            // A lone "-" keeps no sign and becomes empty. "R$ -1.234,56" becomes "-123456",
            // because decimal separators are removed too.
            if (numero.Length > 1 && numero.Substring(0, 1) == "-")
            {
                isNegative = true;
            }

            numero = numero.Replace("-", "");
            
            if (isNegative)
            {
                numero = "-" + numero;
            }

            return numero;
        }
        public double Parse(string value)
        {
            string valueFixed = RemoveCharacters(value);
            // The "0" prefix lets an empty result parse as 0.
            if (valueFixed.Contains("-"))
                return double.Parse(valueFixed);
            else
                return double.Parse("0" + valueFixed);
        }

        public string FillLeft(string character, int lenght, string valuetofill)
        {
            string retorno = "";
            for (int i = 0; i < lenght; i++)
            {
                retorno += character.ToString();
            }

            retorno += valuetofill.Replace(" ", "");
            // FillLeft("0", 5, "42") yields "00042"; a value longer than the width keeps only its
            // rightmost characters.
            return retorno.Substring(retorno.Length - lenght, lenght);
        }
        public string FillLeft(string character, int lenght, int valuetofill)
        {
            return FillLeft(character, lenght, valuetofill.ToString());
        }
    }
}
