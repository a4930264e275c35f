/*
 * Holds the connection settings that the report code shares, and reads localized label text.
 * DatabaseToUse stores a catalog name in the static CallDatabase. Reports formats that name into
 * ConnectionString to reach call data, so DatabaseToUse must run before a report is prepared.
 * GetString reads the Strings table of the RCCReports catalog.
 */
using System;

namespace CCRcore
{
    public class Admin
    {
        // the call-data database that the Reports read; chosen for the request by DatabaseToUse
        internal static string CallDatabase = "";

        // the site's connection string (web.config), with catalog {0}
        internal static readonly string ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RCCReports"].ConnectionString.Replace("Initial Catalog=RCCReports", "Initial Catalog={0}");

        public string GetString(ref short StringID, ref int LangID)
        {
            // Stays empty when no row matches the id and language, so a missing translation gives
            // an empty label rather than an error.
            string Text = "";

            System.Data.OleDb.OleDbConnection olcon = new System.Data.OleDb.OleDbConnection(string.Format(ConnectionString, "RCCReports"));
            olcon.Open();

            System.Data.OleDb.OleDbCommand oleCmd = new System.Data.OleDb.OleDbCommand("SELECT Text FROM Strings WHERE StringID = ? AND LangID = ?", olcon);
            oleCmd.Parameters.AddWithValue("StringID", StringID);
            oleCmd.Parameters.AddWithValue("LangID", LangID);

            System.Data.OleDb.OleDbDataReader rdr = oleCmd.ExecuteReader();
            if (rdr.Read())
            {
                Text = rdr.GetValue(0).ToString();
            }
            rdr.Close();
            olcon.Close();

            return Text;
        }

        public void DatabaseToUse(ref string DBName)
        {
            CallDatabase = DBName;
        }
    }
}
