using System.Data;
using Frame.Database.base_db;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>Test data helper: empties tables and adds rows through the library's own dbFunction.</summary>
    public static class Db
    {
        public static void Clean(params string[] tables)
        {
            foreach (string t in tables) dbFunction.ExecuteSql("delete from " + t);
        }

        public static int Exec(string sql, params object[] args)
        {
            return dbFunction.ExecuteSql(sql, args);
        }

        /// <summary>Runs an insert ... returning key and gives the key.</summary>
        public static int Id(string sql, params object[] args)
        {
            return System.Convert.ToInt32(dbFunction.ExecuteScalar(sql, args));
        }

        public static DataTable Table(string sql, params object[] args)
        {
            return dbFunction.GetDataSet(sql, args).Tables[0];
        }
    }
}
