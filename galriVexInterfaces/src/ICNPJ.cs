/*
 * Numeric database value that exposes DV, Filiais and Inscrição as integers.
 */
namespace galriVex.Interfaces
{
    public interface ICNPJ : IDbNumeralType
    {
        int DV { get; }
        int Filiais { get; }
        int Inscrição { get; }
    }
}
