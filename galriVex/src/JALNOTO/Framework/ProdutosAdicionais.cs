/*
 * Maps rows of the produtosadicionais table to objects with two integer columns, empresa and
 * plano, through the DBTableClass and DBColumnProperty attributes. The list methods pass a filter
 * clause and its argument to the inherited Itens or ActiveItens query. That query returns an
 * object array or null, and each element is cast to ProdutosAdicionais.
 */
using System;
using System.Collections.Generic;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO.Framework
{
    [DBTableClass("produtosadicionais")]
    public class ProdutosAdicionais : BaseClass, IDisposable
    {
        private bool disposed = false;

        public ProdutosAdicionais()
            : base()
        {
            this.Empresa = 0;
            this.Plano = 0;
            base.Clear();
        }

        public ProdutosAdicionais(Session session)
        {
            this.Inicialize(session);
            this.Empresa = 0;

            base.Clear();
        }

        #region "Declaracoes do Produtos Adicionais"

        [DBColumnProperty("empresa", DBFieldTypes.dbInt, 0, false, false)]
        public int Empresa { get; set; }

        [DBColumnProperty("plano", DBFieldTypes.dbInt, 0, false, false)]
        public int Plano { get; set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (!disposed)
            {
                // Only records that disposal happened and releases nothing, so a second call,
                // including the one from the finalizer, does nothing further.
                disposed = true;
            }
        }

        ~ProdutosAdicionais() { Dispose(); }

        #endregion

        public List<ProdutosAdicionais> Itens(PublishStatus status)
        {
            List<ProdutosAdicionais> list = new List<ProdutosAdicionais>();

            // @arg1 is bound to status, rows come back ordered by updatedate, and a null array
            // leaves the returned list empty.
            object[] o = this.Itens("disabled = @arg1 order by updatedate", status);

            if (o != null)
                foreach (Object item in o)
                    list.Add((ProdutosAdicionais)item);

            return list;
        }

        public List<ProdutosAdicionais> Itens(int Empresa)
        {
            List<ProdutosAdicionais> list = new List<ProdutosAdicionais>();

            object[] o = this.Itens("empresa = @arg1 order by updatedate", Empresa);

            if (o != null)
                foreach (Object item in o)
                    list.Add((ProdutosAdicionais)item);

            return list;
        }

        public List<ProdutosAdicionais> ActiveItens()
        {
            List<ProdutosAdicionais> list = new List<ProdutosAdicionais>();

            // Delegates to the status overload with PublishStatus.Ativo and copies its result into
            // a new list.
            list.AddRange(this.Itens(PublishStatus.Ativo));

            return list;
        }

        public List<ProdutosAdicionais> ActiveItens(int empresa)
        {
            List<ProdutosAdicionais> list = new List<ProdutosAdicionais>();


            // Unlike Itens(int), the empresa value is written directly into the clause text
            // instead of being passed as an @arg1 argument.
            object[] o = this.ActiveItens("empresa = " + empresa.ToString() + " order by updatedate");

            if (o != null)
                foreach (Object item in o)
                    list.Add((ProdutosAdicionais)item);

            return list;
        }
    }
}
