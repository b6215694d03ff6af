/*
 * Numeric database value exposing ICNPJ and ICPF members, a TiposDePessoas kind, DV and
 * ValorUnico.
 */
namespace galriVex.Interfaces
{
    public interface IIdentification : IDbNumeralType
    {
        ICNPJ CNPJ { get; }
        ICPF CPF { get; }
        TiposDePessoas TipoDePessoa { get; }
        int DV { get; }
        int ValorUnico { get; }
    }
}
