namespace galriVex.JALNOTO.Framework
{
    using System;
    using System.Data.SqlTypes;
    using System.Linq;
    using galriVex.Interfaces;

    /// <summary>
    /// Classe para armazenar a data nascimento no formato Inteiro, para campos do DB
    /// Formato AAMMDD como Inteiro
    /// Melhor realiza o processo de comparação/ordenação e performance
    /// </summary>
    public class Nascimento : Util, IDbNumeralType, IComparable
    {
        public Nascimento()
        {
        }
        #region IDbNumeralType Members

        /// <summary>
        /// Interface para armazenar no campo numerico do DB em formato Double
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(double value)
        {
            try
            {
                // Padding to six zeros and keeping the last six characters gives YYMMDD with the
                // leading zero restored. For example, 50312 becomes "050312", which is read as
                // 1905-03-12. As in the constructors, years 00-04 are put in the 2000s.
                string valor = "000000" + value.ToString();
                valor = valor.Substring(valor.Length - 6, 6);
                int ano = int.Parse(valor.Substring(0, 2));
                if (ano < 5) ano += 2000;
                else ano += 1900;
                int mes = int.Parse(valor.Substring(2, 2));
                int dia = int.Parse(valor.Substring(4, 2));
                // Any parse or date failure goes to the empty catch and leaves Data unchanged.
                this.Data = new DateTime(ano, mes, dia);
                this.Valid = Data.Year > 1900;
            }
            catch { }
        }
        /// <summary>
        /// Interface para armazenar no campo texto do DB em formato numerico decimal ou sem decimal
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(string value)
        {
            try
            {
                // The cast truncates the parsed number, so any decimal part is dropped before the
                // six-digit split.
                double V = (int)Parse(value);
                string valor = "000000" + V.ToString();
                valor = valor.Substring(valor.Length - 6, 6);
                int ano = int.Parse(valor.Substring(0, 2));
                if (ano < 5) ano += 2000;
                else ano += 1900;
                int mes = int.Parse(valor.Substring(2, 2));
                int dia = int.Parse(valor.Substring(4, 2));
                // A zero month becomes January, so "050012" gives 1905-01-12. A zero day still
                // throws and is swallowed.
                if (mes == 0) { mes = 1; }
                this.Data = new DateTime(ano, mes, dia);
                this.Valid = Data.Year > 1900;
            }
            catch { }
        }
        /// <summary>
        /// Retorna o valor para armazenar no DB no tipo numerico no formato AAMMDD
        /// </summary>
        public double Value
        {
            get
            {
                string Y;
                string M;
                string D;
                // Year 1 is what an unset Data or DateTime.MinValue holds. Reading Value replaces
                // it in Data with 1900-01-01, which then encodes as 101.
                if(this.Data.Year == 1)
                {
                    this.Data= new DateTime(1900, 1, 1); 
                }
                // Only the last two digits of the year are kept, so 1985-07-04 gives 850704. Both
                // 1903-07-04 and 2003-07-04 give 30704.
                Y = this.Data.Year.ToString();
                Y = Y.Substring(2, 2);
                M = "00" + this.Data.Month.ToString();
                D = "00" + this.Data.Day.ToString();
                M = M.Substring(M.Length - 2, 2);
                D = D.Substring(D.Length - 2, 2);
                return int.Parse(Y + M + D);
            }
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Retorna a Data
        /// </summary>
        public DateTime Data { get; private set; }
        /// <summary>
        /// Retorna se a Classe foi realmente criada e o valor é valido. 
        /// Considerase inválido se o ano menor ou igual a 1900
        /// </summary>
        public bool Valid{get;private set;}
        #endregion
        #region Construtores e conversões
        /// <summary>
        /// Cria a classe a partir de um valor string
        /// </summary>
        /// <param name="valor">Valor string</param>
        public Nascimento(string valor)
        {
            // Every failure below, including the explicit throws, ends in the empty catch. Data
            // then keeps its prior value and Valid stays false. A null valor fails at Contains and
            // ends the same way.
            try
            {
                // Empty or "0" means no date: Data is MinValue and Valid is left false.
                if (valor == "" || valor =="0")
                {
                    this.Data = DateTime.MinValue;
                }
                else
                {
                    if (valor.Contains("-") || valor.Contains("/"))
                    {
                        // DateTime.Parse follows the current thread culture, so the day/month
                        // order of "03/04/1990" depends on it.
                        this.Data = DateTime.Parse(valor);
                        this.Valid = Data.Year > 1900;
                    }
                    else
                    {
                        // A leading zero lost when the value was typed as a number is restored, as
                        // in "1021990" to "01021990". The length-7 check runs first, so each value
                        // is padded at most once.
                        if(valor.Length==7)
                        {
                            valor = "0" + valor;
                        }
                        if(valor.Length==5)
                        {
                            valor = "0" + valor;
                        }
                        if (valor.Length == 8)
                        {
                            // Characters 4-5 are the first digits of the year in DDMMYYYY (19 or
                            // 20, over 12) and the month in YYYYMMDD. "25121985" reads as DDMMYYYY
                            // and "19851225" as YYYYMMDD. A DDMMYYYY year below 1300 would be
                            // taken as YYYYMMDD.
                            int DQualTeste = int.Parse(valor.Substring(4,2));
                            if (DQualTeste > 12)
                            {
                                // formato DDMMAAAA
                                this.Data = new DateTime(int.Parse(valor.Substring(4,4)), int.Parse(valor.Substring(2,2)), int.Parse(valor.Substring(0,2)));
                            }
                            else
                            {
                                // formato AAAAMMDD
                                this.Data = new DateTime(int.Parse(valor.Substring(0, 4)), int.Parse(valor.Substring(4, 2)), int.Parse(valor.Substring(6, 2)));
                            }
                            this.Valid = Data.Year > 1900;
                        }
                        else if (valor.Length == 6)
                        {   // formato AAMMDD
                            int DQualTeste = int.Parse(valor.Substring(4, 2));
                            int MQualTeste = int.Parse(valor.Substring(2, 2));
                            int AQualTeste = int.Parse(valor.Substring(0, 2));

                            // In six-digit form any day above 31 throws, and the throw is
                            // swallowed.
                            if (DQualTeste > 31) throw new Exception("Para valores de 6 caracteres, o unico formato compatível com nascimento é AAMMDD");
                            if (MQualTeste > 12) throw new Exception("Para valores de 6 caracteres, o unico formato compatível com nascimento é AAMMDD");
                            // Two-digit years 00-04 map to 2000-2004 and 05-99 to 1905-1999.
                            // "030215" gives 2003-02-15 and "850704" gives 1985-07-04.
                            if (AQualTeste < 5) AQualTeste += 2000;
                            else AQualTeste += 1900;
                            this.Data = new DateTime(AQualTeste, MQualTeste, DQualTeste);
                            this.Valid = Data.Year > 1900;
                        }
                        else
                        {
                            throw new Exception("Nascimento só pode ser criado a partir de valores com 6 ou 8 caracteres nos formatos AAMMDD ou AAAAMMDD ou DDMMAAAA");
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Cria a classe a partir de um valor numérico inteiro
        /// </summary>
        /// <param name="value">Valor Inteiro</param>
        public Nascimento(int value)
        {
            try
            {
                int DQualTeste;
                int MQualTeste;
                int AQualTeste;
                // Zero means no date, so Valid ends false.
                if (value==0)
                {
                    this.Data = DateTime.MinValue;
                    this.Valid = Data.Year > 1900;
                }
                else
                {
                    // An int has no leading zeros, so the padding below restores them, as in
                    // 1021990 to "01021990". The rules then match the string constructor.
                    string valor = value.ToString();
                    if (valor.Length == 7)
                    {
                        valor = "0" + valor;
                    }
                    if (valor.Length == 5)
                    {
                        valor = "0" + valor;
                    }
                    if (valor.Length == 8)
                    {
                        DQualTeste = int.Parse(valor.Substring(4, 2));
                        if (DQualTeste > 12)
                        {
                            // formato DDMMAAAA
                            this.Data = new DateTime(int.Parse(valor.Substring(4,4)), int.Parse(valor.Substring(2,2)), int.Parse(valor.Substring(0,2)));
                        }
                        else
                        {
                            // formato AAAAMMDD
                            this.Data = new DateTime(int.Parse(valor.Substring(0, 4)), int.Parse(valor.Substring(4, 2)), int.Parse(valor.Substring(6, 2)));
                        }
                        this.Valid = Data.Year > 1900;
                    }
                    else if (valor.Length == 6)
                    {   // formato AAMMDD
                        DQualTeste = int.Parse(valor.Substring(4, 2));
                        MQualTeste = int.Parse(valor.Substring(2, 2));
                        AQualTeste = int.Parse(valor.Substring(0, 2));

                        if (DQualTeste > 31) throw new Exception("Para valores de 6 caracteres, o unico formato compatível com nascimento é AAMMDD");
                        if (MQualTeste > 12) throw new Exception("Para valores de 6 caracteres, o unico formato compatível com nascimento é AAMMDD");
                        if (AQualTeste < 5) AQualTeste += 2000;
                        else AQualTeste += 1900;
                        this.Data = new DateTime(AQualTeste, MQualTeste, DQualTeste);
                        this.Valid = Data.Year > 1900;
                    }
                    else
                    {
                        throw new Exception("Nascimento só pode ser criado a partir de valores com 6 ou 8 caracteres nos formatos AAMMDD ou AAAAMMDD ou DDMMAAAA");
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Cria a classe a partir de data
        /// </summary>
        /// <param name="data">Valor Date</param>
        public Nascimento(DateTime data)
        {
            this.Data = data;
            this.Valid = Data.Year > 1900;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Retorna o valor no formato de data curta
        /// </summary>
        /// <returns>String no formato de data curta</returns>
        public override string ToString()
        {
            return this.Data.ToShortDateString();
        }

        public static bool operator ==(Nascimento a, Nascimento b)
        {
            // Casting to object tests for null without calling this operator again. Equality goes
            // through Value, so only the two-digit year is compared, and an unset Data is
            // rewritten to 1900-01-01.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Value == b.Value;
        }

        public static implicit operator Nascimento(DateTime x) { return new Nascimento(x); }
        public static implicit operator Nascimento(String x) { return new Nascimento(x); }
        public static implicit operator Nascimento(int x) { return new Nascimento(x); }

        public static implicit operator string(Nascimento x) { return x.ToString(); }
        /// <summary>
        /// This gives the YYMMDD number, not a year: 1985-07-04 converts to 850704.
        /// </summary>
        public static implicit operator int(Nascimento x) { return (int)x.Value; }
        public static implicit operator DateTime(Nascimento x) { return x.Data; }

        public static bool operator !=(Nascimento a, Nascimento b)
        {
            return !(a == b);
        }
        public override bool Equals(Object obj)
        {
            if (obj == null) return false;
            return obj is Nascimento && ((Nascimento)obj).Value == this.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static int GetIdade(Nascimento nascimento)
        {
            int idade;

            // Age is counted in whole years. One is subtracted while this year's birthday is still
            // ahead, so someone born on the 20th of August who is checked on the 19th of August
            // gets the year difference minus one.
            idade = DateTime.Now.Year - nascimento.Data.Year;
            if ((DateTime.Now.Month < nascimento.Data.Month)
                || ((DateTime.Now.Month == nascimento.Data.Month) && (DateTime.Now.Day < nascimento.Data.Day)))
            {
                idade--;
            }
            return idade;
        }
        public int GetIdade()
        {
            return GetIdade(this);
        }
        #endregion 
        #region IComparable Members

        /// <summary>
        /// Ordering follows the date, so 1985 dates sort before 2003 dates. Null sorts before any
        /// instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                Nascimento  myData = obj as Nascimento;
                if (myData != null)
                {
                    return this.Data.CompareTo(myData.Data);
                }
                else
                {
                    throw new ArgumentException("Object is not a Nascmento");
                }
            }
        }
        #endregion
        #region testes
        /// <summary>
        /// This is an instance method, not a program entry point. The cast from the read line goes
        /// through the implicit string conversion.
        /// </summary>
        public void Main()
        {
            Console.WriteLine("Informe uma data de nascimento");
            galriVex.JALNOTO.Framework.Nascimento Dtn = (galriVex.JALNOTO.Framework.Nascimento)Console.ReadLine();
            Console.WriteLine(Dtn.ToString());
            Console.WriteLine("Sua Idade: " + Dtn.GetIdade());
        }
        #endregion
    }
}
