/*
 * Internal numeric database value exposing a DateTime Data and an integer from GetIdade.
 */
using System;

namespace galriVex.Interfaces
{
    interface INascimento : IDbNumeralType
    {
        DateTime Data { get; }
        int GetIdade();
    }
}
