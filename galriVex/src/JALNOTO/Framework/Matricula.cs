/*
 * Wraps a single double Value that can be built from a string, double or int through constructors
 * or implicit conversions, and turned back into a double or a zero-padded string. Equality,
 * hashing and ordering all compare Value alone, so two instances holding the same number act as
 * the same key and sort together. String input is cleaned and padded with helpers inherited from
 * Util.
 */
using System;
using galriVex.Interfaces;

namespace galriVex.JALNOTO.Framework
{
    [Serializable]
    public class Matricula : Util, IDbNumeralType, IComparable
    {
        public Matricula()
        {
        }
        public double Value { get; private set; }
        public bool Valid
        {
            get
            {
                return IsValid(this);
            }
        }
        /// <summary>
        /// A null instance counts as invalid, and Value must exceed 100, so 100 is invalid and 101
        /// is valid.
        /// </summary>
        public static bool IsValid(Matricula matricula)
        {
            if (matricula != null && matricula.Value > 100)
            {
                return true;
            }
            return false;
        }

        public void SetValue(double value)
        {
            Value = value;
        }

        public void SetValue(string value)
        {
            Value = Parse(value);
        }

        public Matricula(string valor)
        {
            valor = RemoveCharacters(valor);
            try
            {
                // The leading "0" makes an input that becomes empty after cleaning parse as 0
                // (e.g. "123" parses as "0123", giving 123). Any parse failure is caught below and
                // also yields 0.
                Value = Double.Parse("0" + valor);
            }
            catch
            {
                Value = 0;
            }
        }
        public Matricula(double valor)
        {
            this.Value = valor;
        }

        public override string ToString()
        {
            return FillLeft("0", 10, this.Value.ToString());
        }


        /// <summary>
        /// Two nulls compare equal through ReferenceEquals, and a single null is unequal. The
        /// object casts keep the null checks from calling this operator again.
        /// </summary>
        public static bool operator ==(Matricula a, Matricula b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (((object)a == null) || ((object)b == null))
                return false;
            return a.Value == b.Value;
        }
        public static implicit operator Matricula(double x)
        {
            return new Matricula(x);
        }
        public static implicit operator Matricula(string x)
        {
            return new Matricula(x);
        }
        public static implicit operator Matricula(int x)
        {
            return new Matricula((double)x);
        }
        public static implicit operator string(Matricula x)
        {
            return x.ToString();
        }

        public static implicit operator double(Matricula x)
        {
            return x.Value;
        }

        public static bool operator !=(Matricula a, Matricula b)
        {
            return !(a == b);
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Uses the same Value test as ==, so equal instances also share the hash from
            // GetHashCode.
            return obj is Matricula ? ((Matricula)obj).Value == this.Value : false;
        }
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }
        public int CompareTo(object obj)
        {
            // A null argument sorts before any instance, and a non-Matricula argument throws.
            if (obj == null) return 1;

            Matricula otherMatricula = obj as Matricula;
            if (otherMatricula != null)
                return this.Value.CompareTo(otherMatricula.Value);
            else
                throw new ArgumentException("Object is not a Matricula");
        }

        /// <summary>
        /// Works like ToString, but the caller chooses the padded width.
        /// </summary>
        public string ValueWithoutCharacters(int tamanho)
        {
            return FillLeft("0", tamanho, this.Value.ToString());
        }
    }
}
