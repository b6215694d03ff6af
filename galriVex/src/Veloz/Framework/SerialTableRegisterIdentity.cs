/*
 * Hands out per-table sequential numbers from SequentialRegistersTable. Each request runs one
 * MySQL insert-or-increment keyed by the name, then reads the counter back in the same call. The
 * first request for a name stores 1, and each later request adds 1, so the third request returns
 * 3. The two-argument constructor draws a number for the given object's type as soon as it is
 * built.
 */
using System;
using MySql.Data.MySqlClient;

namespace galriVex.Veloz.Framework
{
    [DBTableClass("SequentialRegistersTable")]
    public class SerialTableRegisterIdentity 
    {
        /// <summary>
        /// Session used for every counter query; it is supplied by the constructors and never
        /// replaced.
        /// </summary>
        private Session baseSession;

        public SerialTableRegisterIdentity(Session Session)
        {
            this.baseSession = Session;
        }

        /// <summary>
        /// GetUniqueID always returns this same instance, so the null check passes and the three
        /// copies reassign values that were just set.
        /// </summary>
        public SerialTableRegisterIdentity(Session Session, Object DataClass)
        {
            this.baseSession = Session;
            Entity = DataClass.GetType();
            SerialTableRegisterIdentity identidade = this.GetUniqueID(DataClass);
            if (identidade != null)
            {
                ID = identidade.ID;
                Entity = identidade.Entity;
                RequisitedDate = identidade.RequisitedDate;
            }
        }

        // The table is keyed on TableName alone: the upsert below counts on a second row for the same name colliding.
        [DBColumnProperty("ID", DBFieldTypes.dbInt, 0, false, false)]
        public int ID { get; set; }

        [DBColumnProperty("TableName", DBFieldTypes.dbVarChar, 50, false, true), DBPrimaryKey]
        public Type Entity { get; set; }

        [DBColumnProperty("RequisitedDate", DBFieldTypes.dbdatetime, 0, false, false)]
        public System.DateTime RequisitedDate { get; set; }

        public SerialTableRegisterIdentity GetUniqueID(Object DataClass)
        {
            // RequisitedDate here is the local clock, while the stored row uses the database's
            // NOW(), so the two can differ.
            Entity = DataClass.GetType(); RequisitedDate = DateTime.Now;
            BaseClass p1 = new BaseClass(this.baseSession);
            ID =
                    this.baseSession.GetFirstInt("INSERT INTO " + DataLayerClass.GetTableName(this) +
                    " (ID,RequisitedDate,TableName) " +
                    "VALUES (1,NOW(),@arg1) ON DUPLICATE KEY UPDATE ID=ID + 1, RequisitedDate = NOW();" +
                    "SELECT ID FROM " + DataLayerClass.GetTableName(this) + " where TableName = @arg1;", Entity);
            return this;
        }

        /// <summary>
        /// Unlike the object overload, this one sets only ID; Entity and RequisitedDate keep their
        /// earlier values.
        /// </summary>
        public SerialTableRegisterIdentity GetUniqueID(String TableName)
        {
            ID =
                    this.baseSession.GetFirstInt("INSERT INTO " + DataLayerClass.GetTableName(this) +
                    " (ID,RequisitedDate,TableName) " +
                    "VALUES (1,NOW(),@arg1) ON DUPLICATE KEY UPDATE ID=ID + 1, RequisitedDate = NOW();" +
                    "SELECT ID FROM " + DataLayerClass.GetTableName(this) + " where TableName = @arg1;", TableName);
            return this;
        }
    }
}
