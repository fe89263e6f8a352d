/*
 * Builds the full path of the local SQLite database file, MirevioDroid.db3 in the app's personal
 * documents folder, and returns it as the connection string.
 */
using System;
using System.IO;

namespace PrideRio.Droid
{
    public class SQLiteConnection
    {
        //------storing the data locally--------
        public static string ConnectionString()
        {
            string path = string.Empty;
           

            string sqliteFilename = "MirevioDroid.db3";
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            path = System.IO.Path.Combine(documentsPath, sqliteFilename);

            return path;
        }
    }
}
