/*
 * Wraps one open MySQL connection that runs a single command at a time, and adds AES text
 * encryption under a shared configured key. Callers construct it, call CreateQuery, optionally
 * call AddParameter, run one of the Execute methods, then dispose it. Each CreateQuery call
 * replaces the current command.
 */
using System;
using System.Configuration;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using MySqlConnector;

namespace DAL
{
    public enum ConnectingDBType
    {
        Default
    }

    public enum CmdType
    {
        Text
    }

    public class DBConnMgr : IDisposable
    {
        /// <summary>
        /// Read once per process from the EncryptionKey app setting. Its UTF-8 length must be a
        /// valid AES key size (16, 24 or 32 bytes), or CreateEncryptor and CreateDecryptor throw.
        /// </summary>
        private static readonly byte[] Key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"]);
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("Brileza-IV-2016!");

        private MySqlConnection conn;
        private MySqlCommand cmd;

        public DBConnMgr(ConnectingDBType dbType)
        {
            // The connection string is looked up by the enum member's name, so
            // ConnectingDBType.Default reads the connection string named "Default". The connection
            // is opened here, before any query.
            conn = new MySqlConnection(ConfigurationManager.ConnectionStrings[dbType.ToString()].ConnectionString);
            conn.Open();
        }

        public void CreateQuery(string sql, CmdType type)
        {
            cmd = new MySqlCommand(sql, conn);
            // Maps CmdType to the ADO.NET CommandType by member name, so each CmdType member needs
            // a CommandType member of the same name; Text becomes CommandType.Text.
            cmd.CommandType = (CommandType)Enum.Parse(typeof(CommandType), type.ToString());
        }

        public void AddParameter(string name, object value)
        {
            // Requires CreateQuery first, since cmd is null until then; the same holds for the
            // Execute methods.
            cmd.Parameters.AddWithValue(name, value);
        }

        public DataTable ExecuteDataTable()
        {
            DataTable dt = new DataTable();
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
            return dt;
        }

        public int ExecuteNonQuery()
        {
            return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Key and IV are fixed for the process, so Decryption gives back the original text from
        /// this Base64 output in any instance.
        /// </summary>
        public string Encryption(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = aes.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string Decryption(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = aes.CreateDecryptor(Key, IV))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public void Dispose()
        {
            if (cmd != null)
            {
                cmd.Dispose();
            }
            conn.Dispose();
        }
    }
}
