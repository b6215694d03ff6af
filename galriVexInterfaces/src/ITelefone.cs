/*
 * Internal numeric database value exposing DDD and Numero as strings.
 */
namespace galriVex.Interfaces
{
    interface ITelefone : IDbNumeralType
    {
        string DDD { get; }
        string Numero { get; }
    }
}
