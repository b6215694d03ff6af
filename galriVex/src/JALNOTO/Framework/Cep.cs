/*
 * Holds a Brazilian CEP postal code as a number and finds its state (UF) by matching it against
 * fixed numeric ranges; a CEP counts as valid only when some range matches. Every constructor and
 * SetValue overload stores Value first and then sets Valid from GetUF, so Valid reflects the
 * current Value. Implicit conversions from int, double and string, together with the int
 * conversion back, let a CEP be compared directly with integer literals, and GetUF relies on that.
 * Equality, hashing and ordering all use Value alone, and GetMin and GetMax give the outer bounds
 * per UF.
 */
using System;
using galriVex.Interfaces;

namespace galriVex.JALNOTO.Framework
{
	/// <summary>
	/// Stores a valid Brazilian CEP
	/// </summary>
	public class Cep : Util, IDbNumeralType, IComparable
	{
		public Cep()
		{
		}

		/// <summary>
		/// The double is truncated by the int cast, so 12345678.9 is stored as 12345678.
		/// </summary>
		public void SetValue(double value) { Value = (int)value; Valid = IsValid(this); }

		public void SetValue(string value) { Value = (int)Parse(value); Valid = IsValid(this); }

		/// <summary>
		/// The CEP value
		/// </summary>
		public double Value { get; private set; }
		/// <summary>
		/// Indicates if the CEP is valid
		/// </summary>
		public bool Valid { get; private set; }

		/// <summary>
		/// Validates a valid Brazilian CEP
		/// </summary>
		/// <param name="cep">CEP to be validated</param>
		/// <returns>True for a valid CEP</returns>
		public static bool IsValid(Cep cep)
		{
			// A CEP outside every range, including 0, gets "--" and is therefore invalid.
			return (GetUF(cep) != "--");
		}

		public Cep(string valor)
		{
			valor = RemoveCharacters(valor);
			// If nothing is left after RemoveCharacters, Value stays 0 and Valid stays false, the
			// defaults for these properties.
			if (valor.Trim() != "")
			{
				Value = int.Parse(valor);
				Valid = IsValid(this);
			}
		}

		public Cep(int valor)
		{
			Value = valor;
			Valid = IsValid(this);
		}

		/// <summary>
		/// Each comparison converts Cep to int through the implicit operator. The ranges do not
		/// overlap, so their order does not change the result. For example, 72850000 misses both DF
		/// ranges and returns "GO", and anything below 1000000 returns "--".
		/// </summary>
		public static string GetUF(Cep Cep)
		{
			if (Cep >= 69900000 && Cep <= 69999999)
				return "AC";
			if (Cep >= 57000000 && Cep <= 57999999)
				return "AL";
			if (Cep >= 69000000 && Cep <= 69299999)
				return "AM";
			if (Cep >= 69400000 && Cep <= 69899999)
				return "AM";
			if (Cep >= 68900000 && Cep <= 68999999)
				return "AP";
			if (Cep >= 40000000 && Cep <= 48999999)
				return "BA";
			if (Cep >= 60000000 && Cep <= 63999999)
				return "CE";
			if (Cep >= 70000000 && Cep <= 72799999)
				return "DF";
			if (Cep >= 73000000 && Cep <= 73699999)
				return "DF";
			if (Cep >= 29000000 && Cep <= 29999999)
				return "ES";
			if (Cep >= 72800000 && Cep <= 72999999)
				return "GO";
			if (Cep >= 73700000 && Cep <= 76999999)
				return "GO";
			if (Cep >= 65000000 && Cep <= 65999999)
				return "MA";
			if (Cep >= 30000000 && Cep <= 39999999)
				return "MG";
			if (Cep >= 79000000 && Cep <= 79999999)
				return "MS";
			if (Cep >= 78000000 && Cep <= 78899999)
				return "MT";
			if (Cep >= 66000000 && Cep <= 68899999)
				return "PA";
			if (Cep >= 58000000 && Cep <= 58999999)
				return "PB";
			if (Cep >= 50000000 && Cep <= 56999999)
				return "PE";
			if (Cep >= 64000000 && Cep <= 64999999)
				return "PI";
			if (Cep >= 80000000 && Cep <= 87999999)
				return "PR";
			if (Cep >= 20000000 && Cep <= 28999999)
				return "RJ";
			if (Cep >= 59000000 && Cep <= 59999999)
				return "RN";
			if (Cep >= 78900000 && Cep <= 78999999)
				return "RO";
			if (Cep >= 69300000 && Cep <= 69399999)
				return "RR";
			if (Cep >= 90000000 && Cep <= 99999999)
				return "RS";
			if (Cep >= 88000000 && Cep <= 89999999)
				return "SC";
			if (Cep >= 49000000 && Cep <= 49999999)
				return "SE";
			if (Cep >= 1000000 && Cep <= 19999999)
				return "SP";
			if (Cep >= 77000000 && Cep <= 77999999)
				return "TO";

			return "--";

		}

		public string GetUF()
		{
			return GetUF(this);
		}

		public override string ToString()
		{
			// Substring needs at least eight characters, so this depends on FillLeft padding to
			// that length. For example, 1310100 becomes "01310100" and then "01310-100".
			string tmp = FillLeft("0", 8, this.Value.ToString());
			return tmp.Substring(0, 5) + "-" + tmp.Substring(5, 3);
		}

		/// <summary>
		/// This is defined together with != and Equals so that both compare Value only; Valid is
		/// never compared.
		/// </summary>
		public static bool operator ==(Cep a, Cep b)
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

			// Return true if the fields match:
			return a.Value == b.Value;
		}

		/// <summary>
		/// The fraction is dropped before the int constructor runs.
		/// </summary>
		public static implicit operator Cep(double x)
		{
			return new Cep((int)x);
		}

		public static implicit operator Cep(string x)
		{
			return new Cep(x);
		}

		public static implicit operator Cep(int x)
		{
			return new Cep(x);
		}

		public static implicit operator string (Cep x)
		{
			return x.ToString();
		}

		/// <summary>
		/// Value is always set from an int, so this cast loses nothing.
		/// </summary>
		public static implicit operator int(Cep x) { return (int)x.Value; }

		public static bool operator !=(Cep a, Cep b)
		{
			return !(a == b);
		}


		public override bool Equals(object obj)
		{
			// If parameter is null return false.
			if (obj == null)
			{
				return false;
			}

			// If parameter cannot be cast to Cep return false.
			Cep c = obj as Cep;
			if ((object)c == null)
			{
				return false;
			}

			// Return true if the fields match:
			return c.Value == Value;
		}
		/// <summary>
		/// This hashes Value, the same field Equals compares, so equal CEPs share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		/// <summary>
		/// A null argument sorts before this CEP. Any non-Cep object throws instead of being
		/// compared.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
				return 1;

			Cep other = obj as Cep;
			if (other != null)
				return this.Value.CompareTo(other.Value);
			else
				throw new ArgumentException("Object is not a Cep");
		}

		/// <summary>
		/// For an unknown or null uf, this returns a CEP with Value 0, which is invalid. For AM and
		/// DF the span up to GetMax includes ranges that GetUF assigns to RR and GO, so lying
		/// between the bounds does not prove the UF.
		/// </summary>
		public static Cep GetMin(string uf)
		{
			if (uf == "AC") return new Cep(69900000);
			if (uf == "AL") return new Cep(57000000);
			if (uf == "AM") return new Cep(69000000);
			if (uf == "AP") return new Cep(68900000);
			if (uf == "BA") return new Cep(40000000);
			if (uf == "CE") return new Cep(60000000);
			if (uf == "DF") return new Cep(70000000);
			if (uf == "ES") return new Cep(29000000);
			if (uf == "GO") return new Cep(72800000);
			if (uf == "MA") return new Cep(65000000);
			if (uf == "MG") return new Cep(30000000);
			if (uf == "MS") return new Cep(79000000);
			if (uf == "MT") return new Cep(78000000);
			if (uf == "PA") return new Cep(66000000);
			if (uf == "PB") return new Cep(58000000);
			if (uf == "PE") return new Cep(50000000);
			if (uf == "PI") return new Cep(64000000);
			if (uf == "PR") return new Cep(80000000);
			if (uf == "RJ") return new Cep(20000000);
			if (uf == "RN") return new Cep(59000000);
			if (uf == "RO") return new Cep(78900000);
			if (uf == "RR") return new Cep(69300000);
			if (uf == "RS") return new Cep(90000000);
			if (uf == "SC") return new Cep(88000000);
			if (uf == "SE") return new Cep(49000000);
			if (uf == "SP") return new Cep(1000000);
			if (uf == "TO") return new Cep(77000000);
			return new Cep();
		}

		/// <summary>
		/// Each bound is the highest number GetUF maps to that UF, and an unknown uf gives Value 0,
		/// the same as GetMin.
		/// </summary>
		public static Cep GetMax(string uf)
		{
			if (uf == "AC") return new Cep(69999999);
			if (uf == "AL") return new Cep(57999999);
			if (uf == "AM") return new Cep(69899999);
			if (uf == "AP") return new Cep(68999999);
			if (uf == "BA") return new Cep(48999999);
			if (uf == "CE") return new Cep(63999999);
			if (uf == "DF") return new Cep(73699999);
			if (uf == "ES") return new Cep(29999999);
			if (uf == "GO") return new Cep(76999999);
			if (uf == "MA") return new Cep(65999999);
			if (uf == "MG") return new Cep(39999999);
			if (uf == "MS") return new Cep(79999999);
			if (uf == "MT") return new Cep(78899999);
			if (uf == "PA") return new Cep(68899999);
			if (uf == "PB") return new Cep(58999999);
			if (uf == "PE") return new Cep(56999999);
			if (uf == "PI") return new Cep(64999999);
			if (uf == "PR") return new Cep(87999999);
			if (uf == "RJ") return new Cep(28999999);
			if (uf == "RN") return new Cep(59999999);
			if (uf == "RO") return new Cep(78999999);
			if (uf == "RR") return new Cep(69399999);
			if (uf == "RS") return new Cep(99999999);
			if (uf == "SC") return new Cep(89999999);
			if (uf == "SE") return new Cep(49999999);
			if (uf == "SP") return new Cep(19999999);
			if (uf == "TO") return new Cep(77999999);
			return new Cep();
		}
	}
}
