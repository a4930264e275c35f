using System;

namespace CCRcore
{
    public class Admin
    {
        // the call-data database that the Reports read; chosen for the request by DatabaseToUse
        internal static string CallDatabase = "";

        internal const string ConnectionString = "Provider=sqloledb;" + "Data Source=.\\RCCSQLEXPR;" + "Initial Catalog={0}; User Id=sa; Password=<password>;";

        public string GetString(ref short StringID, ref int LangID)
        {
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
