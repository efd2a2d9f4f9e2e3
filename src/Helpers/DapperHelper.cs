/*
 * Every method except ExecuteStoredProcedureTran opens its own SqlConnection from the
 * ClientProfile string and disposes it when the call returns. ExecuteStoredProcedureTran uses the
 * caller's connection and transaction, so several calls can commit or roll back together. The
 * Query methods use Dapper's default buffering, so rows are read into a list before the connection
 * closes.
 */
using Dapper;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Helpers
{
    /// <summary>
    /// The one way the code reaches SQL Server: stored procedures and SQL text through Dapper,
    /// on the connection string "ClientProfile" of Web.config.
    /// </summary>
    public static class DapperHelper
    {
        public static string ClientProfileConnectionString
        {
            // If the ClientProfile entry is missing, the indexer returns null, so this line throws
            // NullReferenceException.
            get { return ConfigurationManager.ConnectionStrings["ClientProfile"].ConnectionString; }
        }

        public static IEnumerable<T> QueryStoredProcedure<T>(string procedure, object param = null)
        {
            using (var connection = new SqlConnection(ClientProfileConnectionString))
            {
                return connection.Query<T>(procedure, param, commandType: CommandType.StoredProcedure);
            }
        }

        public static int ExecuteStoredProcedure(string procedure, object param = null)
        {
            using (var connection = new SqlConnection(ClientProfileConnectionString))
            {
                return connection.Execute(procedure, param, commandType: CommandType.StoredProcedure);
            }
        }

        public static int ExecuteStoredProcedure<T>(string procedure, T param)
        {
            // The cast to object selects the non-generic overload. Without it, the call would bind
            // to this generic method again.
            return ExecuteStoredProcedure(procedure, (object)param);
        }

        public static int ExecuteStoredProcedureTran(string procedure, object param, SqlConnection connection, SqlTransaction transaction)
        {
            // This method neither opens nor disposes the connection; the caller owns it and the
            // transaction.
            return connection.Execute(procedure, param, transaction, commandType: CommandType.StoredProcedure);
        }

        public static IEnumerable<T> QuerySqlStatment<T>(string sql, object param = null)
        {
            using (var connection = new SqlConnection(ClientProfileConnectionString))
            {
                return connection.Query<T>(sql, param);
            }
        }

        public static int ExecuteSqlStatement(string sql, object param = null, IDbTransaction transaction = null)
        {
            using (var connection = new SqlConnection(ClientProfileConnectionString))
            {
                return connection.Execute(sql, param, transaction);
            }
        }
    }
}
