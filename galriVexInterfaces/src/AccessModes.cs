using System.Collections.Generic;

namespace galriVex.Interfaces
{
    /// <summary>
    /// Lista de possíveis permissões de acesso
    /// </summary>
    public enum AccessModes
    {
        None = 0,
        Read = 1,
        Write = 2,
        List = 4,
        View = 8,
        Execute = 16,
        Send = 32,
        Receive = 64,
        Print = 128,
        Delete = 256
    }
}
