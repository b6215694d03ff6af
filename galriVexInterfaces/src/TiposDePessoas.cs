/*
 * Kinds used by IIdentification.TipoDePessoa; NI is first, so the default value is NI.
 */
namespace galriVex.Interfaces
{
    public enum TiposDePessoas { NI, Juridica, Fisica }
}
