/*
 * Numeric database value exposing integer DV and ValorUnico alongside Value.
 */
namespace galriVex.Interfaces
{
    public interface ICPF : IDbNumeralType
    {
        int DV { get; }
        int ValorUnico { get; }
        double Value { get; }
    }
}
