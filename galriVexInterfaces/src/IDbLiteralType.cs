/*
 * Comparable string-valued database type, set through SetValue, that reports a Valid flag.
 */
namespace galriVex.Interfaces
{
    public interface IDbLiteralType : System.IComparable
    {
        string Value { get; }
        void SetValue(string value);
        bool Valid { get; }
        string ToString();
        int GetHashCode();
        bool Equals(object obj);
    }
}
