/*
 * Maps one financial statement entry to the "extratofinanceiro" table through its column
 * attributes: debit or credit type, company, confirmation flag, amount as text, base date, title
 * and document. Both constructors assign the same defaults and then call Clear; the session
 * overload first calls Inicialize. The query methods pass a filter string to inherited Itens or
 * ActiveItens overloads and copy the results into a new list, which stays empty when the base
 * returns null.
 */
using System;
using System.Collections.Generic;
using galriVex.Veloz.Framework;
namespace galriVex.JALNOTO.Framework
{
	[DBTableClass("extratofinanceiro")]
	public class ExtratoFinanceiro : BaseClass, IDisposable
	{
		private bool disposed = false;
		public ExtratoFinanceiro() 
		{			
			this.DataBase = DateTime.Now;
			this.Documento = "";
			this.Empresa = 0;
			this.Titulo = "";
			this.TipoDeRegistro = TipoRegistro.Credito;
			// The amount column is varchar(20), so the default amount is the text "0" rather than
			// a number.
			this.Valor = "0";
			this.Confirmado = 0;
			Clear();
		}
		public ExtratoFinanceiro(Session session)
		{
			Inicialize(session);
			this.DataBase = DateTime.Now;
			this.Documento = "";
			this.Empresa = 0;
			this.Titulo = "";
			this.TipoDeRegistro = TipoRegistro.Credito;
			this.Valor = "0";
			this.Confirmado = 0;
			Clear();
		}
		#region Properties
		[DBColumnProperty("tiporegistro", DBFieldTypes.dbInt, 0, false, false)]
		public TipoRegistro TipoDeRegistro
		{
			get;
			set;
		}
		[DBColumnProperty("empresa", DBFieldTypes.dbInt, 0, false, false)]
		public int Empresa
		{
			get;
			set;
		}

		[DBColumnProperty("confirmado", DBFieldTypes.dbInt, 0, false, false)]
		public int Confirmado
		{
			get;
			set;
		}
		[DBColumnProperty("valor", DBFieldTypes.dbVarChar, 20, false, false)]
		public string Valor
		{
			get;
			set;
		}
		[DBColumnProperty("datab", DBFieldTypes.dbDate, 0, false, false)]
		public DateTime DataBase
		{
			get;
			set;
		}
		[DBColumnProperty("titulo", DBFieldTypes.dbVarChar, 255, false, false)]
		public String Titulo
		{
			get;
			set;
		}
		[DBColumnProperty("documento", DBFieldTypes.dbVarChar, 255, false, false)]
		public String Documento
		{
			get;
			set;
		}

		#endregion
		public void Dispose()
		{
			// Only sets the flag, so repeated calls, including the one from the finalizer, do
			// nothing more.
			if (!this.disposed)
			{
				this.disposed = true;
			}
		}

		~ExtratoFinanceiro() 
		{
			this.Dispose();
		}
		public enum TipoRegistro
		{
			/// <summary>
			/// The tiporegistro int column stores Debito as 1 and Credito as 2.
			/// </summary>
			Debito=1,
			Credito=2
		}
		#region Métodos de Classe

		#region Consultas
		public List<ExtratoFinanceiro> Itens(PublishStatus status)
		{
			List<ExtratoFinanceiro> itens = new List<ExtratoFinanceiro>();
			// The status goes in as parameter @arg1 and is compared with the disabled column.
			var items = this.Itens("disabled = @arg1 order by updatedate", new object[] { status });
			if (items != null)
			{
				foreach (ExtratoFinanceiro item in items)
					itens.Add(item);
			}
			return itens;
		}
		public List<ExtratoFinanceiro> Itens(int Empresa)
		{
			List<ExtratoFinanceiro> itens = new List<ExtratoFinanceiro>();
			var items = this.Itens("empresa = @arg1 order by updatedate", new object[] { Empresa });
			if (items != null)
			{
				foreach (ExtratoFinanceiro item in items)
					itens.Add(item);
			}
			return itens;
		}
		public List<ExtratoFinanceiro> ActiveItens()
		{
			List<ExtratoFinanceiro> itens = new List<ExtratoFinanceiro>();
			// Active here means rows whose disabled column equals PublishStatus.Ativo.
			itens.AddRange(this.Itens(PublishStatus.Ativo));
			return itens;
		}
		public List<ExtratoFinanceiro> ActiveItens(Int32 empresa)
		{
			List<ExtratoFinanceiro> itens = new List<ExtratoFinanceiro>();
			// The company number is put into the text directly, e.g. 7 gives "empresa = 7 order by
			// updatedate".
			var items = this.ActiveItens("empresa = " + empresa + " order by updatedate");
			if (items != null)
			{
				foreach (ExtratoFinanceiro item in items)
					itens.Add(item);
			}
			return itens;
		}
		#endregion
		#endregion
	}
}
