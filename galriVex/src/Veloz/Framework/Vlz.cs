/*
 * Defines two numeric wrappers, real and coeficiente, each holding one double in a settable value
 * property. Text reaches the double through Session.GetDouble in the constructors and through
 * double.Parse in SetValue(string). Implicit conversions from double, int and string, and to
 * string and double, plus a family of + overloads let both types mix with plain numbers and
 * strings. Each sum returns a new instance. The two types differ in decimals shown and in how
 * Equals behaves.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using MySql.Data.MySqlClient;
using System.Data;
using galriVex.Interfaces;

namespace galriVex.Veloz.Framework
{
    /// <summary>
    /// Keeps a single double; every + operator builds a new real and leaves its operands unchanged.
    /// </summary>
    public class real
    {
        /// <summary>
        /// Another real compares by value. Any other object whose text parses through the string
        /// constructor compares by that value. A null or unparseable argument makes the constructor
        /// throw, and the exception falls through to reference equality, so null gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                real val = obj is real ? (real)obj : new real(obj.ToString());
                return val.value == value;
            }
            catch { }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hashes the double, matching Equals, which compares value.
            return value.GetHashCode();
        }

        public real()
        {
            value = 0;
        }

        public real(double value)
        {
            this.value = value;
        }

        public real(int value)
        {
            this.value = value;
        }

        public real(string value)
        {
            // Apostrophes are removed before conversion, so "'2.5'" is converted as "2.5".
            value = value.Replace("'", "");
            this.value = Session.GetDouble(value);
        }

        public double value { get; set; }

        public void SetValue(double value)
        {
            this.value = value;
        }

        public void SetValue(string value)
        {
            // Uses double.Parse under the current culture, not the Session.GetDouble path of the
            // string constructor.
            this.value = double.Parse(value.Replace("'", ""));
        }

        public override string ToString()
        {
            // Always shows two decimal places in the current culture's format; for example,
            // 3.14159 becomes "3.14" where the culture uses a period.
            return value.ToString("0.00");
        }

        public string GetValue()
        {
            // Wraps the default text in single quotes and turns commas into periods; where the
            // culture writes 2.5 as "2,5", the result is "'2.5'".
            return "'" + value.ToString().Replace(",", ".") + "'";
        }

        public static bool operator ==(real a, real b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            // Compares the quoted text from GetValue rather than the doubles themselves.
            return a.GetValue() == b.GetValue();
        }

        public static implicit operator real(double x)
        {
            return new real(x);
        }

        public static implicit operator real(string x)
        {
            return new real(x);
        }

        public static implicit operator real(int x)
        {
            return new real(x);
        }

        public static implicit operator string(real x)
        {
            // x must be non-null, since ToString is called on it directly.
            return x.ToString();
        }

        public static implicit operator double(real x)
        {
            return x.value;
        }

        public static bool operator !=(real a, real b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Each overload unwraps both sides to doubles and returns a new real; a null real operand
        /// throws.
        /// </summary>
        public static real operator +(real a, real b)
        {
            return new real(a.value + b.value);
        }

        public static real operator +(double a, real b)
        {
            return new real(a + b.value);
        }

        public static real operator +(real a, double b)
        {
            return new real(a.value + b);
        }

        public static real operator +(int a, real b)
        {
            return new real(a + b.value);
        }

        public static real operator +(real a, int b)
        {
            return new real(a.value + b);
        }

        /// <summary>
        /// Because a user-defined + applies, "text" + real picks this overload over string
        /// concatenation, so the result is a numeric real, with the text converted by the string
        /// constructor.
        /// </summary>
        public static real operator +(string a, real b)
        {
            return new real(new real(a).value + b.value);
        }

        public static real operator +(real a, string b)
        {
            return new real(a.value + new real(b).value);
        }
    }



    /// <summary>
    /// Same shape as real, but ToString keeps five decimals and GetValue returns the raw double.
    /// </summary>
    public class coeficiente
    {
        public override bool Equals(object obj)
        {
            // Defers to object equality, so Equals and GetHashCode work by reference while ==
            // compares values; two distinct instances holding 0.5 are == but not Equals.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public coeficiente()
        {
            value = 0;
        }

        public coeficiente(double value)
        {
            this.value = value;
        }

        public coeficiente(int value)
        {
            this.value = value;
        }

        public coeficiente(string value)
        {
            // Unlike real's string constructor, apostrophes are not stripped before
            // Session.GetDouble.
            this.value = Session.GetDouble(value);
        }

        public double value { get; set; }

        public void SetValue(double value)
        {
            this.value = value;
        }

        public void SetValue(string value)
        {
            // Strips apostrophes and uses double.Parse, as real.SetValue(string) does.
            this.value = double.Parse(value.Replace("'", ""));
        }

        public override string ToString()
        {
            // Five decimal places; for example, 0.123456 gives "0.12346" where the culture uses a
            // period.
            return value.ToString("0.00000");
        }

        public double GetValue()
        {
            return value;
        }

        public static bool operator ==(coeficiente a, coeficiente b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            // GetValue returns the double here, so the comparison is numeric, unlike real's text
            // comparison.
            return a.GetValue() == b.GetValue();
        }

        public static implicit operator coeficiente(double x)
        {
            return new coeficiente(x);
        }

        public static implicit operator coeficiente(string x)
        {
            return new coeficiente(x);
        }

        public static implicit operator coeficiente(int x)
        {
            return new coeficiente(x);
        }

        public static implicit operator string(coeficiente x)
        {
            return x.ToString();
        }

        public static implicit operator double(coeficiente x)
        {
            // x must be non-null, as must the coeficiente operands of every + below.
            return x.GetValue();
        }

        public static bool operator !=(coeficiente a, coeficiente b)
        {
            return !(a == b);
        }

        public static coeficiente operator +(coeficiente a, coeficiente b)
        {
            return new coeficiente(a.GetValue() + b.GetValue());
        }

        public static coeficiente operator +(double a, coeficiente b)
        {
            return new coeficiente(a + b.GetValue());
        }

        public static coeficiente operator +(coeficiente a, double b)
        {
            return new coeficiente(a.GetValue() + b);
        }

        public static coeficiente operator +(int a, coeficiente b)
        {
            return new coeficiente(a + b.GetValue());
        }

        public static coeficiente operator +(coeficiente a, int b)
        {
            return new coeficiente(a.GetValue() + b);
        }

        /// <summary>
        /// As with real, "text" + coeficiente resolves to this overload and produces a numeric sum,
        /// not a concatenated string.
        /// </summary>
        public static coeficiente operator +(string a, coeficiente b)
        {
            return new coeficiente(new coeficiente(a).GetValue() + b.GetValue());
        }

        public static coeficiente operator +(coeficiente a, string b)
        {
            return new coeficiente(a.GetValue() + new coeficiente(b).GetValue());
        }

    }
}
