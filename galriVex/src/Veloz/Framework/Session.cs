/*
 * Holds a user's database session: two MySQL connection strings are built once at construction,
 * and every query helper opens a fresh connection through GetConnection, which tries the preferred
 * server first and then the other one. ExecuteScalar, ExecuteNonQuery and GetDataReader all get
 * their command from GetCommand, which binds positional values as @arg1, @arg2 and so on, typed by
 * each value's runtime type; GetFirstObject, GetFirstString, GetFirstInt and GetObjects read
 * through GetDataReader. Login state is kept in LoggedUser, LoggedEmpresa, SSID and the Bloqueios
 * permission list: Sigin authenticates and writes the session id to usuarios.logsession,
 * Initialize loads the permissions that AçãoConcedida checks, and Disconect clears them. Most
 * failures are logged through LogError.AddError and turned into a default result, but
 * ExecuteNonQuery rethrows after cleaning up.
 */
namespace galriVex.Veloz.Framework
{
   using galriVex.Framework;
   using galriVex.Interfaces;
   using galriVex.Veloz.Framework.DataLayer;
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.Data.SqlClient;
   using System.Web;
   using System.Web.SessionState;

   /// <summary>
   /// No database connection is held between calls, so an instance only carries connection strings,
   /// server choice and login state.
   /// </summary>
   public class Session : IDisposable
   {
      #region Privacy Data
      /// <summary>
      /// Set by the first Dispose, so later calls, including the one from the finalizer, do
      /// nothing.
      /// </summary>
      private bool disposed;
      /// <summary>
      /// Backing field for the lazily created Connections property.
      /// </summary>
      galriVex.Framework.Connections _Connections;
      /// <summary>
      /// Which server GetConnection tries first; GetConnection overwrites it with the server that
      /// actually opened (Dedicated for the first string, Shared for the second).
      /// </summary>
      public Servers SelectedServer { get; set; }
      #endregion

      #region Defaults

      /// <summary>
      /// Primary and secondary connection strings; they differ only in host, and Dispose sets both
      /// to null.
      /// </summary>
      string _ConnectionString1 = "";
      string _ConnectionString2 = "";
      /// <summary>
      /// Result of the last login attempt or Initialize call; Sigin returns it and Disconect resets
      /// it.
      /// </summary>
      bool connected = true;

      public Modulos Modulos = new Modulos();

      /// <summary>
      /// Builds both connection strings with the same login, password, port, catalog and timeout,
      /// so only the host differs; nothing is opened here.
      /// </summary>
      public Session(string ServerName1, string ServerName2, string Login, string Password, string Catalog, int TimeOut, string SessionID, int Port)
      {
         // "MYSQL" lowercases to "mysql", so Provider becomes ConnectorProvider.MySQL and the
         // MySQL string format is used for both hosts.
         this._ConnectionString1 = GetConnectionResultString(Login, ServerName1, Password, Port, Catalog, TimeOut, "MYSQL");
         this._ConnectionString2 = GetConnectionResultString(Login, ServerName2, Password, Port, Catalog, TimeOut, "MYSQL");
         SSID = SessionID;
      }

      /// <summary>
      /// Refreshes LastAccess. With a logged user it reloads the permission rows for the user's
      /// group and marks the session connected; without one it only marks it disconnected and
      /// leaves Bloqueios as it was.
      /// </summary>
      internal void Initialize()
      {
         LastAccess = DateTime.Now;
         if (this.LoggedUser != null)
         {
            // ActiveItens returns object[], so each item is cast to Bloqueios in the loop below.
            object[] bloqueios = new Bloqueios(this).ActiveItens("[gpoid] = @arg1", this.LoggedUser.GPOID);
            // A new list on every call replaces the earlier permissions instead of adding to them.
            Bloqueios = new List<Bloqueios>();
            foreach (Bloqueios item in bloqueios)
            {
               Bloqueios.Add(item);
            }
            connected = true;
         }
         else
         {
            connected = false;
         }
      }

      /// <summary>
      /// Created on first read; assigning null makes the next read create a new instance.
      /// </summary>
      public galriVex.Framework.Connections Connections
      {
         get
         {
            if (_Connections == null)
               _Connections = new galriVex.Framework.Connections();
            return _Connections;
         }
         set
         {
            _Connections = value;
         }
      }

      /// <summary>
      /// Each call creates a new connection that the caller owns and must close and dispose. Trace:
      /// SelectedServer is Any and host 1 is down, so the first error is logged, host 2 opens,
      /// Servidor becomes "Servidor2" and SelectedServer becomes Shared, so later calls try host 2
      /// first. If SelectedServer is none of Any, Dedicated or Shared, nothing is attempted and
      /// null is returned.
      /// </summary>
      public IDbConnection GetConnection()
      {
         IDbConnection l_conn = null;

         if (SelectedServer == Servers.Any ||
            SelectedServer == Servers.Dedicated)
         {
            try
            {
               // Any and Dedicated both start with the first connection string.
               l_conn = new MySql.Data.MySqlClient.MySqlConnection(_ConnectionString1);
               l_conn.Open();
               this.Servidor = "Servidor1";
               SelectedServer = Servers.Dedicated;
            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex, this, "Erro ao conectar ao servidor1. tentativa de servidor 2 sendo executada!");
               try
               {
                  l_conn = new MySql.Data.MySqlClient.MySqlConnection(_ConnectionString2);
                  l_conn.Open();
                  this.Servidor = "Servidor2";
                  // Recording the server that worked makes the fallback persist for later calls.
                  SelectedServer = Servers.Shared;
               }
               catch (Exception ex2)
               {
                  l_conn.Dispose();
                  LogError.AddError(this, ex2, this, "Erro ao conectar ao servidor2.!");
               }
            }
         }
         else if (SelectedServer == Servers.Shared)
         {
            try
            {
               // Shared starts with the second string and falls back to the first.
               l_conn = new MySql.Data.MySqlClient.MySqlConnection(_ConnectionString2);
               l_conn.Open();
               this.Servidor = "Servidor2";
               SelectedServer = Servers.Shared;
            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex, this, "Erro ao conectar ao servidor1. tentativa de servidor 2 sendo executada!");
               try
               {
                  l_conn = new MySql.Data.MySqlClient.MySqlConnection(_ConnectionString1);
                  l_conn.Open();
                  this.Servidor = "Servidor1";
                  // Opening the first string moves the preference back to Dedicated.
                  SelectedServer = Servers.Dedicated;
               }
               catch (Exception ex2)
               {
                  l_conn.Dispose();
                  LogError.AddError(this, ex2, this, "Erro ao conectar ao servidor2.!");
               }
            }
         }

         return l_conn;
      }

      /// <summary>
      /// Returns the first column of the first row, parsed as int through its text, e.g. count(*) =
      /// 42 gives "42" and then 42. No row (null result), DBNull (empty text) or non-integer text
      /// makes the parse or ToString throw; the catch then cleans up, logs and the method returns
      /// -1.
      /// </summary>
      public int ExecuteScalar(string SQLQuery, params object[] ConditionalParams)
      {
         IDbConnection l_conn = GetConnection();
         IDbCommand l_cmd = null;

         try
         {
            l_cmd = GetCommand(l_conn, SQLQuery, ConditionalParams);
            // GetConnection normally returns an open connection; the connection is opened here
            // only when it is still closed.
            if (l_conn.State == ConnectionState.Closed)
               l_conn.Open();
            int __return = int.Parse(l_cmd.ExecuteScalar().ToString());
            // On success the connection and command are released before returning; the catch
            // repeats this cleanup for the failure path.
            l_conn.Close();
            l_cmd.Dispose(); l_cmd = null;
            l_conn.Dispose(); l_conn = null;
            return __return;
         }
         catch (Exception ex)
         {
            if (l_cmd != null)
               l_cmd.Dispose(); l_cmd = null;
            if (l_conn != null)
            {
               if (l_conn.State == ConnectionState.Open)
                  l_conn.Close();
               l_conn.Dispose(); l_conn = null;
            }
            LogError.AddError(this, ex,this, "ExecuteScalar(string sqlquery, paramns, conditionalparams)");
         }
         // Reached only after the catch, so -1 marks a logged failure.
         return -1;
      }

      /// <summary>
      /// Passes the query through DataLayerClass.ConvertColunsName with the given class before
      /// running it.
      /// </summary>
      public int ExecuteScalar(BaseClass DataBaseClass, string SQLQuery, params object[] ConditionalParams)
      {
         return ExecuteScalar(DataLayerClass.ConvertColunsName(DataBaseClass, SQLQuery), ConditionalParams);
      }

      /// <summary>
      /// Maps the provider text case-insensitively: "mysql" to MySQL, "mssql" to SqlServer,
      /// anything else to None. It also sets the Provider property as a side effect before
      /// delegating.
      /// </summary>
      private string GetConnectionResultString(string _connectionlogin, string _connectiondatasource,
         string _connectionpassword, int ConnectionPort, string ConnectionCatalog, int _connectiontimeout, string provider)
      {

         if (provider.ToLower() == "mysql")
            this.Provider = ConnectorProvider.MySQL;
         else if (provider.ToLower() == "mssql")
            Provider = ConnectorProvider.SqlServer;
         else
            Provider = ConnectorProvider.None;

         return GetConnectionResultString(_connectionlogin, _connectiondatasource, _connectionpassword, ConnectionPort, ConnectionCatalog, _connectiontimeout, Provider);
      }

      /// <summary>
      /// SqlServer: a port above 0 gives a TCP host,port string, else a non-empty password gives
      /// SQL login, else integrated security. MySQL: a port above 0 gives Server, Port, Database,
      /// Uid and Pwd with no timeout; without a port, a timeout above 0 is prefixed as Default
      /// Command Timeout.
      /// </summary>
      private string GetConnectionResultString(string _connectionlogin, string _connectiondatasource,
         string _connectionpassword, int ConnectionPort, string ConnectionCatalog, int _connectiontimeout, ConnectorProvider provider)
      {
         string __result = "";

         // Assigns Provider again, so it ends as the value for the latest string built.
         Provider = provider;

         if (Provider == ConnectorProvider.SqlServer)
         {
            //BANCO DE DADOS SENDO UTILIZADO
            if (ConnectionPort > 0)
               __result = "Network Library=DBMSSOCN;Data Source="
                                     + _connectiondatasource + "," + ConnectionPort
                                     + ";Initial Catalog=" + ConnectionCatalog + ";User ID=" + _connectionlogin + ";Password=" + _connectionpassword;

            else if (_connectionpassword != "")
               __result = "Persist Security Info=True;"
                                     + "User ID=" + _connectionlogin
                                     + ";Password=" + _connectionpassword
                                     + ";Initial Catalog=" + ConnectionCatalog
                                     + ";Data Source=" + _connectiondatasource;

            else
               __result = "Data Source=" + _connectiondatasource
                  + ";Initial Catalog=" + ConnectionCatalog
                  + ";Integrated Security=SSPI";
         }

         else if (Provider == ConnectorProvider.MySQL)
         {
            // Example: host db1, port 3306, catalog app, login u, password p gives "Server = db1;
            // Port = 3306; Database = app; Uid = u; Pwd = p;".
            if (ConnectionPort > 0)
               __result = "Server = " + _connectiondatasource
                                    + "; Port = " + ConnectionPort
                                    + "; Database = " + ConnectionCatalog
                                    + "; Uid = " + _connectionlogin
                                    + "; Pwd = " + _connectionpassword + ";";

            else if (_connectionpassword != "")
               if (_connectiontimeout > 0)
                  __result = "Default Command Timeout = " + _connectiontimeout + ";"
                                          + "  Server = " + _connectiondatasource
                                          + "; Database = " + ConnectionCatalog
                                          + "; Uid = " + _connectionlogin
                                          + "; Pwd = " + _connectionpassword + ";";
               else

                  __result = "Server = " + _connectiondatasource
                                          + "; Database = " + ConnectionCatalog
                                          + "; Uid = " + _connectionlogin
                                          + "; Pwd = " + _connectionpassword + ";";

            else
               __result = "Server = " + _connectiondatasource
                                    + "; Database = " + ConnectionCatalog
                                    + "; Uid = " + _connectionlogin
                                    + "; Pwd = " + _connectionpassword + ";";
         }
         // Stays empty when Provider is None.
         return __result;
      }

      /// <summary>
      /// Returns a DBBox that owns the open connection and the live reader. The caller must Dispose
      /// it to release the connection. On failure the partly built box is disposed, the error is
      /// logged and an empty DBBox is returned; callers check its DataReader for null.
      /// </summary>
      public DBBox GetDataReader(string SqlCommand, params object[] ConditionalParams)
      {
         IDbConnection l_conn = GetConnection();
         IDbCommand l_cmd = null;
         DBBox __result = null;

         try
         {
            l_cmd = GetCommand(l_conn, SqlCommand, ConditionalParams);
            __result = new DBBox();
            __result.Connection = l_conn;
            // Only a reader is produced here, so no adapter is attached.
            __result.DataAdapter = null;
            if (l_conn.State == ConnectionState.Closed)
               l_conn.Open();
            __result.DataReader = l_cmd.ExecuteReader();
            // Only the command is released; the connection stays open because the reader still
            // reads from it.
            l_cmd.Dispose(); l_cmd = null;
            return __result;

         }
         catch (Exception ex)
         {
            #region Catch
            if (__result != null)
               __result.Dispose(); __result = null;
            LogError.AddError(this, ex, this, "GetDataReader");
            #endregion
            return new DBBox();

         }

      }

      /// <summary>
      /// Returns the affected row count. Any failure while opening or executing is kept in l_ex,
      /// and the connection and command are closed and disposed before it is thrown again, so
      /// callers such as Sigin see the exception.
      /// </summary>
      public int ExecuteNonQuery(string SQLQuery, params object[] ConditionalParams)
      {
         IDbConnection l_conn = GetConnection();
         IDbCommand l_cmd = GetCommand(l_conn, SQLQuery, ConditionalParams);

         int l_result = 0;
         // Holds the failure until cleanup has run.
         Exception l_ex = null;
         try
         {
            if (l_conn.State == ConnectionState.Closed
               ) l_conn.Open();

            try
            {
               l_result = l_cmd.ExecuteNonQuery();
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
               LogError.AddError(this, ex, this, "Executenonquery");
               l_ex = ex;

            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex, this, "ExecuteNonquery");
               l_ex = ex;
            }
         }
         catch (Exception ex)
         {
            LogError.AddError(this, ex, this, "Executenonquery");
            l_ex = ex;
         }
         if (l_conn != null)
         {
            if (l_conn.State == ConnectionState.Open)
               l_conn.Close();
         }
         if (l_cmd != null)
            l_cmd.Dispose(); l_cmd = null;
         if (l_conn != null)
            l_conn.Dispose(); l_conn = null;

         // Rethrown only after the connection has been released.
         if (l_ex != null)
            throw l_ex;
         return l_result;
      }

      /// <summary>
      /// Same column-name conversion as the ExecuteScalar overload, applied to a DataClass.
      /// </summary>
      public int ExecuteNonQuery(DataClass DataBaseClass, string SQLQuery, params object[] ConditionalParams)
      {
         return ExecuteNonQuery(DataLayerClass.ConvertColunsName(DataBaseClass, SQLQuery), ConditionalParams);
      }
      public IDbCommand GetCommand(IDbConnection con, string SqlCommand, params object[] ConditionalParams)
      {
         IDbCommand __result = null;
         if (Provider == ConnectorProvider.MySQL || Provider == ConnectorProvider.None)
         {
            __result = new MySql.Data.MySqlClient.MySqlCommand();
            __result.Connection = con;
         }
         else
         {
            LogError.AddError(this, "sql nao implementado", this, "GetCommand()");
            throw new Exception("SqlServer não implementado kkdjd");
         }


         __result.CommandText = SqlCommand;

         // Parameters are collected first and attached to the command after the loop.
         List<IDbDataParameter> parâmetros = new List<IDbDataParameter>();
         if (ConditionalParams != null && ConditionalParams.Length > 0)
         {
            int indice = 0;
            foreach (object value in ConditionalParams)
            {
               IDbDataParameter l_pars = null;
               try
               {
                  // Incremented before use, so numbering starts at arg1 to match the @argN
                  // placeholders.
                  indice++;
                  if (Provider == ConnectorProvider.MySQL)
                     l_pars = new MySql.Data.MySqlClient.MySqlParameter();
                  else
                     l_pars = new SqlParameter();

                  l_pars.ParameterName = "arg" + indice;

                  // Wrapped numeric values bind their Value as a 64-bit integer.
                  if (value is IDbNumeralType)
                  {
                     l_pars.DbType = DbType.Int64;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int64;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.BigInt;

                     l_pars.Value = ((IDbNumeralType)value).Value;
                  }
                  else if (value is IDbLiteralType)
                  {
                     // Wrapped literal values bind their ToString text as VarChar.
                     l_pars.DbType = DbType.String;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.VarChar;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.VarChar;

                     l_pars.Value = value.ToString();
                  }

                  // Booleans are stored as 0 or 1 in a 16-bit integer, e.g. true binds 1.
                  if (value is Boolean)
                  {
                     l_pars.DbType = DbType.Int16;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int16;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Int;

                     l_pars.Value = 0;
                     if ((Boolean)value)
                        l_pars.Value = 1;
                  }
                  // Native int, short, long and double keep their own width and type.
                  if (value is int)
                  {
                     l_pars.DbType = DbType.Int32;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int32;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Int;
                     l_pars.Value = value;
                  }

                  if (value is short)
                  {
                     l_pars.DbType = DbType.Int16;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int16;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Int;
                     l_pars.Value = value;
                  }
                  if (value is long)
                  {
                     l_pars.DbType = DbType.Int64;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int64;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.BigInt;
                     l_pars.Value = value;
                  }

                  if (value is double)
                  {
                     l_pars.DbType = DbType.Double;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Double;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Float;
                     l_pars.Value = value;
                  }
                  // real values bind as MySQL Double; GetValue supplies the number.
                  if (value is real)
                  {
                     l_pars.DbType = DbType.Currency;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Double;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Real;
                     l_pars.Value = ((real)value).GetValue();
                  }

                  if (value is string)
                  {
                     l_pars.DbType = DbType.String;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.VarChar;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.VarChar;
                     l_pars.Value = value;
                  }

                  // DateTime binds unchanged with a DateTime type for both providers.
                  if (value is DateTime)
                  {
                     DateTime l_value = (DateTime)value;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.DateTime;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.DateTime;
                     l_pars.DbType = DbType.DateTime;
                     l_pars.Value = l_value;
                  }

                  // Enums bind their numeric value, e.g. a member defined as 2 binds 2. If the
                  // underlying type is not int, the unboxing cast throws; the catch logs it and
                  // the parameter is still added.
                  if (value is Enum)
                  {
                     l_pars.DbType = DbType.Int32;
                     if (Provider == ConnectorProvider.MySQL)
                        ((MySql.Data.MySqlClient.MySqlParameter)l_pars).MySqlDbType = MySql.Data.MySqlClient.MySqlDbType.Int32;
                     else
                        ((SqlParameter)l_pars).SqlDbType = SqlDbType.Int;
                     l_pars.Value = (int)Enum.ToObject(value.GetType(), value);
                  }

                  // A Type binds its short name, e.g. typeof(Usuarios) binds "Usuarios", with no
                  // explicit DbType.
                  if (value is Type)
                  {
                     l_pars.Value = ((Type)value).Name;
                  }
               }
               catch (Exception ex)
               {
                  // A value that fails to bind is logged, and the parameter is still added below
                  // with whatever was already set.
                  LogError.AddError(this, ex, this, "GetCommand | Erro ao implementar parametro " + l_pars.ToString());
               }
               parâmetros.Add(l_pars);
            }


            foreach (IDbDataParameter l_item in parâmetros.ToArray())
            {
               __result.Parameters.Add(l_item);
            }
         }

         return __result;
      }

      /// <summary>
      /// Cuts to at most lenght characters, e.g. ("abcdef", 3) gives "abc"; shorter strings are
      /// returned unchanged, and null throws.
      /// </summary>
      public static string Trim(string value, int lenght)
      {
         if (value.Length > lenght)
         {
            return value.Substring(0, lenght);
         }
         return value;
      }

      /// <summary>
      /// Parses text with "." as thousands separator and "," as decimal separator, using invariant
      /// culture. Example: "1.234,56" becomes "1234,56", then "1234.56", then 1234.56. Null gives
      /// 0.
      /// </summary>
      public static double GetDouble(string valor)
      {
         if (valor == null)
         {
            return 0;
         }

         valor = valor.Replace(".", "").Trim();
         valor = valor.Replace(",", ".").Trim();

         if (valor.Contains("-"))
         {
            return double.Parse(valor.Trim(), System.Globalization.CultureInfo.InvariantCulture);
         }
         else
         {
            // The "0" prefix makes empty text parse as 0 and ",5" (now ".5") parse as "0.5".
            // Negative text is parsed without the prefix.
            return double.Parse("0" + valor.Trim(), System.Globalization.CultureInfo.InvariantCulture);
         }
      }

      /// <summary>
      /// Instance variant that turns "." into "," and parses with the current thread culture, so
      /// the result depends on that culture; null input throws.
      /// </summary>
      public double Double(string valor)
      {
         if (valor.Contains("-"))
         {
            return double.Parse(valor.Replace(".", ","));
         }
         else
         {
            return double.Parse("0" + valor.Replace(".", ","));
         }
      }

      /// <summary>
      /// Retorna o primeiro objeto encontrado pela SqlQuery
      /// </summary>
      /// <param name="SqlCommand">Comando SQL com parametros formatados como @argN onde N é o indíce do parametro</param>
      /// <param name="parametros">parametros necessarioes do comando</param>
      public object GetFirstObject(string SqlCommand, params object[] parametros)
      {
         // Reads the first column of the first row. Returns null for no rows, no reader or a read
         // error. The DBBox is always disposed, which releases the connection GetDataReader
         // opened.
         object l_result = null;
         DBBox l_rd = GetDataReader(SqlCommand, parametros);

         if (l_rd.DataReader != null && l_rd.DataReader.FieldCount > 0)
         {
            try
            {
               if (l_rd.Read())
               {
                  l_result = l_rd[0];
               }
            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex,this, "GetFirstObject");
            }
         }
         l_rd.Dispose(); l_rd = null;

         return l_result;
      }

      /// <summary>
      /// Null parameters make GetCommand skip binding.
      /// </summary>
      public object[][] GetObjects(string SqlCommand)
      {
         return GetObjects(SqlCommand, null);
      }

      /// <summary>
      /// Each row becomes an object[] holding every column. If reading fails mid-way, the error is
      /// logged and the rows read so far are still returned.
      /// </summary>
      public object[][] GetObjects(string SqlCommand, params object[] parametros)
      {
         List<object[]> l_result = new List<object[]>();
         DBBox l_db = GetDataReader(SqlCommand, parametros);

         if (l_db.DataReader != null && l_db.DataReader.FieldCount > 0)
         {
            try
            {
               while (l_db.DataReader.Read())
               {
                  List<object> l_itens = new List<object>(l_db.DataReader.FieldCount);
                  for (int i = 0; i < l_db.DataReader.FieldCount; i++)
                  {
                     l_itens.Add(l_db[i]);
                  }
                  l_result.Add(l_itens.ToArray());
               }

            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex,this, "GetObjects()");
            }
         }
         l_db.Dispose(); l_db = null;

         return l_result.ToArray();
      }

      /// <summary>
      /// Null (no row or an error inside GetFirstObject) gives "", and errors raised here also give
      /// "".
      /// </summary>
      public string GetFirstString(string SqlCommand, params object[] parametros)
      {
         try
         {
            object value = GetFirstObject(SqlCommand, parametros);
            if (value == null)
            {
               return "";
            }
            else
            {
               return value.ToString();
            }
         }
         catch (Exception ex)
         {
            LogError.AddError(this, ex,this, "GetFirstString()");
            return "";
         }


      }

      /// <summary>
      /// Goes through GetFirstString and GetDouble and then truncates, e.g. "42" gives 42.0 and
      /// then 42. No row gives "", which parses as 0; unparsable text is logged and gives 0.
      /// </summary>
      public int GetFirstInt(string SqlCommand, params object[] parametros)
      {
         try
         {
            return (int)Session.GetDouble(this.GetFirstString(SqlCommand, parametros).Trim());
         }
         catch (Exception ex)
         {
            LogError.AddError(this, ex,this, "GetFirstInt");
            return 0;
         }

      }

      /// <summary>
      /// ultimo acesso.
      /// </summary>
      public DateTime LastAccess { get; set; }

      /// <summary>
      /// Retorna se a ação requisitada é ou não permitida ao usuário.
      /// </summary>
      public bool AçãoConcedida(string Name, Bloqueios.Action ação)
      {
         // Loads permissions lazily. If the user has no permission rows, Initialize runs again on
         // every call.
         if (this.Bloqueios == null || this.Bloqueios.Count == 0)
            Initialize();
         LastAccess = DateTime.Now;

         if (this.Bloqueios != null)
            foreach (Bloqueios item in this.Bloqueios)
            {
               // Names are compared case-insensitively, and the first matching entry decides; an
               // unknown name or a missing user gives false.
               if (item.Nome.ToLower() == Name.ToLower())
               {
                  switch (ação)
                  {
                     case galriVex.Veloz.Framework.Bloqueios.Action.List:
                        return item.Listar;
                     case galriVex.Veloz.Framework.Bloqueios.Action.View:
                        return item.Visualizar;
                     case galriVex.Veloz.Framework.Bloqueios.Action.Modify:
                        return item.Modificar;
                     case galriVex.Veloz.Framework.Bloqueios.Action.All:
                        // All needs all three flags; Any needs at least one.
                        return (item.Listar && item.Modificar && item.Visualizar);
                     case galriVex.Veloz.Framework.Bloqueios.Action.Any:
                        return (item.Listar || item.Modificar || item.Visualizar);
                  }
               }
            }
         return false;
      }

      /// <summary>
      /// Session ID com a qual está criada a sessão.
      /// </summary>
      public string SSID { get; set; }

      /// <summary>
      /// Retonra o ssid da sssão salva com o usuario logado
      /// </summary>
      public string GetSSID()
      {
         // Reads the session id stored for the logged user, only when the user's disabled is 0 or
         // 2. With no logged user it returns "".
         LastAccess = DateTime.Now;
         if (this.LoggedUser != null)
         {

            // After construction Provider is MySQL, so the LIMIT form is used unless Provider is
            // reassigned.
            if (Provider == ConnectorProvider.MySQL)
               return GetFirstString("select logsession from  usuarios where (disabled = 0 or disabled = 2) and id = @arg1 limit 1 ", LoggedUser.ID);
            else
               return GetFirstString("select top 1 logsession from  usuarios where (disabled = 0 or disabled = 2) and id = @arg1 ", LoggedUser.ID);
         }
         else
         {
            return "";
         }
      }

      /// <summary>
      /// Permission rows: replaced by Initialize, emptied by Disconect, set to null by Dispose.
      /// </summary>
      public List<Bloqueios> Bloqueios { set; get; }

      public Usuarios LoggedUser { get; set; }

      public int LoggedEmpresa { get; set; }

      /// <summary>
      /// Retorna a primeira empresa vinculada ao usuario.
      /// </summary>
      public bool Sigin(string Usuario, string Password, string SSID)
      {
         // On success, Initialize loads permissions, the SSID is written to logsession, and
         // LoggedEmpresa is read with the stricter disabled = 0 filter. When usuarios reports a
         // time block, only BloqueadoPorTempo is set. Otherwise the login and password are used to
         // clear logsession, and AlreadLogged is true only when that update changed at least one
         // row.
         Usuarios usuarios = new Usuarios(this);
         connected = usuarios.Sigin(Usuario, Password);
         if (connected)
         {
            this.Initialize();
            // ExecuteNonQuery rethrows, so a failure here leaves Sigin without reaching the final
            // Initialize.
            ExecuteNonQuery("update usuarios set logsession = @arg1  where id = @arg2 and (disabled = 0 or disabled = 2)", SSID, this.LoggedUser.ID);
            LoggedEmpresa = GetFirstInt("select empresa from usuarios where disabled = 0 and id = @arg1", LoggedUser.ID);
            AlreadLogged = false;
         }
         else if (usuarios.BloqueadoPorTempo)
         {
            this.BloqueadoPorTempo = true;
         }
         else
         {
            if (ExecuteNonQuery("update usuarios set logsession = ''  where login = @arg1 and password= @arg2 and (disabled = 0 or disabled = 2)", Usuario, Password) > 0)
            {
               AlreadLogged = true;
            }
            else
            {
               AlreadLogged = false;
            }
         }
         // Runs on every path that gets here, so a successful login calls Initialize twice.
         Initialize();
         return connected;
      }
      /// <summary>
      /// Written only by Sigin.
      /// </summary>
      public bool AlreadLogged { get; private set; }

      /// <summary>
      /// Disconect Serverheart
      /// </summary>
      public void Disconect()
      {
         // Acts only with a logged user. A failed logsession update is logged and the local state
         // is still cleared.
         if (this.LoggedUser != null)
         {
            try
            {
               this.ExecuteNonQuery("update usuarios set logsession = '' where id = @arg1 ", this.LoggedUser.ID);
            }
            catch (Exception ex)
            {
               LogError.AddError(this, ex, this, "Disconect()");
            }
            if (this.LoggedUser != null)
            {
               this.LoggedUser.Dispose();
            }
            this.LoggedUser = null;
            this.LoggedEmpresa = 0;
            // Set to "0" here, while Dispose sets it to null.
            this.SSID = "0";
            this.Bloqueios = new List<Bloqueios>();
            this.connected = false;
         }
      }

      /// <summary>
      /// Set while building connection strings; GetCommand and GetSSID branch on it.
      /// </summary>
      public ConnectorProvider Provider { set; get; }

      /// <summary>
      /// Global Session to user in Customers
      /// </summary>
      public static Session SessionCustomers { get; set; }

      /// <summary>
      /// Retorna Int, vazio como zero
      /// </summary>
      public int GetInt(string p)
      {
         // Prefixes "0" so empty or null text gives 0 and "12" gives 12; "-5" becomes "0-5" and
         // throws.
         return int.Parse("0" + p);
      }

      /// <summary>
      /// Retorna o nome da base do cliente.
      /// </summary>
      public string Empresa { get; set; }

      public bool BloqueadoPorTempo { get; set; }
      /// <summary>
      /// True only with a user whose ID is positive and whose status is Ativo.
      /// </summary>
      public bool Active { get { return LoggedUser != null && LoggedUser.ID > 0 && LoggedUser.Disabled == PublishStatus.Ativo; } }

      #endregion

      public int LoggedPlanCampanha { get; set; }

      /// <summary>
      /// ExecuteScalar already turns failures into -1, so an unreachable database or a table with
      /// no rows gives false.
      /// </summary>
      internal bool Test()
      {
         try
         {
            return ExecuteScalar("select count(*) from enquetes") > 0;
         }
         catch (Exception)
         {
            return false;
         }
      }
      
      /// <summary>
      /// Label of the host the last connection opened on, "Servidor1" or "Servidor2"; Dispose sets
      /// it to "".
      /// </summary>
      public string Servidor { get; set; }
      
      #region IDisposable Members

      /// <summary>
      /// Runs the same Dispose; the disposed flag keeps it to one pass.
      /// </summary>
      ~Session()
      {
         this.Dispose();
      }

      /// <summary>
      /// Disposes the logged user and drops the connection strings, permissions and SSID. No open
      /// connection is held, so none is closed here.
      /// </summary>
      public void Dispose()
      {
         if (!disposed)
         {
            if (this.LoggedUser != null)
               this.LoggedUser.Dispose();

            this.LoggedUser = null;
            this._ConnectionString1 = null;
            this._ConnectionString2 = null;
            this.Servidor = "";
            this.Bloqueios = null;
            this.SSID = null;
            disposed = true;
         }
      }

      #endregion

      public HttpSessionState httpsession { get; set; }
   }
}
