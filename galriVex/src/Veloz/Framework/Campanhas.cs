/*
 * Maps a row of the campanhas table and links the campaign to users and to clients by CPF. The
 * count properties query campanhasxclientes rows with disabled 0 or 2, split by atendido above
 * zero or equal to zero, and optionally limited to the logged user. Each count returns 0 until the
 * campaign has an ID. SaveAll and InsertAll save the campaign, write a campanhasxusers row per
 * user, then replace the campaign's client rows, dealing clients to users in rotation. The
 * overloads differ in whether clients arrive as Clientes or as raw CPF values.
 */
using System;
using System.Collections.Generic;
using galriVex.JALNOTO.Framework;
using galriVex.Framework.Business;

/* Table: campanhas */

namespace galriVex.Veloz.Framework
{
	[DBTableClass("campanhas")]
	public class Campanhas : BaseClass
	{
		/// <summary>
		/// No session is passed here; SetSession can attach one later.
		/// </summary>
		public Campanhas()
			: base()
		{

		}
		
		public Campanhas(Session session)
			: base(session)
		{
			Inicialize( session );

			/* default property initialization */
			this.Nome = "";
		}

		[DBColumnProperty("nome", DBFieldTypes.dbVarChar, 50, false, false)]
		public string Nome { get; set; }
		
		/// <summary>
		/// Counts clients of this campaign assigned to the logged user with atendido above zero, so
		/// Session.LoggedUser must be set.
		/// </summary>
		public int Atendidos
		{
			get
			{
				
				// An unsaved campaign, with ID 0 or less, skips the query and reports 0.
				if (ID > 0)
				{
					return this.Session.ExecuteScalar("select count(*) from campanhasxclientes where (disabled = 0 or disabled = 2) and campanha = @arg1 and atendido > 0 and usuarioid = @arg2", new object[] { ID, Session.LoggedUser.ID });
				}
				else
					return 0;
			}
		}		
		
		/// <summary>
		/// The same count across all users.
		/// </summary>
		public int AtendidosGeral
		{
			get
			{

				if (ID > 0)
				{
					return this.Session.ExecuteScalar("select count(*) from campanhasxclientes where (disabled = 0 or disabled = 2) and campanha = @arg1 and atendido > 0", new object[] { ID });
				}
				else
					return 0;
			}
		} 

		public void SetSession(Session session)
		{
			this.Session = session;
		}
		
		/// <summary>
		/// Counts the logged user's clients with atendido equal to zero.
		/// </summary>
		public int Pendentes
		{
			get
			{
				
				if (ID > 0)
				{
					return this.Session.ExecuteScalar("select count(*) from campanhasxclientes where (disabled = 0 or disabled = 2) and campanha = @arg1 and atendido = 0 and usuarioid = @arg2", new object[] { ID, Session.LoggedUser.ID });
				}
				else
					return 0;
			}
		}

		/// <summary>
		/// true selects Inativo campaigns and false selects Ativo ones. When the base Itens returns
		/// null, the result is an empty list.
		/// </summary>
		public List<Campanhas> Itens(bool Disabled)
		{
			List<Campanhas> itens = new List<Campanhas>();
			
			int disabled = (int)PublishStatus.Ativo;
			if (Disabled)
				disabled = (int)PublishStatus.Inativo;
			
			object[] nas = Itens("disabled = @arg1", new object[] { disabled });
			if (nas != null)
			{
				foreach (Campanhas cpn in nas)
					itens.Add(cpn);
			}
			return itens;
		}
		/// <summary>
		/// Passes the enum value itself as the query argument, whereas the bool overload converts
		/// it to int first.
		/// </summary>
		public List<Campanhas> Itens(PublishStatus status)
		{
			List<Campanhas> itens = new List<Campanhas>();

			object[] nas = Itens("disabled = @arg1 ", new object[] { status });
			if (nas != null)
			{
				foreach (Campanhas campanha in nas)
					itens.Add(campanha);
			}
			return itens;
		}


		public int PendentesGeral
		{
			get
			{

				if (ID > 0)
				{
					return this.Session.ExecuteScalar("select count(*) from campanhasxclientes where (disabled = 0 or disabled = 2) and campanha = @arg1 and atendido = 0", new object[] { ID });
				}
				else
					return 0;
			}
		}

		/// <summary>
		/// Always 0; no query stands behind it.
		/// </summary>
		public int Propostas
		{
			get
			{
				return 0;

			}
		}

		[DBColumnProperty("serverFileName", DBFieldTypes.dbChar, 255, false, false)]
		public string ServerFileName { get; set; }


		/* saves in one bulk all the campaigns for all the defined users for all the selected customers
		 * the algorithm automatically split the customers insertions between all users
		 */ 
		public int SaveAll(List<Usuarios> usuarios, List<Clientes> clientes)
		{
			/* saves the general campaign */
			int ret = this.Save();
			// Existing user links are deleted and rewritten. If one link insert fails, the
			// campaign row is deleted and -1 is returned before any client rows are touched.
			if (ret > 0)  /* user campaigns are optin, each direct user campaign must be made over a raw insert */
			{
				if (usuarios != null)
				{
					this.Session.ExecuteNonQuery("delete from campanhasxusers where campanha = @arg1", new object[] { this.ID });
					foreach (Usuarios usuario in usuarios)
					{
						CampanhasXUsuarios cxu = new CampanhasXUsuarios(Session);
						cxu.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
						cxu.ID = -1;
						cxu.UpdateDate = DateTime.Now;
						cxu.Version = 2;
						cxu.Campanha = this.ID;
						cxu.Usuario = usuario.ID;

						if (cxu.Insert() <= 0)
						{
							this.Session.ExecuteNonQuery("delete from campanhas where id = @arg1", new object[] { this.ID });
							return -1;
						}
					}

					// i walks round the user list: with 3 users and 7 clients, the clients go to
					// users 0, 1, 2, 0, 1, 2, 0.
					int i = 0;

					if (clientes != null)
					{
						// The campaign's client rows are replaced rather than merged.
						this.Session.ExecuteNonQuery("delete from campanhasxclientes where campanha = @arg1", new object[] { this.ID });
						foreach (Clientes cliente in clientes)
						{
							// With an empty user list, the old client rows are still deleted but
							// none are written.
							if (usuarios.Count > 0)
							{
								campanhasxclientes cpxc = new campanhasxclientes(Session);
								cpxc.Campanha = this.ID;
								cpxc.ClienteCPF = cliente.cpf;
								cpxc.UsuarioID = usuarios[i].ID;
								cpxc.Save();
								i++;

								if (i >= usuarios.Count)
									i = 0;
							}
						}
						return ret;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Same steps as the Clientes overload, but it takes CPF values directly and does not set
		/// UpdateDate on the user links.
		/// </summary>
		public int SaveAll(List<Usuarios> usuarios, List<double> clientes)
		{
			/* saves the general campaign */
			int ret = Save();
			if (ret > 0)  /* user campaigns are optin, each direct user campaign must be made over a raw insert */
			{
				if (usuarios != null)
				{
					this.Session.ExecuteNonQuery("delete from campanhasxusers where campanha = @arg1", new object[] { this.ID });
					foreach (Usuarios usuario in usuarios)
					{
						CampanhasXUsuarios cxu = new CampanhasXUsuarios(Session);
						cxu.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
						cxu.ID = -1;
						cxu.Version = 2;
						cxu.Campanha = this.ID;
						cxu.Usuario = usuario.ID;

						if (cxu.Insert() <= 0)
						{
							this.Session.ExecuteNonQuery("delete from campanhas where id = @arg1", new object[] { this.ID });
							return -1;
						}
					}

					int i = 0;

					if (clientes != null)
					{
						this.Session.ExecuteNonQuery("delete from campanhasxclientes where campanha = @arg1", new object[] { this.ID });
						foreach (double cliente in clientes)
						{
							if (usuarios.Count > 0)
							{
								campanhasxclientes cpxc = new campanhasxclientes(Session);
								cpxc.Campanha = this.ID;
								cpxc.ClienteCPF = cliente;
								cpxc.UsuarioID = usuarios[i].ID;
								cpxc.Save();
								i++;

								if (i >= usuarios.Count)
									i = 0;
							}
						}
						return ret;
					}
				}
			}
			return ret;
		}

		/* inserts in one bulk all the campaigns for all the defined users for all the selected customers
		 * the algorithm automatically split the customers insertions between all users
		 */
		public int InsertAll(List<Usuarios> usuarios, List<Clientes> clientes)
		{
			/* saves the general campaign */
			int ret = Save();
			// Unlike SaveAll, existing user links are not deleted first and a failed link save
			// does not stop the method. Client rows are still replaced and dealt in rotation. When
			// usuarios is null, only the campaign save happens.
			if (ret > 0 && usuarios != null)  /* user campaigns are optin, each direct user campaign must be made over a raw insert */
			{
				foreach (Usuarios usuario in usuarios)
				{
					CampanhasXUsuarios cxu = new CampanhasXUsuarios(Session);
					cxu.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
					cxu.ID = -1;
					cxu.UpdateDate = DateTime.Now;
					cxu.Version = 2;
					cxu.Campanha = this.ID;
					cxu.Usuario = usuario.ID;
					cxu.Save();
				}

				int i = 0;

				if (clientes != null)
				{
					this.Session.ExecuteNonQuery("delete from campanhasxclientes where campanha = @arg1", new object[] { this.ID });
					foreach (Clientes cliente in clientes)
					{
						if (usuarios.Count > 0)
						{
							campanhasxclientes cpxc = new campanhasxclientes(Session);
							cpxc.Campanha = this.ID;
							cpxc.ClienteCPF = cliente.cpf;
							cpxc.UsuarioID = usuarios[i].ID;
							cpxc.Save();
							i++;

							if (i >= usuarios.Count)
								i = 0;
						}
					}
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// The CPF-value version of InsertAll, following the same steps.
		/// </summary>
		public int InsertAll(List<Usuarios> usuarios, List<double> CPFs)
		{
			/* saves the general campaign */
			int ret = Save();
			if (ret > 0 && usuarios != null)  /* user campaigns are optin, each direct user campaign must be made over a raw insert */
			{
				foreach (Usuarios usuario in usuarios)
				{
					CampanhasXUsuarios cxu = new CampanhasXUsuarios(Session);
					cxu.Disabled = galriVex.Veloz.Framework.PublishStatus.Ativo;
					cxu.ID = -1;
					cxu.UpdateDate = DateTime.Now;
					cxu.Version = 2;
					cxu.Campanha = this.ID;
					cxu.Usuario = usuario.ID;
					cxu.Save();
				}

				int i = 0;

				if (CPFs != null)
				{
					this.Session.ExecuteNonQuery("delete from campanhasxclientes where campanha = @arg1", new object[] { this.ID });
					foreach (double cliente in CPFs)
					{
						if (usuarios.Count > 0)
						{
							campanhasxclientes cpxc = new campanhasxclientes(Session);
							cpxc.Campanha = this.ID;
							cpxc.ClienteCPF = cliente;
							cpxc.UsuarioID = usuarios[i].ID;
							cpxc.Save();
							i++;

							if (i >= usuarios.Count)
								i = 0;
						}
					}
					return ret;
				}
			}
			return ret;
		}
	}
}
