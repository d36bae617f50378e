// Stand-in for Enterprise Library Data's SqlDatabase, which the registry does not serve: it keeps the
// name the DA files use, and Database hands its commands on to MySqlConnector.
namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString)
        {
        }
    }
}
