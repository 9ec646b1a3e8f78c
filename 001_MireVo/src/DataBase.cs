/*
 * Static SQL Server helpers that open and close a connection, check for a database and create it,
 * create whichever of the six clash tables are missing, and read one query column as strings.
 * Opening, creating the database and creating tables report failure by setting the caller's error
 * to 1 instead of throwing, and nothing here sets it back to 0. The table checks and CREATE TABLE
 * statements name no database, so they act on whichever database the connection is currently in.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace MireVo
{
    /// <summary>
    /// Работа с базой данных коллизий на SQL Server.
    /// </summary>
    public static class DataBase
    {
        public static string nameDBClash = "DorriTiaClashes";
        public static string nameTableClash = "Clashes";
        public static string nameTableDone = "DoneClashes";
        public static string nameTableAcceptable = "AcceptableClashes";
        public static string nameTableJournal = "JournalClashes";
        public static string nameTableResponsible = "ResponsibleClashes";
        public static string nameTableStat = "StatClashes";

        /// <summary>
        /// Открывает соединение; если подключиться не удалось, error становится 1 и возвращается null.
        /// </summary>
        public static SqlConnection OpenConnectDB(string connectionString, ref int error)
        {
            // A malformed connection string and a failed Open both end up in the catch, and the
            // caller gets null.
            try
            {
                SqlConnection sqlConnection = new SqlConnection(connectionString);
                sqlConnection.Open();
                return sqlConnection;
            }
            catch
            {
                error = 1;
                return null;
            }
        }

        public static void CloseConnectDB(SqlConnection sqlConnection)
        {
            // Accepts the null that a failed OpenConnectDB returns.
            if (sqlConnection != null) sqlConnection.Close();
        }

        public static bool CheckExistDB(string nameDB, SqlConnection sqlConnection)
        {
            // sys.databases covers the whole server, so the current database does not matter; a
            // matching name gives a count of 1 and so true.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", sqlConnection);
            cmd.Parameters.AddWithValue("@name", nameDB);
            return System.Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        public static void CreateDB(string nameDB, SqlConnection sqlConnection, ref int error)
        {
            try
            {
                // Имя базы - идентификатор, его нельзя передать параметром; оно берется из nameDBClash.
                new SqlCommand("CREATE DATABASE [" + nameDB + "]", sqlConnection).ExecuteNonQuery();
            }
            catch
            {
                error = 1;
            }
        }

        /// <summary>
        /// Создает недостающие таблицы с теми столбцами, которые пишет и читает плагин.
        /// </summary>
        public static void CheckTables(SqlConnection sqlConnection, ref int error)
        {
            // Keys are table names and values are their CREATE TABLE column lists. Every column is
            // nvarchar(max) except image and count, so dates are kept as text. No keys are
            // declared, so duplicate rows are allowed.
            var tables = new Dictionary<string, string>
            {
                { nameTableClash, "nameObject nvarchar(max), nameCheck nvarchar(max), id1 nvarchar(max), name1 nvarchar(max), id2 nvarchar(max), name2 nvarchar(max), status nvarchar(max), point nvarchar(max), date nvarchar(max), distance nvarchar(max), tolerance nvarchar(max), nameNavis nvarchar(max), image varbinary(max), model1 nvarchar(max), model2 nvarchar(max)" },
                { nameTableDone, "nameObject nvarchar(max), id1 nvarchar(max), id2 nvarchar(max), date nvarchar(max), nameUser nvarchar(max), typeDone nvarchar(max)" },
                { nameTableAcceptable, "nameObject nvarchar(max), id1 nvarchar(max), id2 nvarchar(max), date nvarchar(max), nameUser nvarchar(max), typeAcceptable nvarchar(max), comment nvarchar(max)" },
                { nameTableJournal, "nameObject nvarchar(max), id1 nvarchar(max), id2 nvarchar(max), date nvarchar(max), nameUser nvarchar(max), comment nvarchar(max), typeStory nvarchar(max)" },
                { nameTableResponsible, "nameObject nvarchar(max), id1 nvarchar(max), id2 nvarchar(max), date nvarchar(max), nameUser nvarchar(max), responsible nvarchar(max)" },
                { nameTableStat, "nameObject nvarchar(max), nameCheck nvarchar(max), date nvarchar(max), count int" }
            };
            // One try covers the whole loop: the first failure stops it, and any tables already
            // created stay.
            try
            {
                foreach (var table in tables)
                {
                    SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @name", sqlConnection);
                    cmd.Parameters.AddWithValue("@name", table.Key);
                    // An existing table is kept as it is, even if its columns differ from the list
                    // above.
                    if (System.Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                        new SqlCommand("CREATE TABLE [" + table.Key + "] (" + table.Value + ")", sqlConnection).ExecuteNonQuery();
                }
            }
            catch
            {
                error = 1;
            }
        }

        /// <summary>
        /// Значения столбца column всех строк запроса sql в виде строк.
        /// </summary>
        public static List<string> GetListFromDB(string sql, SqlConnection sqlConnection, int column)
        {
            List<string> list = new List<string>();
            using (SqlDataReader reader = new SqlCommand(sql, sqlConnection).ExecuteReader())
            {
                while (reader.Read()) list.Add(reader[column].ToString());
            }
            // A query with no rows gives an empty list, not null.
            return list;
        }
    }
}
