using System;
namespace galriVex.Interfaces
{

    /// <summary>
    /// Cria um evento a ser passado como argumento para os eventos
    /// </summary>

    public class BaseClassEventArgs : EventArgs
    {
        IBaseClass owner;

        public BaseClassEventArgs() { }
        public BaseClassEventArgs(IBaseClass owner) { this.Owner = owner; }
        public IBaseClass Owner
        {
            get { return owner; }
            internal set { owner = value; }
        }

    }



    /// <summary>
    /// Cria um evento a ser passado como argumento para os eventos de solicitação de dados
    /// </summary>
    public class BaseClassDataRequestEventArgs : BaseClassEventArgs
    {
        bool cancel;

        public BaseClassDataRequestEventArgs() { }
        public BaseClassDataRequestEventArgs(IBaseClass owner) { this.Owner = owner; }
        public bool Cancel { get { return this.cancel; } set { this.cancel = value; } }
    }

}
