namespace galriVex.JALNOTO.Framework
{
    using System;
    using galriVex.Interfaces;

    /// <summary>
    /// Classe para armazenar o CPF no formato Inteiro, para campos do DB
    /// </summary>
    [Serializable]
    public class CPF : Util, IDbNumeralType, IComparable
    {
        public CPF()
        {
        }
        #region Propriedades
        public double Value { get; private set; }
        /// <summary>
        /// Retorna o valor do conteudo sem o DV
        /// </summary>
        public int ValorUnico 
        {
            get 
            {
                // The last two digits are the check digits. 12345678909 gives ValorUnico 123456789
                // and DV 9, from "09".
                string strNum = this.Value.ToString();
                if (strNum.Length > 2)
                {
                    return int.Parse(strNum.Substring(0, (strNum.Length - 2)));
                }
                else 
                {
                    return 0;
                }
            } 
        }
        /// <summary>
        /// Retora o valor do DV, que consite sempre nos dois ultimos caracteres do Value
        /// </summary>
        public int DV 
        {
            get 
            {
                string strNum = this.Value.ToString();
                if (strNum.Length > 2)
                {
                    return int.Parse(strNum.Substring(strNum.Length - 2, 2));
                }
                else
                {
                    // With one or two digits, the whole value is the DV and ValorUnico is 0.
                    return (int)this.Value;
                }
            }
        }
        /// <summary>
        /// Retorna se o valor é válido. Testea o DV
        /// </summary>
        public bool Valid
        {
            // Validity is recomputed on every read, so it follows later SetValue calls.
            get {return IsValid(this);}
        }
        #endregion
        #region Construtores e conversões
        /// <summary>
        /// Retorna se o CPF é válido, conferindo os dígitos verificadores
        /// </summary>
        /// <param name="CPF"></param>
        public static bool IsValid(CPF CPF)
        {
            // Padding to 11 digits restores the leading zeros the double drops, so 1234567890
            // becomes "01234567890".
            string STR = CPF.Value.ToString();
            STR = "00000000000" + STR;
            STR = STR.Substring(STR.Length - 11, 11);

            // The first check digit weights the first nine digits 10 down to 2. For 123456789 the
            // sum is 210, and 210 % 11 = 1, which is below 2, so the digit is 0.
            int[] multiplicador1 = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] multiplicador2 = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            string tempCpf;
            string digito;
            int soma = 0;
            int resto;
            int i;

            tempCpf = STR.Substring(0, 9);
            for (i = 0; i < 9; i++)
            {
                soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];
            }

            resto = soma % 11;
            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            digito = resto.ToString();
            // The computed first digit feeds the second sum, not the stored one. For 1234567890
            // with weights 11 down to 2 the sum is 255. The remainder 2 gives 11 - 2 = 9, so the
            // expected digits are "09".
            tempCpf = tempCpf + digito;
            soma = 0;
            for (int j = 0; j < 10; j++)
            {
                soma += int.Parse(tempCpf[j].ToString()) * multiplicador2[j];
            }

            resto = soma % 11;
            if (resto < 2)
            {
                resto = 0;
            }
            else
            {
                resto = 11 - resto;
            }

            digito = digito + resto;

            // Value > 0 rejects the 0 that the string constructor falls back to when parsing
            // fails.
            return STR.EndsWith(digito) && CPF.Value > 0;
        }

        /// <summary>
        /// Cria a classe a partir de 2 valores numericos, sendo o primeiro o valor unico e o segundo o DV
        /// </summary>
        /// <param name="valorunico"></param>
        /// <param name="dv"></param>
        public CPF(double valorunico, int dv)
        {
            this.Value = double.Parse(valorunico.ToString() + FillLeft("0", 2, dv));
        }
        /// <summary>
        /// Cria a classe a partir de um valor string
        /// </summary>
        /// <param name="valor">Valor string</param>
        public CPF(string valor)
        {
            valor = RemoveCharacters(valor);
            try
            {
                // Any parse failure leaves Value at 0, which IsValid rejects.
                this.Value = double.Parse(valor);
            }
            catch { this.Value = 0; }
        }
        /// <summary>
        /// Cria a classe a partir de um valor numerico
        /// </summary>
        /// <param name="valor">Valor numerico</param>
        public CPF(double valor)
        {
            this.Value = valor;
        }
        
   
        /// <summary>
        /// Retorna o valor no formato ddd.ddd.ddd-dd
        /// </summary>
        /// <returns>String no formato ddd.ddd.ddd-dd</returns>
        public override string ToString()
        {
            // Zeros are padded back to 11 digits before the separators go in. 12345678909 gives
            // 123.456.789-09.
            string s = FillLeft("0", 11, this.Value.ToString());
            return s.Substring(0, 3) + "." + s.Substring(3, 3) + "." + s.Substring(6, 3) + "-" + s.Substring(9, 2);
        }
        public static bool operator ==(CPF a, CPF b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            // Equality and ordering compare only the numeric Value.
            return a.Value == b.Value;
        }
        public static implicit operator CPF(string x) { return new CPF(x); }
        public static implicit operator CPF(double x) { return new CPF(x); }
        public static implicit operator CPF(long x) { return new CPF(x); }
        public static implicit operator string(CPF x) 
        { 
            if (x != null)
            {
                return x.ToString();
            }
            else
            {
                return "";
            }
        }
        public static implicit operator double(CPF x) 
        {
            if (x == null)
            {
                return 0.0;
            }
            else
            {
                return x.Value;
            }
        }
        public static implicit operator long(CPF x)
        {
            if (x == null)
            {
                return 0;
            }
            else
            {
                // Zero or negative values convert to 0.
                if (x.Value > 0.0)
                {
                    return long.Parse(x.Value.ToString());
                }
                else
                {
                    return 0;
                }
            }
        }
        
        public static bool operator !=(CPF a, CPF b)
        {
            return !(a == b);
        }
        public override bool Equals(Object obj)
        {
            if (obj == null) return false;
            return obj is CPF && ((CPF)obj).Value == this.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
        #endregion
        #region IDbNumeralType Members
        /// <summary>
        /// Interface para armazenar no campo numerico do DB em formato Double
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(double value)
        {
           // No check is made here. Valid reflects the new value on its next read.
           this.Value = value;
        }
        /// <summary>
        /// Interface para armazenar no campo texto do DB em formato numerico decimal ou sem decimal
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(string value)
        {
            this.Value = Parse(value);
        }
        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                CPF myCPF = obj as CPF;
                if (myCPF != null)
                {
                    // Ascending numeric order, with null sorting before any instance.
                    return this.Value.CompareTo(myCPF.Value);
                }
                else
                {
                    throw new ArgumentException("Object is not a Matricula");
                }
            }
        }

        #endregion

        public string ValueWithoutCharacters()
        {
            // These are the same 11 zero-padded digits as ToString, without the dots and dash.
            return FillLeft("0", 11, this.Value.ToString());
        }
    }
}
