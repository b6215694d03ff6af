/*
 * Reads table and column mappings from attributes by reflection. A DataLayerClass instance wraps
 * either an object or a Type, and each instance method forwards to a static overload, preferring
 * the object when one was given. Column lookups collect properties marked with DBColumnProperty
 * and fill in their names, and the name list and condition rewriting are both built on that
 * lookup. Table names come from the DBTableClass attribute on the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace galriVex.Veloz.Framework
{
    /// <summary>
    /// 
    /// atributos
    /// 
    /// DBPrimaryKey -> Usado em Properts denota que a propriedade em questão é uma PrimaryKey da tabela
    /// 
    /// </summary>

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DBPrimaryKey : Attribute
    {
        /// <summary>
        /// A marker attribute with no data; AllowMultiple lets it appear more than once on a
        /// property.
        /// </summary>
        public DBPrimaryKey()
        {
        }
    }
    public class PrimaryKeyViolation : Exception
    {
        private string Msg = "";
        public PrimaryKeyViolation()
        {

        }
        public PrimaryKeyViolation(string msg)
        {
            Msg = msg;
        }
        /// <summary>
        /// Returns the message given to the constructor, or the base Exception message when none
        /// was given or it was empty.
        /// </summary>
        public override string Message
        {
            //por default funciona de qualquer forma isso é so frufru
            get
            {
                if (Msg != "")
                {
                    return Msg;
                }
                else
                {
                    return base.Message;
                }
            }
        }

    }
    /// <summary>
    /// The constructors set at most one of Type and Object. With the parameterless constructor both
    /// stay null, and the instance methods then pass a null Type on, which throws a
    /// NullReferenceException.
    /// </summary>
    public class DataLayerClass
    {
        private Type Type { get; set; }
        private object Object { get; set; }

        public DataLayerClass()
        {
        }
        public DataLayerClass(Type Type)
        {
            this.Type = Type;
        }

        public DataLayerClass(object Object)
        {
            this.Object = Object;
        }

        public DBColumnProperty[] GetColumns()
        {
            if (Object != null)
            {
                return GetColumns(Object);
            }
            else
            {
                return GetColumns(Type);
            }
        }
        /// <summary>
        /// Works on the runtime type of the instance, so a subclass's properties are included.
        /// Properties without a DBColumnProperty attribute are skipped. For each other one, the
        /// first such attribute is taken, PropertyName is set to the property's name, and an empty
        /// Name falls back to that name. The order follows GetProperties, which does not guarantee
        /// declaration order.
        /// </summary>
        public static DBColumnProperty[] GetColumns(Object DataBaseClass)
        {
            List<DBColumnProperty> retorno = new List<DBColumnProperty>();
            foreach (System.Reflection.PropertyInfo p in DataBaseClass.GetType().GetProperties())
            {
                Attribute atb = null;
                // This fresh instance is only a placeholder; it is replaced by the attribute when
                // one exists and discarded otherwise.
                DBColumnProperty col = new DBColumnProperty();
                
                if (Attribute.GetCustomAttributes(p, typeof(DBColumnProperty)).Length > 0)
                {
                    atb = Attribute.GetCustomAttributes(p, typeof(DBColumnProperty))[0]; //pegando o atributo
                }

                if (atb != null) //Casting
                {
                    col = (DBColumnProperty)atb;
                    col.PropertyName = p.Name;

                    if (col.Name == "")
                    {
                        col.Name = p.Name;
                    }
                    retorno.Add(col);
                }
            }
            return retorno.ToArray();
        }
        /// <summary>
        /// Gives the same result as the object overload but from a Type, so no instance is needed;
        /// the attribute lookup is done once and reused.
        /// </summary>
        public static DBColumnProperty[] GetColumns(System.Type type)
        {
            List<DBColumnProperty> retorno = new List<DBColumnProperty>();
            foreach (System.Reflection.PropertyInfo p in type.GetProperties())
            {
                Attribute atb = null;
                DBColumnProperty col = new DBColumnProperty();
                var atributos = Attribute.GetCustomAttributes(p, typeof(DBColumnProperty));
                if (atributos.Length > 0)
                {
                    atb = atributos[0]; //pegando o atributo
                }

                if (atb != null) //Casting
                {
                    col = (DBColumnProperty)atb;
                    col.PropertyName = p.Name;//codigo criado para não perder informações

                    if (col.Name == "")
                    {
                        col.Name = p.Name;
                    }
                    retorno.Add(col);
                }
            }
            return retorno.ToArray();
        }

        public string GetColumnsName()
        {
            if (Object != null)
            {
                return GetColumnsName(Object);
            }
            else
            {
                return GetColumnsName(Type);
            }
        }
        /// <summary>
        /// Joins the column names with commas and no spaces, so columns id, nome and email give
        /// "id,nome,email"; a class with no mapped properties gives an empty string.
        /// </summary>
        public static string GetColumnsName(Object DataBaseClass)
        {
            String retorno = "";
            foreach (DBColumnProperty col in GetColumns(DataBaseClass))
            {
                if (retorno == "")
                {
                    retorno += col.Name;
                }
                else
                {
                    retorno += "," + col.Name;
                }
            }
            return retorno;
        }
        public static string GetColumnsName(System.Type type)
        {
            String retorno = "";
            foreach (DBColumnProperty col in GetColumns(type))
            {
                if (retorno == "")
                {
                    retorno += col.Name;
                }
                else
                {
                    retorno += "," + col.Name;
                }
            }
            return retorno;
        }

        public static string ConvertColunsName(Object DataBaseClass, string Conditional)
        {
            string retorno = Conditional;
            if (Conditional == null) return retorno;
            foreach (DBColumnProperty col in GetColumns(DataBaseClass))
            {
                
                string cond = Conditional.ToLower();//antes de converter
                if (cond.Contains("[" + col.PropertyName.ToLower() + "]"))
                {
                    var index = cond.IndexOf("[" + col.PropertyName.ToLower() + "]");
                    // The + 2 covers the two brackets, so lastPos is the first character after the
                    // closing bracket; positions found in the lowered copy are used to cut the
                    // original text.
                    var lastPos = index + col.PropertyName.Length + 2;
                    retorno = retorno.Substring(0, index) + col.Name + retorno.Substring(lastPos, retorno.Length  - lastPos); //replace
                    return ConvertColunsName(DataBaseClass, retorno);
                }
            }
            return retorno;
        }
        /// <summary>
        /// The same rewriting, driven by a Type instead of an instance.
        /// </summary>
        public static string ConvertColunsName(System.Type DataBaseClass, string Conditional)
        {
            string retorno = Conditional;
            if (Conditional == null) return retorno;
            foreach (DBColumnProperty col in GetColumns(DataBaseClass))
            {
                
                string cond = Conditional.ToLower();//antes de converter
                if (cond.Contains("[" + col.PropertyName.ToLower() + "]"))
                {
                    var index = cond.IndexOf("[" + col.PropertyName.ToLower() + "]");
                    var lastPos = index + col.PropertyName.Length + 2;
                    retorno = retorno.Substring(0, index) + col.Name + retorno.Substring(lastPos, retorno.Length - lastPos); //replace
                    return ConvertColunsName(DataBaseClass, retorno);
                }
            }
            return retorno;
        }

        public string GetTableName()
        {
            if (Object != null)
            {
                return GetTableName(Object);
            }
            else
            {
                return GetTableName(Type);
            }
        }
        /// <summary>
        /// Reads the first DBTableClass attribute on the runtime type. An empty Name gives the
        /// class name, any other Name is used as is, and a class without the attribute gives an
        /// empty string.
        /// </summary>
        public static string GetTableName(object DataBaseClass)
        {
            string retorno = "";
            Type t = DataBaseClass.GetType();
            Attribute atb = null;
            if (Attribute.GetCustomAttributes(t, typeof(DBTableClass)).Length > 0)
            {
                atb = Attribute.GetCustomAttributes(t, typeof(DBTableClass))[0]; //pegando primeiro atributo
            }

            if (atb != null) //Casting
            {
                DBTableClass tabclass = (DBTableClass)atb;
                if (tabclass.Name == "")
                {
                    retorno = t.Name;
                }
                else
                {
                    retorno = tabclass.Name;
                }
            }
            return retorno;
        }
        /// <summary>
        /// The Type-based twin of the method above, with the same three outcomes.
        /// </summary>
        public static string GetTableName(System.Type type)
        {
            string retorno = "";
            Attribute atb = null;
            if (Attribute.GetCustomAttributes(type, typeof(DBTableClass)).Length > 0)
            {
                atb = Attribute.GetCustomAttributes(type, typeof(DBTableClass))[0]; //pegando primeiro atributo
            }

            if (atb != null) //Casting
            {
                DBTableClass tabclass = (DBTableClass)atb;
                if (tabclass.Name == "")
                {
                    retorno = type.Name;
                }
                else
                {
                    retorno = tabclass.Name;
                }
            }
            return retorno;
        }
    }
}
