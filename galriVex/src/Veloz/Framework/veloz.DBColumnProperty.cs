/*
 * Attribute put on properties to describe a database column: name, field type, length,
 * nullability, primary-key flag and default value. The constructor overloads each fill a longer
 * leading run of these, and anything not passed keeps its type default, so length is zero and
 * nulls and primary key are false. AllowMultiple lets one property carry several of these
 * attributes.
 */
using System;
namespace galriVex.Veloz.Framework
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class DBColumnProperty : Attribute
    {
        #region "Properties"

        public string Name{get;set;}
        /// <summary>
        /// No constructor sets this, so it must be given as a named argument in the attribute
        /// usage; otherwise it stays null.
        /// </summary>
        public object DefaultValue{get;set;}
        public DBFieldTypes Type { get; set; }
        public int Lenght { get; set; }
        public bool AcceptNulls { get; set; }
        public bool IsPrimaryKey { get; set; }
        internal string PropertyName { get; set; }
        #endregion
        #region "Constructors"

        public DBColumnProperty()
        {
            Name = string.Empty;
        }

        /// <summary>
        /// Stores the name as given, so a null stays null, unlike the empty string of the
        /// parameterless form.
        /// </summary>
        public DBColumnProperty(string name)
        {
            Name = name;
        }

        public DBColumnProperty(string name, DBFieldTypes dbFiewldType)
        {
            Name = name;
            Type = dbFiewldType;
        }

        public DBColumnProperty(string name, DBFieldTypes dbFieldType, int fieldLenght)
        {
            Name = name;
            Type = dbFieldType;
            Lenght = fieldLenght;
        }

        public DBColumnProperty(string name, DBFieldTypes dbFieldType, int fieldLenght, bool acceptNullValues)
        {
            Name = name;
            Type = dbFieldType;
            Lenght = fieldLenght;
            AcceptNulls = acceptNullValues;
        }

        public DBColumnProperty(string name, DBFieldTypes dbFieldType, int fieldLenght, bool acceptNullValues, bool isPrimaryKeyField)
        {
            Name = name;
            Type = dbFieldType;
            Lenght = fieldLenght;
            AcceptNulls = acceptNullValues;
            IsPrimaryKey = isPrimaryKeyField;
        }



        #endregion

    }
}
