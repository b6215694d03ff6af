/*
 * Holds a telephone number as a two-character DDD, a hyphenated Numero and a numeric Value, built
 * from text, two parts, integers or a double. Input goes through FillLeft and, on most paths,
 * RemoveCharacters, both from Util; the result is sliced into DDD and Numero and parsed into
 * Value. Equality, hashing and ordering use Value alone. Implicit conversions let a Telefone be
 * created from strings and numbers and be used as a string or a double.
 */
using System;
using System.Web;
using System.Web.SessionState;
using galriVex.Interfaces;


namespace galriVex.JALNOTO.Framework
{
    public class Telefone : Util, IDbNumeralType, IComparable
    {
        /// <summary>
        /// Leaves DDD and Numero null and Value 0, so ToString returns "" and Valid is false until
        /// SetValue is called.
        /// </summary>
        public Telefone()
        {
        }

        /// <summary>
        /// Turns the double into text and, unless that text is "0", cleans, slices and parses it;
        /// on "0" every property keeps its previous value.
        /// </summary>
        public void SetValue(double value)
        {
            string str = value.ToString();
            if (str != "0" && str != "")
            {
                str = RemoveCharacters(str);
                // The slicing below needs FillLeft to return at least ten characters; a
                // ten-character "1133334444" gives DDD "11" and Numero "3333-4444".
                str = FillLeft("0", 10, str);
                DDD = str.Substring(0, 2);
                Numero = str.Substring(2, 4) + "-" + str.Substring(6, 4);
                Value = double.Parse(str);
            }
        }

        /// <summary>
        /// Runs the text through Util's Parse first, then follows the same steps as
        /// SetValue(double), leaving the object untouched when the parsed result prints as "0" or
        /// "".
        /// </summary>
        public void SetValue(string value)
        {
            string str = Parse(value).ToString();
            if (str != "0" && str != "")
            {
                str = RemoveCharacters(str);
                str = FillLeft("0", 10, str);
                DDD = str.Substring(0, 2);
                Numero = str.Substring(2, 4) + "-" + str.Substring(6, 4);
                Value = double.Parse(str);
            }
        }


        public string DDD { get; private set; }
        public string Numero { get; private set; }
        public double Value { get; private set; }
        /// <summary>
        /// Computed on every read, so it reflects later SetValue calls.
        /// </summary>
        public bool Valid { get { return IsValid(this); } }

        /// <summary>
        /// A null reference, or a Value at or below 10000000, is reported as invalid; the 0 of an
        /// unset instance falls into this case.
        /// </summary>
        public static bool IsValid(Telefone telefone)
        {
            if (telefone != null && telefone.Value > 10000000)
                return true;
            return false;
        }

        /// <summary>
        /// Does nothing for "0" or "", leaving an empty instance that ToString shows as "".
        /// </summary>
        public Telefone(string numero)
        {
            if (numero != "0" && numero != "")
            {
                numero = RemoveCharacters(numero);
                numero = FillLeft("0", 10, numero);
                DDD = numero.Substring(0, 2);
                Numero = numero.Substring(2, 4) + "-" + numero.Substring(6, 4);
                Value = double.Parse(numero);
            }
        }

        /// <summary>
        /// The two parts are joined before cleaning. Unlike the single-string constructor, there is
        /// no check for "0" or empty text, so every input goes through slicing and double.Parse.
        /// </summary>
        public Telefone(string ddd, string numero)
        {
            numero = ddd + numero;
            numero = RemoveCharacters(numero);
            numero = FillLeft("0", 10, numero);
            DDD = numero.Substring(0, 2);
            Numero = numero.Substring(2, 4) + "-" + numero.Substring(6, 4);
            Value = double.Parse(numero);


        }
        public Telefone(int ddd, int telefone)
        {
            // For ddd 11 and telefone 33334444, the joined text is "1133334444".
            string str = ddd.ToString() + telefone.ToString();
            str = RemoveCharacters(str);
            str = FillLeft("0", 10, str);
            DDD = str.Substring(0, 2);
            Numero = str.Substring(2, 4) + "-" + str.Substring(6, 4);
            Value = double.Parse(str);
        }
        public Telefone(double numero)
        {
            // Calls neither RemoveCharacters nor any zero check, so the double's own text goes
            // straight to FillLeft.
            string str = FillLeft("0", 10, numero.ToString());
            DDD = str.Substring(0, 2);
            Numero = str.Substring(2, 4) + "-" + str.Substring(6, 4);

            Value = double.Parse(str);
        }

        public override string ToString()
        {
            // With DDD "11" and Numero "3333-4444", the result is "(11) 3333-4444".
            if (DDD != null && Numero != null && Value != 0)
                return "(" + DDD + ") " + Numero;
            return "";
        }

        public enum Origens { NI, ConfirmeOnline, INSSMax }
        /// <summary>
        /// Defaults to NI, the enum's first member, and plays no part in equality or ordering.
        /// </summary>
        public Origens Origem { get; set; }

        public static bool operator ==(Telefone a, Telefone b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Only Value is compared, so DDD, Numero and Origem are ignored.
            return a.Value == b.Value;
        }

        public static implicit operator Telefone(double x)
        {
            return new Telefone(x);
        }

        public static implicit operator Telefone(string x)
        {
            return new Telefone(x);
        }

        public static implicit operator Telefone(int x)
        {
            // Cast to double, so it goes through the double constructor rather than the string
            // one.
            return new Telefone((double)x);
        }

        public static implicit operator string(Telefone x)
        {
            // x must be non-null, since ToString is called on it directly.
            return x.ToString();
        }

        public static implicit operator double(Telefone x)
        {
            return x.Value;
        }

        public static bool operator !=(Telefone a, Telefone b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Telefone i = obj as Telefone;
            if ((object)i == null)
            {
                return false;
            }
            else
            {
                // Agrees with the == operator. GetHashCode hashes the same Value, so equal
                // instances share a hash.
                return i.Value == Value;
            }
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            // A null argument sorts before this instance, and any argument that is not a Telefone
            // throws ArgumentException.
            if (obj == null) return 1;

            Telefone o = obj as Telefone;

            if (o != null)
                return Value.CompareTo(o.Value);
            else
                throw new ArgumentException("Object is not a Telefone");
        }

    }
}
