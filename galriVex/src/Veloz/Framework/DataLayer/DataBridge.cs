using System;
using System.Data;

namespace galriVex.Veloz.Framework.DataLayer
{
   
    interface IDataClass
    {
        void Inicialize(Session session);


        DBBox SelectWhere(string Table, int Maximum, string Columns, string Conditional, params object[] ConditionalParams);


        object[] SelectWhere(Type DataBaseClassType, int Max, string Conditional, params object[] ConditionalParams);

    }

    interface IDBBox
    {
        void Close();

        IDbConnection Connection { get; }

        IDataAdapter DataAdapter { get; }

        IDataReader DataReader { get; }

        void Dispose();

        void Open();

        TimeSpan ProcessingTime { get; }

        bool Read();

        Object this[int index] { get; }

        Object this[string name] { get; }
    }
}

namespace galriVex.Veloz.Framework
{
    public enum DBFieldTypes
    {
        Auto,
        /// <summary>
        /// Retorna ou registra um número inteiro com sinal de 32 bits.
        /// </summary>
        dbInt,
        /// <summary>
        /// Retorna ou registra um número inteiro com sinal de 64 bits.
        /// </summary>
        dbBigint,
        /// <summary>
        /// Retorna ou registra um campo de dados binário
        /// </summary>
        dbBlob,
        /// <summary>
        /// Retorna ou registra um campo de caracteres de tamanho fixo.
        /// </summary>
        dbChar,
        /// <summary>
        /// Retorna ou registra um campo com caracteres de tamanho variável.
        /// </summary>
        dbVarChar,
        /// <summary>
        /// Retorna ou registra um campo do tipo bit lógico (TRUE ou FALSE).
        /// </summary>
        dbBit,
        /// <summary>
        /// Retorna ou registra um campo de dados binário.
        /// </summary>
        dbByteArray,
        /// <summary>
        /// Retorna ou registra um campo tipo data no formato configurado.
        /// </summary>
        dbDate,
        /// <summary>
        /// Retorna ou registra um campo tipo data/hora no formato configurado.
        /// </summary>
        dbdatetime,
        /// <summary>
        /// Retorna ou registra um número de ponto flutuante.
        /// </summary>
        dbReal,
        /// <summary>
        /// Retorna ou registra um número inteiro de 16 bits.
        /// </summary>
        dbSmallInt,
        /// <summary>
        /// Retorna ou registra um número inteiro de 24 bits.
        /// </summary>
        dbMediumInt
    }
}
