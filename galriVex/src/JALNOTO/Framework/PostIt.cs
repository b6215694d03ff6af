/*
 * Maps a post-it record onto the postit table through the column attributes on its properties, and
 * turns the untyped object arrays returned by the base class queries into typed lists. The session
 * constructor initializes the object and zeroes every mapped field, with an empty summary. The
 * date-range query collects the records updated by a user and then repeats for each user whose
 * master is that user, appending their records as well.
 */
using System;
using System.Collections.Generic;
using galriVex.Veloz.Framework;
using System.Data.Common;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.UI;
namespace galriVex.JALNOTO.Framework
{
    [DBTableClass("postit")]
    public class PostIt : BaseClass, IDisposable
    {
        private bool disposed = false;
        public override string ToString()
        {
            return Resumo;
        }
        public PostIt() { }
        public PostIt(galriVex.Veloz.Framework.Session session)
        {
            Inicialize(session);
            this.Cliente = 0;
            this.Empresa = 0;
            this.Resumo = "";
            this.Matricula = 0;
        }

        [DBColumnProperty("cliente", DBFieldTypes.dbBigint, 0, false, false)]
        public double Cliente { get; set; }
        [DBColumnProperty("empresa", DBFieldTypes.dbInt, 50, false, false)]
        public int Empresa { get; set; }
        [DBColumnProperty("resumo", DBFieldTypes.dbVarChar, 500, false, false)]
        public String Resumo { get; set; }
        [DBColumnProperty("matricula", DBFieldTypes.dbBigint, 0, false, false)]
        public double Matricula { get; set; }

        /// <summary>
        /// Dispose only sets the flag so a later call does nothing; the finalizer below calls it
        /// too.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~PostIt()
        {
            this.Dispose();
        }

        public List<PostIt> Itens(PublishStatus status)
        {
            List<PostIt> itens = new List<PostIt>();
            // The status is bound as @arg1 and compared with the disabled column.
            object[] encontrados = Itens("disabled = @arg1", status);
            if (encontrados != null)
            {
                foreach (PostIt cs in encontrados)
                {
                    itens.Add(cs);
                }
            }
            return itens;
        }
        public List<PostIt> ActiveItens()
        {
            List<PostIt> itens = new List<PostIt>();
            object[] encontrados = base.ActiveItens();
            if (encontrados != null)
            {
                foreach (PostIt cs in encontrados)
                {
                    itens.Add(cs);
                }
            }
            return itens;
        }

        public List<PostIt> ActiveItens(DateTime inicial, DateTime final, int usuario)
        {
            List<PostIt> itens = new List<PostIt>();
            // Both date bounds are inclusive, and only records that are not disabled are returned.
            object[] encontrados = Itens("disabled = 0 and updatedate >= @arg1 and updatedate <= @arg2 and updateuser = @arg3", inicial, final, usuario);
            if (encontrados != null)
            {
                foreach (PostIt item in encontrados)
                {
                    itens.Add(item);
                }
            }
            // Each row's first column is a subordinate user id; a row equal to the user's own id
            // is skipped so a user recorded as its own master does not recurse into itself.
            foreach (Object[] x in Session.GetObjects("select id from usuarios where master = @arg1", usuario))
            {
                if (x[0].ToString() != usuario.ToString())
                {
                    // Recursion also pulls in deeper levels: if user 5 masters 7 and 7 masters 9,
                    // the list holds the items of 5, then 7, then 9.
                    itens.AddRange(ActiveItens(inicial, final, Int32.Parse(x[0].ToString())));
                }
            }
            return itens;
        }
    }
}
