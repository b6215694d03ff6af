/*
 * Assembly-internal numeric database value whose GetUF returns a string.
 */
namespace galriVex.Interfaces
{
    interface ICep : IDbNumeralType
    {
        string GetUF();
        double Value { get; }
    }
}
