/*
 * Internal numeric database value with a DateTime Data, an Add taking an int, and GetPendentes.
 */
using System;

namespace galriVex.Interfaces
{
    interface IPrazo : IDbNumeralType
    {
        void Add(int plano);
        DateTime Data { get; }
        int GetPendentes();
    }
}
