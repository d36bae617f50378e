// Stand-in for Enterprise Library Data's Database, which the registry does not serve: only the members
// that the DA files call, handing each command on to MySqlConnector against MariaDB.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public abstract class Database
    {
        private readonly string connectionString;

        protected Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DbConnection CreateConnection()
        {
            // Always creates a MySqlConnection, whereas Enterprise Library builds the connection
            // from the provider factory it was given.
            return new MySqlConnection(connectionString);
        }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return new MySqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, 0).Value = value ?? DBNull.Value;
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, ParameterDirection.Output, size);
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[name].Value;
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            return Run(command, c => c.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteNonQuery());
        }

        public object ExecuteScalar(DbCommand command)
        {
            return Run(command, c => c.ExecuteScalar());
        }

        public object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteScalar());
        }

        /// <summary>
        /// Fills one table per result set that the command returns.
        /// </summary>
        public DataSet ExecuteDataSet(DbCommand command)
        {
            return Run(command, c =>
            {
                DataSet dataSet = new DataSet();
                // A command that is not a MySqlCommand makes this cast throw; Enterprise Library
                // instead takes the data adapter from its provider factory.
                new MySqlDataAdapter((MySqlCommand)c).Fill(dataSet);
                return dataSet;
            });
        }

        private static DbParameter AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, int size)
        {
            DbParameter parameter = command.CreateParameter();
            // The name is kept exactly as given, unlike Enterprise Library's SqlDatabase, which
            // puts @ in front of a name that lacks it.
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.Size = size;
            command.Parameters.Add(parameter);
            return parameter;
        }

        // Without a transaction the command opens a connection of its own and closes it afterwards.
        private T Run<T>(DbCommand command, Func<DbCommand, T> execute)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return execute(command);
            }
        }

        // With one, it runs on the transaction's connection and joins it.
        private static T Run<T>(DbCommand command, DbTransaction transaction, Func<DbCommand, T> execute)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return execute(command);
        }
    }
}
