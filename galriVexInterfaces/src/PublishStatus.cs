/*
 * Record status values; the numbering skips 2, so Excluido is 3.
 */
namespace galriVex.Interfaces
{
    public enum PublishStatus { Ativo = 0, Inativo = 1, Excluido = 3 }
}
