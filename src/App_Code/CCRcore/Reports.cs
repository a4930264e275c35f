/*
 * Builds each report's data as tables in the RCCReports catalog. Each non-Legacy PrepareWebReport_
 * method hands one SQL query to WriteReport, with ? markers for the period and {0} or {1} for id
 * lists. The Legacy methods forward all their arguments to the matching method, so they write the
 * same tables. WriteReport turns each list into markers and values and has MakeTable copy the
 * query's rows from the catalog in Admin.CallDatabase into tmpTableName. It then writes a one-row
 * tmpTableName_Header of footer and paging labels looked up through Admin.GetString.
 */
using System;
using System.Collections.Generic;

namespace CCRcore
{
    public class Reports
    {
        // Strings of the header table: PageFooter with and without a period, lblPage, lblOf, Tr
        private const short FooterPeriodStringID = 2001;
        private const short FooterStringID = 2002;
        private const short PageStringID = 2003;
        private const short OfStringID = 2004;
        private const short TrStringID = 2005;

        // the calls, and the agent events, of the period in the skillsets, or of the agents, of list {0}
        private const string CallsBySkillset = " FROM Calls c JOIN Skillsets s ON s.SkillsetID = c.SkillsetID WHERE c.ArrivalTime BETWEEN ? AND ? AND c.SkillsetID IN {0}";
        /// <summary>
        /// Both fragments start with a space and end at the IN list, so callers append their own
        /// filters, GROUP BY and ORDER BY after them. Their two ? markers take StartDate and
        /// EndDate, which WriteReport binds first.
        /// </summary>
        private const string EventsByAgent = " FROM AgentEvents e JOIN Agents a ON a.AgentID = e.AgentID WHERE e.EventTime BETWEEN ? AND ? AND e.AgentID IN {0}";

        /// <summary>
        /// Only calls with Answered = 1 are counted, and the averages are taken per skillset over
        /// those calls alone.
        /// </summary>
        public void PrepareWebReport_AnsweredCallsBySkillset(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, COUNT(*) AS AnsweredCalls, AVG(c.WaitTime) AS AvgWaitTime, AVG(c.TalkTime) AS AvgTalkTime" + CallsBySkillset +
                " AND c.Answered = 1 GROUP BY s.SkillsetID, s.Name ORDER BY s.Name", ObjectsID);
        }

        /// <summary>
        /// Counts the calls with Answered = 0 instead, so only WaitTime is averaged and talk time
        /// is left out.
        /// </summary>
        public void PrepareWebReport_AbandonedCalls(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, COUNT(*) AS AbandonedCalls, AVG(c.WaitTime) AS AvgWaitTime" + CallsBySkillset +
                " AND c.Answered = 0 GROUP BY s.SkillsetID, s.Name ORDER BY s.Name", ObjectsID);
        }

        /// <summary>
        /// Gives one row per abandoned call rather than per skillset, ordered by arrival, with its
        /// CLID, DNIS and WaitTime.
        /// </summary>
        public void PrepareWebReport_AbandonedCallerLineID(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT c.ArrivalTime, s.Name AS Skillset, c.CLID, c.DNIS, c.WaitTime" + CallsBySkillset +
                " AND c.Answered = 0 ORDER BY c.ArrivalTime", ObjectsID);
        }

        /// <summary>
        /// Reads AgentEvents filtered on their own SkillsetID instead of using CallsBySkillset.
        /// COUNT(DISTINCT) counts an agent once per skillset however many events it has.
        /// StaffedTime adds Duration for every state except Logout, so two other events of 6000 and
        /// 10 plus one Logout event give 6010.
        /// </summary>
        public void PrepareWebReport_AgentCapacityBySkillset(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, COUNT(DISTINCT e.AgentID) AS Agents, SUM(CASE WHEN e.State <> 'Logout' THEN e.Duration ELSE 0 END) AS StaffedTime" +
                " FROM AgentEvents e JOIN Skillsets s ON s.SkillsetID = e.SkillsetID WHERE e.EventTime BETWEEN ? AND ? AND e.SkillsetID IN {0}" +
                " GROUP BY s.SkillsetID, s.Name ORDER BY s.Name", ObjectsID);
        }

        /// <summary>
        /// Takes no object list, so WriteReport binds only the period. SUM(h.Answered) counts
        /// answered requests only while that column holds 0 or 1.
        /// </summary>
        public void PrepareWebReport_HelpRequestBySupervisor(ref string StartDate, ref string EndDate, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT p.Name AS Supervisor, COUNT(*) AS Requests, SUM(h.Answered) AS Answered" +
                " FROM HelpRequests h JOIN Supervisors p ON p.SupervisorID = h.SupervisorID WHERE h.RequestTime BETWEEN ? AND ?" +
                " GROUP BY p.SupervisorID, p.Name ORDER BY p.Name");
        }

        /// <summary>
        /// Every call in the period counts here, answered or not, so the averages include abandoned
        /// calls.
        /// </summary>
        public void PrepareWebReport_CallAverageBySkillset(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, COUNT(*) AS Calls, AVG(c.WaitTime) AS AvgWaitTime, AVG(c.TalkTime) AS AvgTalkTime" + CallsBySkillset +
                " GROUP BY s.SkillsetID, s.Name ORDER BY s.Name", ObjectsID);
        }

        /// <summary>
        /// ObjectsID holds agent ids here and is matched against c.AgentID. Only answered calls
        /// count, grouped per agent.
        /// </summary>
        public void PrepareWebReport_AgentAverageByAgent(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, COUNT(*) AS Calls, AVG(c.WaitTime) AS AvgWaitTime, AVG(c.TalkTime) AS AvgTalkTime" +
                " FROM Calls c JOIN Agents a ON a.AgentID = c.AgentID WHERE c.ArrivalTime BETWEEN ? AND ? AND c.AgentID IN {0}" +
                " AND c.Answered = 1 GROUP BY a.AgentID, a.Name ORDER BY a.Name", ObjectsID);
        }

        /// <summary>
        /// Forwards every argument by reference, so the table written is identical to the one from
        /// AgentAverageByAgent.
        /// </summary>
        public void PrepareWebReport_AgentAverageByAgentLegacy(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            PrepareWebReport_AgentAverageByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);
        }

        /// <summary>
        /// Gives one row per agent and state, with the Duration of that state's events summed,
        /// built on the agent-event fragment.
        /// </summary>
        public void PrepareWebReport_AgentProfileByAgent(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, e.State, SUM(e.Duration) AS TotalTime" + EventsByAgent +
                " GROUP BY a.AgentID, a.Name, e.State ORDER BY a.Name, e.State", ObjectsID);
        }

        /// <summary>
        /// Forwards unchanged, so the output equals AgentProfileByAgent.
        /// </summary>
        public void PrepareWebReport_AgentProfileByAgentLegacy(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            PrepareWebReport_AgentProfileByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);
        }

        /// <summary>
        /// Lists each event of the chosen agents in time order, without grouping.
        /// </summary>
        public void PrepareWebReport_AgentActivityByAgent(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, e.EventTime, e.State, e.Duration" + EventsByAgent +
                " ORDER BY a.Name, e.EventTime", ObjectsID);
        }

        /// <summary>
        /// Forwards unchanged, so the output equals AgentActivityByAgent.
        /// </summary>
        public void PrepareWebReport_AgentActivityByAgentLegacy(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            PrepareWebReport_AgentActivityByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);
        }

        /// <summary>
        /// Keeps only Login and Logout events, listed per agent in time order.
        /// </summary>
        public void PrepareWebReport_AgentAudit(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, e.EventTime, e.State" + EventsByAgent +
                " AND e.State IN ('Login', 'Logout') ORDER BY a.Name, e.EventTime", ObjectsID);
        }

        /// <summary>
        /// Forwards unchanged, so the output equals AgentAudit.
        /// </summary>
        public void PrepareWebReport_AgentAuditLegacy(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            PrepareWebReport_AgentAudit(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);
        }

        /// <summary>
        /// Has two lists: ObjectsID fills {0} with skillsets and FieldsID fills {1} with activity
        /// codes. Their values are bound in that order after the period, matching the marker order
        /// in the WHERE clause, so "1-2" and "1-2" give six parameters in all.
        /// </summary>
        public void PrepareWebReport_ActivityCodeBySkillset(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string FieldsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, k.Name AS ActivityCode, COUNT(*) AS Calls" +
                " FROM Calls c JOIN Skillsets s ON s.SkillsetID = c.SkillsetID JOIN ActivityCodes k ON k.CodeID = c.CodeID" +
                " WHERE c.ArrivalTime BETWEEN ? AND ? AND c.SkillsetID IN {0} AND c.CodeID IN {1} GROUP BY s.SkillsetID, s.Name, k.CodeID, k.Name ORDER BY s.Name, k.Name", ObjectsID, FieldsID);
        }

        /// <summary>
        /// ObjectsID still filters on c.SkillsetID here, not on agents, while the rows are grouped
        /// per agent and activity code.
        /// </summary>
        public void PrepareWebReport_ActivityCodeByAgent(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string FieldsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, k.Name AS ActivityCode, COUNT(*) AS Calls" +
                " FROM Calls c JOIN Agents a ON a.AgentID = c.AgentID JOIN ActivityCodes k ON k.CodeID = c.CodeID" +
                " WHERE c.ArrivalTime BETWEEN ? AND ? AND c.SkillsetID IN {0} AND c.CodeID IN {1}" +
                " GROUP BY a.AgentID, a.Name, k.CodeID, k.Name ORDER BY a.Name, k.Name", ObjectsID, FieldsID);
        }

        /// <summary>
        /// Sorted by count descending, with names breaking ties, so the first row inserted into the
        /// table is the most-used code.
        /// </summary>
        public void PrepareWebReport_ActivityCodeByPegs(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string FieldsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT k.Name AS ActivityCode, COUNT(*) AS Pegs" +
                " FROM Calls c JOIN ActivityCodes k ON k.CodeID = c.CodeID" +
                " WHERE c.ArrivalTime BETWEEN ? AND ? AND c.SkillsetID IN {0} AND c.CodeID IN {1}" +
                " GROUP BY k.CodeID, k.Name ORDER BY COUNT(*) DESC, k.Name", ObjectsID, FieldsID);
        }

        /// <summary>
        /// Abandoned is SUM(1 - Answered), which holds only while Answered is 0 or 1. A skillset
        /// with five calls, four of them answered, gives Offered 5, Answered 4 and Abandoned 1.
        /// </summary>
        public void PrepareWebReport_SummaryReport(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, COUNT(*) AS Offered, SUM(c.Answered) AS Answered, SUM(1 - c.Answered) AS Abandoned, AVG(c.WaitTime) AS AvgWaitTime" + CallsBySkillset +
                " GROUP BY s.SkillsetID, s.Name ORDER BY s.Name", ObjectsID);
        }

        /// <summary>
        /// Takes the hour as two characters from position 12 of ArrivalTime, which relies on the
        /// text form yyyy-MM-dd HH:mm:ss. A call at 09:15:00 therefore falls under Hour "09".
        /// </summary>
        public void PrepareWebReport_CallProfile(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, SUBSTRING(c.ArrivalTime, 12, 2) AS Hour, COUNT(*) AS Calls" + CallsBySkillset +
                " GROUP BY s.SkillsetID, s.Name, SUBSTRING(c.ArrivalTime, 12, 2) ORDER BY s.Name, Hour", ObjectsID);
        }

        /// <summary>
        /// Characters 1 to 10 are the yyyy-MM-dd part of ArrivalTime, so calls are counted per
        /// skillset and day.
        /// </summary>
        public void PrepareWebReport_IncomingCallBySkillset(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT s.Name AS Skillset, SUBSTRING(c.ArrivalTime, 1, 10) AS Day, COUNT(*) AS Calls" + CallsBySkillset +
                " GROUP BY s.SkillsetID, s.Name, SUBSTRING(c.ArrivalTime, 1, 10) ORDER BY s.Name, Day", ObjectsID);
        }

        /// <summary>
        /// Takes no list and gives the help requests of the period still at Answered = 0, per agent
        /// in time order.
        /// </summary>
        public void PrepareWebReport_UnansweredHelpRequestByAgent(ref string StartDate, ref string EndDate, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, p.Name AS Supervisor, h.RequestTime" +
                " FROM HelpRequests h JOIN Agents a ON a.AgentID = h.AgentID JOIN Supervisors p ON p.SupervisorID = h.SupervisorID" +
                " WHERE h.RequestTime BETWEEN ? AND ? AND h.Answered = 0 ORDER BY a.Name, h.RequestTime");
        }

        /// <summary>
        /// Passes null dates, so WriteReport binds nothing and picks the footer string without a
        /// period. UNION ALL keeps every row, and the first SELECT names the columns ItemType,
        /// ItemID and Name for all four parts.
        /// </summary>
        public void PrepareWebReport_SystemConfiguration(ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, null, null,
                "SELECT 'Skillset' AS ItemType, SkillsetID AS ItemID, Name FROM Skillsets" +
                " UNION ALL SELECT 'Agent', AgentID, Name FROM Agents" +
                " UNION ALL SELECT 'Supervisor', SupervisorID, Name FROM Supervisors" +
                " UNION ALL SELECT 'ActivityCode', CodeID, Name FROM ActivityCodes");
        }

        /// <summary>
        /// Keys is a dash-separated list of call ids, with no period. The LEFT JOIN keeps calls
        /// that have no matching agent, with Agent null.
        /// </summary>
        public void PrepareWebReport_CallAuditReport(ref string Keys, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, null, null,
                "SELECT c.CallID, c.ArrivalTime, s.Name AS Skillset, a.Name AS Agent, c.CLID, c.DNIS, c.WaitTime, c.TalkTime, c.Answered" +
                " FROM Calls c JOIN Skillsets s ON s.SkillsetID = c.SkillsetID LEFT JOIN Agents a ON a.AgentID = c.AgentID" +
                " WHERE c.CallID IN {0} ORDER BY c.CallID", Keys);
        }

        /// <summary>
        /// Works like the abandoned list but for answered calls, taking the agent name through a
        /// LEFT JOIN so calls without a matching agent still appear.
        /// </summary>
        public void PrepareWebReport_AnsweredCallerLineID(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT c.ArrivalTime, s.Name AS Skillset, a.Name AS Agent, c.CLID, c.DNIS, c.TalkTime" +
                " FROM Calls c JOIN Skillsets s ON s.SkillsetID = c.SkillsetID LEFT JOIN Agents a ON a.AgentID = c.AgentID" +
                " WHERE c.ArrivalTime BETWEEN ? AND ? AND c.SkillsetID IN {0} AND c.Answered = 1 ORDER BY c.ArrivalTime", ObjectsID);
        }

        /// <summary>
        /// ObjectsID holds agents here. Each row is one agent and skillset pair, with its call
        /// count and summed talk time.
        /// </summary>
        public void PrepareWebReport_CallBreakdownByAgent(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, s.Name AS Skillset, COUNT(*) AS Calls, SUM(c.TalkTime) AS TalkTime" +
                " FROM Calls c JOIN Agents a ON a.AgentID = c.AgentID JOIN Skillsets s ON s.SkillsetID = c.SkillsetID" +
                " WHERE c.ArrivalTime BETWEEN ? AND ? AND c.AgentID IN {0} GROUP BY a.AgentID, a.Name, s.SkillsetID, s.Name ORDER BY a.Name, s.Name", ObjectsID);
        }

        /// <summary>
        /// Gives one row per agent and supervisor pair, counting the monitor sessions that started
        /// in the period and summing their Duration.
        /// </summary>
        public void PrepareWebReport_SupervisorMonitor(ref string StartDate, ref string EndDate, ref string ObjectsID, ref string tmpTableName, ref int LangID, ref string User, ref string SessionID)
        {
            WriteReport(tmpTableName, LangID, User, StartDate, EndDate,
                "SELECT a.Name AS Agent, p.Name AS Supervisor, COUNT(*) AS Sessions, SUM(m.Duration) AS MonitorTime" +
                " FROM MonitorSessions m JOIN Agents a ON a.AgentID = m.AgentID JOIN Supervisors p ON p.SupervisorID = m.SupervisorID" +
                " WHERE m.StartTime BETWEEN ? AND ? AND m.AgentID IN {0}" +
                " GROUP BY a.AgentID, a.Name, p.SupervisorID, p.Name ORDER BY a.Name, p.Name", ObjectsID);
        }

        // makes tmpTableName with the rows of Query (period first, then one "?" for each id of each
        // dash-separated list in place of {0}, {1}) and tmpTableName_Header with the report's labels
        private void WriteReport(string tmpTableName, int LangID, string User, string StartDate, string EndDate, string Query, params string[] Lists)
        {
            // Values must follow the order of the ? markers in Query. Every query here puts
            // BETWEEN ? AND ? before its IN lists, so the period goes in first and the lists
            // follow in argument order.
            List<object> Values = new List<object>();
            // A null StartDate marks a report without a period, and EndDate is then not bound
            // either.
            if (StartDate != null)
            {
                Values.Add(StartDate);
                Values.Add(EndDate);
            }

            string[] InLists = new string[Lists.Length];
            for (int i = 0; i < Lists.Length; i++)
            {
                // RemoveEmptyEntries drops the parts left by doubled or trailing dashes, so "1-2-"
                // gives the ids 1 and 2. A null list throws here, and the ids are bound as
                // strings.
                string[] IDs = Lists[i].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                // An empty list gives "()", with no markers and no values.
                InLists[i] = "(" + string.Join(", ", Array.ConvertAll(IDs, ID => "?")) + ")";
                Values.AddRange(IDs);
            }
            // string.Format puts each marker list at its placeholder, and queries without lists
            // have none. The source catalog is whatever DatabaseToUse last stored, or "" if it
            // never ran.
            MakeTable(Admin.CallDatabase, tmpTableName, string.Format(Query, InLists), Values);

            Admin AdminObj = new Admin();
            // GetString takes the id by ref, so the id sits in a local that is reset before each
            // lookup. The footer text serves as a format string, with User as {0} and the dates as
            // {1} and {2}. A missing translation gives an empty footer, and braces that are not
            // valid placeholders throw FormatException.
            short StringID = StartDate != null ? FooterPeriodStringID : FooterStringID;
            string PageFooter = string.Format(AdminObj.GetString(ref StringID, ref LangID), User, StartDate, EndDate);
            StringID = PageStringID;
            string lblPage = AdminObj.GetString(ref StringID, ref LangID);
            StringID = OfStringID;
            string lblOf = AdminObj.GetString(ref StringID, ref LangID);
            StringID = TrStringID;
            string Tr = AdminObj.GetString(ref StringID, ref LangID);
            // The labels go in as the four parameters of one row in the RCCReports catalog.
            // MakeTable gives each of their columns NVARCHAR(255), since none of the values is a
            // long or a double.
            MakeTable("RCCReports", tmpTableName + "_Header", "SELECT ? AS PageFooter, ? AS lblPage, ? AS lblOf, ? AS Tr",
                new List<object> { PageFooter, lblPage, lblOf, Tr });
        }

        // drops and creates TableName in RCCReports with the rows that Query gives in database DBName
        private void MakeTable(string DBName, string TableName, string Query, List<object> Values)
        {
            // Reads from catalog DBName but always writes to RCCReports, so two connections are
            // opened in turn.
            System.Data.OleDb.OleDbConnection olcon = new System.Data.OleDb.OleDbConnection(string.Format(Admin.ConnectionString, DBName));
            olcon.Open();
            System.Data.OleDb.OleDbCommand oleCmd;
            string[] Columns;
            // All rows are buffered in memory first, so the source connection can close before the
            // target table is touched.
            List<object[]> Rows = new List<object[]>();
            // If the query fails, the finally block closes the source connection and the exception
            // propagates before the DROP. Any earlier table of that name is then left in place.
            try
            {
                oleCmd = new System.Data.OleDb.OleDbCommand(Query, olcon);
                foreach (object Value in Values)
                {
                    // The names are ignored, and the values bind by position in the order of
                    // Values.
                    oleCmd.Parameters.AddWithValue("?", Value);
                }

                System.Data.OleDb.OleDbDataReader rdr = oleCmd.ExecuteReader();
                Columns = new string[rdr.FieldCount];
                while (rdr.Read())
                {
                    object[] Row = new object[Columns.Length];
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        Row[i] = rdr.GetValue(i);
                    }
                    Rows.Add(Row);
                }
                for (int i = 0; i < Columns.Length; i++)
                {
                    // Each column's type comes from the first row only: a long gives BIGINT, a
                    // double gives FLOAT, and anything else, including DBNull or an empty result,
                    // gives NVARCHAR(255). A COUNT(*) that reads back as a long thus makes a
                    // BIGINT column, while a report with no rows gets text columns throughout.
                    object First = Rows.Count > 0 ? Rows[0][i] : null;
                    // Brackets quote each name, so an alias that is a keyword or holds spaces
                    // still forms a column name.
                    Columns[i] = "[" + rdr.GetName(i) + "] " + (First is long ? "BIGINT" : First is double ? "FLOAT" : "NVARCHAR(255)");
                }
                rdr.Close();
            }
            finally
            {
                olcon.Close();
            }

            olcon = new System.Data.OleDb.OleDbConnection(string.Format(Admin.ConnectionString, "RCCReports"));
            olcon.Open();
            // The table name is concatenated into the SQL. Dropping first lets a rerun with the
            // same name replace the earlier report.
            new System.Data.OleDb.OleDbCommand("DROP TABLE IF EXISTS " + TableName, olcon).ExecuteNonQuery();
            new System.Data.OleDb.OleDbCommand("CREATE TABLE " + TableName + " (" + string.Join(", ", Columns) + ")", olcon).ExecuteNonQuery();
            foreach (object[] Row in Rows)
            {
                // Issues one INSERT per row, with one marker per value, so every row has as many
                // values as Columns, bound in column order.
                oleCmd = new System.Data.OleDb.OleDbCommand("INSERT INTO " + TableName + " VALUES (" + string.Join(", ", Array.ConvertAll(Row, Value => "?")) + ")", olcon);
                foreach (object Value in Row)
                {
                    oleCmd.Parameters.AddWithValue("?", Value);
                }
                oleCmd.ExecuteNonQuery();
            }
            olcon.Close();
        }
    }
}
