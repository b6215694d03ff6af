/*
 * Attribute that tags a class with a table name; AllowMultiple lets one class carry several, and
 * the parameterless form makes the name empty rather than null.
 */
using System;
using System.Security;
namespace galriVex.Veloz.Framework
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DBTableClass : Attribute
    {
        #region "Properties"

        public string Name{get;set;}
        #endregion
        #region "Constructors"

        public DBTableClass()
        {
            Name = string.Empty;
        }

        public DBTableClass(string Name)
        {
            this.Name = Name;
        }
        #endregion
    }
}
