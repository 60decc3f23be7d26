/*
 * Gives the tests raw SQL access to the program's database through its connection string, plus a
 * reflection helper that reads a form's control fields by name. Each call opens and closes its own
 * connection, so no state is kept between calls.
 */
using System.Collections.Generic;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace prisatra.Tests
{
    // Test rows go into MariaDB through parameterized SQL on the program's own connection string.
    static class Db
    {
        public static void Run(string sql, params object[] nameValues)
        {
            using (MySqlConnection conn = new MySqlConnection(CNN.connStr))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                // nameValues alternates parameter names and values and must hold an even count, so
                // ("@o", 5001, "@t", 1) binds @o to 5001 and @t to 1.
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                }
                cmd.ExecuteNonQuery();
            }
        }

        public static List<string> Column(string sql, string column)
        {
            List<string> values = new List<string>();
            using (MySqlConnection conn = new MySqlConnection(CNN.connStr))
            {
                conn.Open();
                MySqlDataReader reader = new MySqlCommand(sql, conn).ExecuteReader();
                while (reader.Read())
                {
                    // Every value is turned into text, so an integer WaiterID of 7 comes back as
                    // "7" and the tests compare strings.
                    values.Add(reader[column].ToString());
                }
            }
            return values;
        }
    }

    // The screens keep their controls private; tests reach them by their field names.
    static class Ui
    {
        public static T Field<T>(object form, string name)
        {
            // Instance fields are searched whether public or not, so controls that the designer
            // made private can be read; the cast must match the field's real type.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }
    }
}
