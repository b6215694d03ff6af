/*
 * Comparable database type holding a double Value, settable from either a double or a string.
 */
namespace galriVex.Interfaces
{
    public interface IDbNumeralType : System.IComparable
    {
        double Value { get; }
        void SetValue(double value);
        void SetValue(string value);
        bool Valid { get; }
        string ToString();
        int GetHashCode();
        bool Equals(object obj);
    }
}
