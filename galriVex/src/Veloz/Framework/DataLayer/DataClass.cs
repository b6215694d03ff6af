/*
 * Provides reflection-based loading of mapped objects from the database. SelectWhere(Type, ...)
 * gets the table and column names from DataLayerClass and builds the SQL through the string
 * overload. It then creates one instance per row and fills it with FillObject. FillObject matches
 * each property marked with DBColumnProperty to a column and hands the raw value to ParseValues,
 * which converts it to the property's type. Session must be set, by the constructor or by
 * Inicialize, before any query, because both the SQL builder and the error log use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galriVex.Veloz.Framework.DataLayer {
    public class DataClass : IDataClass {

        /// <summary>
        /// Marks the base as initialized; the parameterless constructor leaves that flag false and
        /// Session unset.
        /// </summary>
        public DataClass(Session Session) {
            this.Session = Session;
            this.Inicialize(Session);
            baseInicialized = true;
        }

        public void Inicialize(Session session) {
            this.Session = session;
        }

        protected bool baseInicialized = false;

        public DataClass() {

        }

        protected Session Session {
            get;
            set;
        }

        /// <summary>
        /// A DBNull value leaves the property untouched. Other values are converted by checking the
        /// property type in order: enum, IDbNumeralType, IDbLiteralType, Type, Boolean, DateTime
        /// and real. Any other type gets the raw value as it is.
        /// </summary>
        public static void ParseValues(object DataBaseClass, PropertyInfo property, object value) {

            object parsedValue = value;

            if (value == DBNull.Value) {
                return;
            }

            if (property.PropertyType.IsEnum) {
                parsedValue = new Object();
                parsedValue = Enum.Parse(property.PropertyType, value.ToString());
            } else  if (property.PropertyType.GetInterfaces().Contains(typeof(galriVex.Interfaces.IDbNumeralType))) {
                galriVex.Interfaces.IDbNumeralType parsedInterface = (galriVex.Interfaces.IDbNumeralType)Activator.CreateInstance(property.PropertyType);
                parsedInterface.SetValue(value.ToString());
                parsedValue = parsedInterface;
            } else if (property.PropertyType.GetInterfaces().Contains(typeof(galriVex.Interfaces.IDbLiteralType))) {
                galriVex.Interfaces.IDbLiteralType parsedInterface = (galriVex.Interfaces.IDbLiteralType)Activator.CreateInstance(property.PropertyType);
                parsedInterface.SetValue(value.ToString());
                parsedValue = parsedInterface;
            } else if (property.PropertyType.Name == typeof(Type).Name) {
                parsedValue = new Object();
                parsedValue = Type.GetType(value.ToString());
            } else if (property.PropertyType.Name == typeof(Boolean).Name) {
                parsedValue = false;
                // Only a numeric 1 gives true, so 0, 2 or -1 all give false.
                if (Convert.ToInt32(value) == 1) {
                    parsedValue = true;
                }
            } else if (property.PropertyType.Name == typeof(DateTime).Name) {
                DateTime dt = DateTime.Parse(value.ToString());
                
                // Rebuilds the value from its short date and short time text, which drops the
                // seconds where the short time pattern omits them. For example, 14:05:37 becomes
                // 14:05.
                parsedValue = DateTime.Parse(dt.ToShortDateString() + " " + dt.ToShortTimeString());
            } else if (property.PropertyType.Name == "real") {
                parsedValue = new real();
                ((real)parsedValue).SetValue(value.ToString());
            }
            property.SetValue(DataBaseClass, parsedValue, null);
        }

        /// <summary>
        /// Returns null when the type maps to no table. It returns an empty array when no columns
        /// are mapped, when no rows match, or when an error occurs. Errors are logged, not thrown,
        /// and the reader is disposed on both paths.
        /// </summary>
        public object[] SelectWhere(Type DataBaseClassType, int Max, string Conditional, params object[] ConditionalParams) {
            DataLayerClass Layer = new DataLayerClass(DataBaseClassType);

            List<object> ob = new List<object>();

            DBBox dbox = null;

            try {
                if (DataBaseClassType != null) {
                    string columns = "";
                    string table = "";

                    table = Layer.GetTableName();
                    columns = Layer.GetColumnsName();

                    if (table == "") {
                        return null;
                    }

                    if (columns != "") {
                        // Column names in the condition are translated from property names to
                        // database columns before the SQL is built.
                        dbox = SelectWhere(table, Max, columns,
                            DataLayerClass.ConvertColunsName(DataBaseClassType,
                            Conditional), ConditionalParams);
                        if (dbox != null) {
                            dbox.Open();
                            if (dbox.DataReader != null) {
                                while (dbox.DataReader.Read()) {
                                    object parsedOB = Activator.CreateInstance(DataBaseClassType);
                                    FillObject(dbox, parsedOB);
                                    ob.Add(parsedOB);
                                }
                            }
                            dbox.Dispose();
                            dbox = null;
                        }
                    }
                }
            } catch (Exception err) {
                LogError.AddError(Session, err, this, "SelectWhere (type databaseclasstype, int max, string conditional, params object, conditionalparams)");
                if (dbox != null) {
                    dbox.Dispose();
                }
            }
            return ob.ToArray();
        }

        /// <summary>
        /// Only the first DBColumnProperty attribute on each property is used, and an empty Name
        /// falls back to the property's own name. The method returns true if at least one property
        /// was assigned. A failed column read or conversion is rethrown with the property and
        /// column names.
        /// </summary>
        public static bool FillObject(DBBox dr, object ob) {
            bool result = false;
            if (dr.DataReader != null) {
                foreach (PropertyInfo property in ob.GetType().GetProperties()) {
                    Attribute att = null;
                    Attribute[] Atributos = Attribute.GetCustomAttributes(property, typeof(DBColumnProperty));
                    if (Atributos.Length > 0) {
                        att = Atributos[0];
                    }

                    if (att != null) {
                        string columnName = "";
                        DBColumnProperty theProperty = (DBColumnProperty)att;
                        if (theProperty.Name == "") {
                            columnName = property.Name;
                        } else {
                            columnName = theProperty.Name;
                        }
                        try{
                            ParseValues(ob, property, dr.DataReader[columnName]);
                            result = true;
                        }catch (Exception err){
                            throw new Exception("Erro na tentativa de alterar o valor da propriedade [" + property.Name + "]. A tabela [" + columnName + "] existe no banco? " + err.Message);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds "select [TOP n] columns from table [where ...] [limit n]". TOP is used for any
        /// provider other than MySQL when Session is set, and limit is used otherwise. For example,
        /// MySQL with Maximum 10 appends " limit 10 ". A Maximum of 0 or less adds no row cap, and
        /// empty Columns selects *.
        /// </summary>
        public DBBox SelectWhere(string Table, int Maximum, string Columns, string Conditional, params object[] ConditionalParams) {
            string columns = "*";
            string pre = "";
            string conditional = "";
            string pos = "";
            if (Table != "") {
                if (Conditional != null && Conditional != "") {
                    conditional = " where " + Conditional;
                }
                
                string groupby = "";

                if (this.Session != null && this.Session.Provider != ConnectorProvider.MySQL) {
                    if (Maximum > 0) {
                        pre = " TOP " + Maximum + " ";
                    }
                } else {
                    if (Maximum > 0) {
                        pos = " limit " + Maximum + " ";
                    }
                }
                if (Columns != null && Columns != "") {
                    columns = Columns;
                }
                string cmdText = "select " + pre + columns + " from " + Table + " " + conditional + " " + groupby + " " + pos;

                // The parameter values are passed to GetDataReader apart from the command text,
                // and a null array uses the overload without parameters.
                if (ConditionalParams != null) {
                    return Session.GetDataReader(cmdText, ConditionalParams);
                } else {
                    return Session.GetDataReader(cmdText);
                }

            } else {
                // An empty table name is logged and then raised as an exception, so callers never
                // get a reader for it.
                LogError.AddError(Session, "TableName não setado", this, "SelectWhere");
                throw new Exception("TableName nao setado");
            }
        }
    }
}
