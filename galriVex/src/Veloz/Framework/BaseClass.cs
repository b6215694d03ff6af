/*
 * Gives each persisted entity a versioned record in a table described by DBColumnProperty
 * attributes. Each save inserts a new row under the same id with a higher version, then marks the
 * older versions disabled, so history stays in the table. Reads go through SelectWhere, which uses
 * reflection to copy one row's columns into the object's attributed properties. Itens and
 * ActiveItens return many objects that take on this object's Session. Open, Save and Itens each
 * raise a before event and an after event, and a handler can set Cancel on the before event to
 * stop the work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using galriVex.Veloz.Framework.DataLayer;

namespace galriVex.Veloz.Framework
{
    public class BaseClass : DataClass, IBaseClass
    {
        /// <summary>
        /// Before-events carry BaseClassDataRequestEventArgs, whose Cancel flag each calling method
        /// checks right after raising the event; after-events carry plain BaseClassEventArgs.
        /// </summary>
        public delegate void ExecutingEventHandler(object sender, BaseClassDataRequestEventArgs e);
        public delegate void ExecutedEventHandler(object sender, BaseClassEventArgs e);

        #region Eventos
        public event ExecutingEventHandler Opening;
        public event ExecutedEventHandler Opened;
        public event ExecutingEventHandler Saving;
        public event ExecutedEventHandler Saved;
        public event ExecutingEventHandler Listing;
        public event ExecutedEventHandler Listed;

        /// <summary>
        /// Each On method ignores its sender argument, raises its event with this as sender, and
        /// does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnOpening(object sender, BaseClassDataRequestEventArgs e)
        {
            if (Opening != null) this.Opening(this, e);
        }

        protected virtual void OnOpened(object sender, BaseClassEventArgs e)
        {
            if (Opened != null) this.Opened(this, e);
        }

        protected virtual void OnSaving(object sender, BaseClassDataRequestEventArgs e)
        {
            if (Saving != null) this.Saving(this, e);
        }

        protected virtual void OnSaved(object sender, BaseClassEventArgs e)
        {
            if (Saved != null) this.Saved(this, e);
        }

        protected virtual void OnListing(object sender, BaseClassDataRequestEventArgs e)
        {
            if (Listing != null) this.Listing(this, e);
        }

        protected virtual void OnListed(object sender, BaseClassEventArgs e)
        {
            if (Listed != null) this.Listed(this, e);
        }

        #endregion

        /// <summary>
        /// Clear(true) drops any Session, so an instance made this way has no session until one is
        /// assigned, as Itens does for the objects it returns.
        /// </summary>
        public BaseClass()
        {
            Clear(true);
        }

        /// <summary>
        /// Keeps the given Session through Clear(), so UpdateUser starts as the logged user's ID
        /// when there is one.
        /// </summary>
        public BaseClass(Session Session)
            : base(Session)
        {
            Clear();
        }

        /// <summary>
        /// ID and Version are both marked as primary key, so one id can have many rows, one per
        /// saved version; GetUniqueObjectParams turns these two into its match condition.
        /// </summary>
        [DBColumnProperty("id", DBFieldTypes.dbInt, 0, false, true)]
        [DBPrimaryKey]
        public virtual int ID { get; set; }

        [DBPrimaryKey]
        [DBColumnProperty("version", DBFieldTypes.dbInt, 0, false, true)]
        public int Version { get; set; }

        /// <summary>
        /// Stored as an int. Open(int) reads only 0, ActiveItens lists 0 or 2, and Save writes 1 on
        /// superseded versions.
        /// </summary>
        [DBColumnProperty("disabled", DBFieldTypes.dbInt)]
        public PublishStatus Disabled { get; set; }

        [DBColumnProperty("updatedate", DBFieldTypes.dbdatetime)]
        public DateTime UpdateDate { get; set; }

        [DBColumnProperty("updateuser", DBFieldTypes.dbInt)]
        public int UpdateUser { get; set; }

        /// <summary>
        /// Loads the row with this id whose disabled column is 0, skipping the older versions that
        /// Save set to 1, and returns whether a row was read.
        /// </summary>
        public bool Open(int ID)
        {
            bool ret = false;
            
            this.ID = ID;
            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            // Cancel here skips the load and Opened; otherwise the inner Open overload raises
            // Opening and Opened once more, so handlers see each event twice per call.
            OnOpening(this, e);

            if (!e.Cancel)
            {
                ret = Open(this, "[id] = @arg1 and [disabled] = 0", ID);
                OnOpened(this, new BaseClassEventArgs(this));
            }
            return ret;
        }

        public bool Open(BaseClass baseClass, string SQLquery, params object[] parameters)
        {
            bool ret = false;

            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnOpening(this, e);

            if (!e.Cancel)
            {
                ret = SelectWhere(baseClass, DataLayerClass.ConvertColunsName(baseClass, SQLquery), parameters);

                //OnOpen
                OnOpened(this, new BaseClassEventArgs(this));
            }
            return ret;
        }

        /// <summary>
        /// Writes the object as a new version: it assigns an id on first save, increments Version,
        /// inserts the row, then disables earlier versions. Returns the id on success, -1 when
        /// Insert returns 0 or less, and 0 when Saving is cancelled or the insert throws, in which
        /// case the exception is logged and not rethrown.
        /// </summary>
        public virtual int Save()
        {
            int ret = 0;

            ID = ID;//force attribute refresh!

            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnSaving(this, e);

            if (!e.Cancel)
            {
                // Only a record with an id of 0 or less draws a fresh id from
                // SerialTableRegisterIdentity; a non-positive generated id is logged and thrown as
                // an exception before anything is written.
                if (ID <= 0)
                {
                    SerialTableRegisterIdentity serialTable = new SerialTableRegisterIdentity(this.Session, this);
                    if (serialTable != null)
                    {
                        if (serialTable.ID > 0)
                        {
                            ID = serialTable.ID;
                        }
                        else
                        {
                            LogError.AddError(this.Session, "O registro vindo do gerador de IDs não retornou um valor válido", this, "Save()");
                            throw (new Exception("O registro vindo do gerador de IDs não retornou um valor válido."));
                        }
                    }
                    else
                    {
                        LogError.AddError(this.Session, "O registro vindo do gerador de IDs não retornou um valor nulo", this, "Save()");
                        throw (new Exception("O registro vindo do gerador de IDs não retornou um valor nulo."));
                    }
                }


                BaseClass Previous_Object = (BaseClass)this.MemberwiseClone();
                // Future_Object is this very instance, so the version bump and audit fields land
                // on the caller's object.
                BaseClass Future_Object = this;

                Previous_Object.UpdateDate = DateTime.Now;
                Previous_Object.UpdateUser = 0;
                if (this.Session.LoggedUser != null) Previous_Object.UpdateUser = this.Session.LoggedUser.ID;
                Previous_Object.Disabled = PublishStatus.Inativo;

                Future_Object.UpdateDate = DateTime.Now;
                Future_Object.UpdateUser = 0;
                if (this.Session.LoggedUser != null) Future_Object.UpdateUser = this.Session.LoggedUser.ID;
                // Example: an object at id 7, version 2 is inserted as id 7, version 3, and the
                // later update disables the rows with id 7 and a version below 3.
                Future_Object.Version++;

                // dataObj is used only for its table name in the disable statement below.
                DataLayerClass dataObj = new DataLayerClass(Previous_Object);

                try
                {
                    // Insert(object) reads Future_Object's attributed properties and goes through
                    // Insert(table, columns, values), which raises Saving and Saved itself. A
                    // handler cancelling that inner Saving makes the insert return 0 and Save
                    // return -1.
                    if (this.Insert(Future_Object) > 0)
                    {
                        ret = Future_Object.ID;
                    }
                    else
                    {
                        ret = -1;
                    }



                }
                catch (Exception e2)
                {
                    LogError.AddError(this.Session, e2, this, "Save(){Insert(future)}");
                }

                // The versions before it are disabled, and Saved fires, only once the new one is saved.
                if (ret > 0)
                {
                    // Only rows with a lower version are touched, so the row just inserted keeps
                    // its own disabled value.
                    Session.ExecuteNonQuery(this, "update  " + dataObj.GetTableName() + " set [disabled] = 1 where [id] = " + Future_Object.ID + " and [version] < " + Future_Object.Version);

                    // Together with the inner insert, a successful Save raises Saved twice.
                    OnSaved(this, new BaseClassEventArgs(this));
                }

                return ret;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a column list and a matching value list from every property carrying
        /// DBColumnProperty and inserts them as one row. Returns 0 for a null object or when no
        /// column names are found; otherwise returns what Insert(table, columns, values) returns.
        /// </summary>
        public int Insert(object DataBaseClass)
        {
            if (DataBaseClass != null)
            {
                string columns = "";
                string table = "";
                DataLayerClass dataObj = new DataLayerClass(DataBaseClass);


                table = DataLayerClass.GetTableName(DataBaseClass);
                columns = DataLayerClass.GetColumnsName(DataBaseClass);

                if (columns != "")
                {
                    List<object> values = new List<object>();

                    // Values are collected in GetProperties order and bound by position as @arg1,
                    // @arg2 and so on against the names in columns.
                    foreach (System.Reflection.PropertyInfo propertyInfo in DataBaseClass.GetType().GetProperties())
                    {
                        System.Attribute[] attrs = System.Attribute.GetCustomAttributes(propertyInfo, typeof(DBColumnProperty));  // Reflection. 

                        System.Attribute attribute = null;

                        if (attrs.Length > 0)
                        {
                            attribute = attrs[0];
                        }

                        if (attribute != null)
                        {
                            // When the attribute is a DBTableClass, the Name of the referenced
                            // object is stored instead of the object itself.
                            if ((object)attribute is DBTableClass)
                            {
                                DBTableClass subTable = (DBTableClass)propertyInfo.GetValue(DataBaseClass, null);

                                values.Add(subTable.Name);
                            }
                            else
                            {
                                values.Add(propertyInfo.GetValue(DataBaseClass, null));
                            }
                        }
                    }


                    return Insert(table, columns, values.ToArray());
                }
            }

            return 0;
        }

        /// <summary>
        /// Inserts one row with one placeholder per value. Cancelling Saving returns 0 without
        /// running SQL; otherwise Saved fires after the statement and the method returns what
        /// Session.ExecuteNonQuery returned.
        /// </summary>
        public int Insert(string Table, string Columns, params object[] Values)
        {
            int ret = 0;
            ID = ID;//force attribute refresh!

            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnSaving(this, e);

            if (!e.Cancel)
            {
                string Vals = "";

                if (Values != null)
                {
                    // Example: three values build " @arg1 , @arg2 , @arg3 " for the values clause;
                    // a null Values array leaves it empty.
                    for (int i = 0; i < Values.Length; i++)
                    {
                        if (i == 0)
                        {
                            Vals = Vals + " @arg" + (i + 1) + " ";
                        }
                        else
                        {
                            Vals = Vals + ", @arg" + (i + 1) + " ";
                        }
                    }
                }

                string sql = "insert into " + Table + " ( " + Columns + ") values ( " + Vals + " )";

                // With null Values the statement runs without parameters and with an empty values
                // list.
                if (Values != null)
                {
                    ret = Session.ExecuteNonQuery(sql, Values);
                }
                else
                {
                    ret = Session.ExecuteNonQuery(sql);
                }

                OnSaved(this, new BaseClassEventArgs(this));

                return ret;

            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the same statement as Insert(string, string, object[]) but as insert ignore. It
        /// raises Opening instead of Saving before the work, so only Opening handlers can cancel
        /// it, and it still raises Saved afterwards.
        /// </summary>
        public int InsertAndIgnore(string Table, string Columns, params object[] Values)
        {
            int ret = 0;
            ID = ID;//force attribute refresh!

            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnOpening(this, e);//purposal.

            if (!e.Cancel)
            {

                string Vals = "";

                if (Values != null)
                {
                    for (int i = 0; i < Values.Length; i++)
                    {
                        if (i == 0)
                        {
                            Vals = Vals + " @arg" + (i + 1) + " ";
                        }
                        else
                        {
                            Vals = Vals + ", @arg" + (i + 1) + " ";
                        }
                    }
                }

                string sql = "insert ignore into " + Table + " ( " + Columns + ") values ( " + Vals + " )";

                if (Values != null)
                {
                    ret = Session.ExecuteNonQuery(sql, Values);
                }
                else
                {
                    ret = Session.ExecuteNonQuery(sql);
                }

                OnSaved(this, new BaseClassEventArgs(this));

                return ret;

            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Zeroing ID and Version makes Save take the id-generator branch and write the first row
        /// as version 1. ID then holds Save's result, which is the new id, -1 or 0.
        /// </summary>
        public virtual int Insert()
        {

            UpdateUser = 0;
            if (this.Session.LoggedUser != null) UpdateUser = this.Session.LoggedUser.ID;


            ID = 0;
            Version = 0;
            ID = Save();

            return ID;
        }

        /// <summary>
        /// Lists every row of objecttype's table that matches conditional and gives each result
        /// this object's Session. objecttype must produce BaseClass instances, since each result is
        /// cast to BaseClass. Cancelling Listing returns null rather than an empty array.
        /// </summary>
        public BaseClass[] Itens(Type objecttype, string conditional, params object[] conditionalparans)
        {
            ID = ID;

            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnListing(this, e);

            if (!e.Cancel)
            {

                object[] dataLayerObjects = SelectWhere(objecttype, 0, DataLayerClass.ConvertColunsName(objecttype, conditional), conditionalparans);

                List<BaseClass> retBaseClasses = new List<BaseClass>();
                foreach (object dataLayerObject in dataLayerObjects)
                {
                    ((BaseClass)dataLayerObject).Session = this.Session;
                    ((BaseClass)dataLayerObject).baseInicialized = true;
                    retBaseClasses.Add((BaseClass)dataLayerObject);
                }

                OnListed(this, new BaseClassEventArgs(this));

                return retBaseClasses.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Active means a disabled value of 0 or 2, so versions that Save set to 1 are left out.
        /// </summary>
        public BaseClass[] ActiveItens()
        {
            return this.Itens("[disabled] = 0 or [disabled] = 2");
        }

        public BaseClass[] ActiveItens(string conditional)
        {
            // The caller's text is appended without parentheses: "a = 1 or b = 2" gives "(...) and
            // a = 1 or b = 2", where SQL binds the and first.
            return this.Itens("([disabled] = 0 or [disabled] = 2) and " + conditional);
        }

        public BaseClass[] ActiveItens(string conditional, params object[] conditionalparans)
        {
            return this.Itens("([disabled] = 0 or [disabled] = 2) and " + conditional, conditionalparans);
        }

        public BaseClass[] Itens(string conditional)
        {
            return Itens(conditional, null);
        }

        public BaseClass[] Itens(string conditional, params object[] conditionalparans)
        {
            return Itens(this.GetType(), conditional, conditionalparans);
        }

        /// <summary>
        /// Matches any positive id, so every stored version, disabled ones included, comes back as
        /// its own object.
        /// </summary>
        public BaseClass[] Itens()
        {
            return Itens("[id] > 0", null);
        }

        public object[] SelectWhere(string Conditional)
        {
            return SelectWhere(this.GetType(), 0, Conditional);
        }

        /// <summary>
        /// Loads the first row matching Conditional into DataBaseClass's attributed properties and
        /// returns true only when a row was read; when no row matches, the properties keep their
        /// values. Returns false for a null object, an empty table name, no column names, a null
        /// result box or any exception.
        /// </summary>
        public bool SelectWhere(object DataBaseClass, string Conditional, params object[] ConditionalParams)
        {
            if (DataBaseClass != null)
            {
                DBBox dbbox = null;
                string columns = "";
                string lastTable = "";

                DataLayerClass dataObj = new DataLayerClass(DataBaseClass);

                string lastColumn = "";
                object lastParamValue = null;

                try
                {

                    lastTable = dataObj.GetTableName();
                    columns = dataObj.GetColumnsName();
                    if (lastTable == "")
                    {
                        return false;
                    }
                    else
                    {
                        if (columns != "")
                        {

                            dbbox = SelectWhere(lastTable, 1, columns, DataLayerClass.ConvertColunsName(DataBaseClass, Conditional), ConditionalParams);

                            if (dbbox != null)
                            {
                                // dbbox is opened before reading and disposed on both the success
                                // path and the error path.
                                dbbox.Open();

                                bool lido = dbbox.DataReader.Read();
                                if (lido)
                                {
                                    // Each attributed property reads the column named in its
                                    // attribute, or uses the property's own name when that name is
                                    // empty, and ParseValues writes the value into the property.
                                    foreach (System.Reflection.PropertyInfo propertyInfo in DataBaseClass.GetType().GetProperties())
                                    {
                                        System.Attribute[] attrs = System.Attribute.GetCustomAttributes(propertyInfo, typeof(DBColumnProperty));  // Reflection. 

                                        System.Attribute attribute = null;

                                        if (attrs.Length > 0)
                                        {
                                            attribute = System.Attribute.GetCustomAttributes(propertyInfo, typeof(DBColumnProperty))[0];
                                        }

                                        if (attribute != null)
                                        {
                                            string columnName = "";

                                            DBColumnProperty colProperty = (DBColumnProperty)attribute;

                                            if (colProperty.Name == "")
                                            {
                                                columnName = propertyInfo.Name;
                                            }
                                            else
                                            {
                                                columnName = colProperty.Name;
                                            }

                                            // lastColumn and lastParamValue record the column
                                            // being read, so the catch block can log which one
                                            // failed.
                                            lastColumn = columnName;
                                            lastParamValue = dbbox.DataReader[columnName];

                                            ParseValues(DataBaseClass, propertyInfo, dbbox.DataReader[columnName]);
                                        }
                                    }
                                }

                                dbbox.Dispose();
                                dbbox = null;

                                return lido;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A column that was null or not yet read is logged as "(NULL)".
                    if (lastParamValue == null) lastParamValue = "(NULL)";
                    LogError.AddError(this.Session, e, this, "SelectWhere(object DataBaseClass, string Conditional, params object[] ConditionalParans) + " + lastTable + " + " + lastColumn + " + "+lastParamValue);
                    if (dbbox != null)
                    {
                        dbbox.Dispose();
                    }
                }
            }

            return false;
        }

        public void GetUniqueObjectParams(object DataBaseClass, out List<object> conditionalParams, out string conditional)
        {
            conditionalParams = new List<object>();
            conditional = "";

            #region Monta as Clausulas para verificar se foi cadastrado



            Type t = DataBaseClass.GetType();

            foreach (System.Reflection.PropertyInfo propertyInfo in t.GetProperties())
            {

                System.Attribute attrPrimaryKey = null;
                System.Attribute[] attrsPrimaryKey = System.Attribute.GetCustomAttributes(propertyInfo, typeof(DBPrimaryKey));  // Reflection. 

                if (attrsPrimaryKey.Length > 0)
                {
                    attrPrimaryKey = attrsPrimaryKey[0];
                }

                System.Attribute attribute = null;
                System.Attribute[] attrs = System.Attribute.GetCustomAttributes(propertyInfo, typeof(DBColumnProperty));  // Reflection. 

                if (attrs.Length > 0)
                {
                    attribute = attrs[0];
                }

                if (attrPrimaryKey != null && attribute != null)
                {

                    string columnName = "";


                    DBColumnProperty colProperty = (DBColumnProperty)attribute;

                    if (colProperty.Name == "")
                    {
                        columnName = propertyInfo.Name;
                    }
                    else
                    {
                        columnName = colProperty.Name;
                    }

                    if (conditional == "")
                    {
                        conditional = columnName + " = @arg1";
                    }
                    else
                    {
                        // The placeholder number is the count of values added so far plus one,
                        // which keeps @argN aligned with conditionalParams index N-1.
                        conditional = conditional + " and " + columnName + " = @arg" + (conditionalParams.Count + 1);
                    }

                    conditionalParams.Add(propertyInfo.GetValue(DataBaseClass, null));

                }
            }

            #endregion

        }

        /// <summary>
        /// Resets the record to a new, active state with id and version 0. ForceSessionResset also
        /// detaches the Session, in which case UpdateUser stays 0.
        /// </summary>
        public virtual void Clear(bool ForceSessionResset)
        {
            if (ForceSessionResset)
            {
                this.baseInicialized = false;
                this.Session = null;
            }
            Disabled = PublishStatus.Ativo;

            ID = 0;
            UpdateDate = DateTime.Now;
            UpdateUser = 0;
            if (this.Session != null)
            {
                if (this.Session.LoggedUser != null)
                {
                    UpdateUser = this.Session.LoggedUser.ID;
                }
            }
            Version = 0;
        }
        public virtual void Clear()
        {
            Clear(false);
        }

        /// <summary>
        /// Counts all rows that share this id, active or disabled; after Insert and two more
        /// successful Saves it returns 3.
        /// </summary>
        public int GetVersionsCount()
        {
            DataLayerClass dataObj = new DataLayerClass(this);
            string lastTable = dataObj.GetTableName();
            return Session.ExecuteScalar(this, "select count(*) from " + lastTable + " where [id] = @arg1", ID);
        }

        /// <summary>
        /// Loads one exact version whatever its disabled value, so superseded versions can be read
        /// back; Opening and Opened fire twice, as in Open(int).
        /// </summary>
        public bool Open(int ID, int SelectedVersion)
        {
            bool ret = false;

            this.ID = ID;
            BaseClassDataRequestEventArgs e = new BaseClassDataRequestEventArgs(this);

            OnOpening(this, e);

            if (!e.Cancel)
            {

                ret = Open(this, "[id] = @arg1 and [version] = @arg2", ID, SelectedVersion);
                OnOpened(this, new BaseClassEventArgs(this));
            }
            return ret;
        }



        /// <summary>
        /// Both overloads pass value and lenght on to Session.Trim and return its result.
        /// </summary>
        public static string Trim(string value, int lenght)
        {
            return Veloz.Framework.Session.Trim(value, lenght);
        }

        public static string Trim(string value, int lenght, string Column)
        {
            return Veloz.Framework.Session.Trim(value, lenght);
        }
    }
}
