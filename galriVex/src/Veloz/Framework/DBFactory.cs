/*
 * Builds DDL text and runs it through the Session it was given. The two CreateTable overloads that
 * take a type or an instance read the table name and column metadata from DataLayerClass and pass
 * them to the string overload. That overload writes either SQL Server or MySQL syntax, depending
 * on the Session's Provider, adding a primary-key constraint over every column flagged
 * IsPrimaryKey. It logs errors through LogError and returns false. CreateDataBase writes a SQL
 * Server CREATE DATABASE with its data and log files in a given folder.
 */
using System;

namespace galriVex.Veloz.Framework
{
    // DBFactory works with data connection routines
    public class DBFactory
    {
        Session _session;
        public DBFactory(Session Session)
        {
            _session = Session;
        }

        #region Cria Tabelas / Database.
        public bool CreateTable(Type type)
        {
            DBColumnProperty[] columns = DataLayerClass.GetColumns(type);

            return this.CreateTable(DataLayerClass.GetTableName(type), columns);
        }
        
        public bool CreateTable(object dataLayerClass)
        {
            DBColumnProperty[] columns = DataLayerClass.GetColumns(dataLayerClass);

            return this.CreateTable(DataLayerClass.GetTableName(dataLayerClass), columns);
        }

        public bool CreateTable(string tableName, DBColumnProperty[] columns)
        {
            
            try
            {

                string b = "";

                // The dialect follows _session.Provider: SQL Server names are bracketed with a dbo
                // schema, while MySQL names are written bare.
                if (_session.Provider == ConnectorProvider.SqlServer)
                {
                    b = "CREATE TABLE  [dbo].[" + tableName + "](";

                    foreach (DBColumnProperty q in columns)
                    {
                        string n = "NOT NULL";

                        if (q.AcceptNulls)
                        {
                            n = "NULL";
                        }

                        if (q.Lenght > 0)
                        {
                            // The column type is the type value's name with "db" removed, so a
                            // name dbint becomes int. A Lenght above zero adds a size in
                            // parentheses; zero or less omits it. AcceptNulls selects NULL or NOT
                            // NULL.
                            b = b + "[" + q.Name + "] [" + q.Type.ToString().Replace("db", "") + "](" + q.Lenght + ") " + n + ",";
                        }
                        else
                        {
                            b = b + "[" + q.Name + "] [" + q.Type.ToString().Replace("db", "") + "] " + n + ",";
                        }

                    }

                    // The key constraint is named PK_ plus the table name, and lists every
                    // IsPrimaryKey column in column order.
                    b = b + "CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED ";

                    b = b + "(";

                    foreach (DBColumnProperty w in columns)
                    {
                        if (w.IsPrimaryKey)
                        {
                            b = b + "[" + w.Name + "] ASC,";
                        }
                    }

                    // Drops the trailing comma left after the last key column.
                    b = b.Substring(0, b.Length - 1);
                    
                    b += ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";

                    // Closes the column list opened after the table name.
                    b += ") ON [PRIMARY]";
                }
                else if (_session.Provider == ConnectorProvider.MySQL)
                {
                    b = "CREATE TABLE  " + tableName + "(";

                    foreach (DBColumnProperty q in columns)
                    {
                        string n = "NOT NULL";

                        if (q.AcceptNulls)
                        {
                            n = "NULL";
                        }

                        if (q.Lenght > 0)
                        {
                            b = b + q.Name + " " + q.Type.ToString().Replace("db", "") + "(" + q.Lenght + ") " + n + ",";
                        }
                        else
                        {
                            b = b + q.Name + " " + q.Type.ToString().Replace("db", "") + " " + n + ",";
                        }

                    }

                    b = b + "CONSTRAINT PK_" + tableName + " PRIMARY KEY ";

                    b = b + "(";

                    foreach (DBColumnProperty w in columns)
                    {
                        if (w.IsPrimaryKey)
                        {
                            b = b + w.Name + " ASC,";
                        }
                    }

                    b = b.Substring(0, b.Length - 1);

                    b += ")";

                    b += ")";
                }
                
                // Returns true when the row count reported by ExecuteNonQuery is zero or more;
                // exceptions are logged and become false.
                return (_session.ExecuteNonQuery(b) >= 0);
            }
            catch (Exception ex)
            {
                LogError.AddError(_session, ex, this, "CreateTalbe(string tablename, dbcolumnproperty[] columns)");
                return false;
            }
        }

        public bool CreateDataBase(string dbFileName, string catalog)
        {

            // Appends a backslash unless the folder already ends in one or in a slash; an empty
            // folder is left empty. For example, folder D:\db and catalog X give D:\db\X.mdf and
            // D:\db\X_log.ldf.
            if (dbFileName.Length > 0 && dbFileName.Substring(dbFileName.Length - 1, 1) != "\\" && dbFileName.Substring(dbFileName.Length - 1, 1) != "/")
            {
                dbFileName = dbFileName + "\\";
            }

            string b = "CREATE DATABASE [" + catalog + "] ON  PRIMARY ";
            b = b + "( NAME = N'" + catalog + "', FILENAME = N'" + dbFileName + catalog + ".mdf' , SIZE = 3072KB , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB )";
            b = b + " LOG ON ";

            b = b + "( NAME = N'" + catalog + "_log', FILENAME = N'" + dbFileName + catalog + "_log.ldf' , SIZE = 1024KB , MAXSIZE = 2048GB , FILEGROWTH = 10%)";
            
            // Returns true only for a positive count, and has no catch block, so failures throw to
            // the caller.
            return (_session.ExecuteNonQuery(b) > 0);
        }

        #endregion
    }
}
