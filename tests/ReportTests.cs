/*
 * Checks the report types end to end through the redirect the page answers with. Location returns
 * the 302 target for a query suffix, and Label takes one raw parameter out of that target. Value
 * reads a single scalar from the table that the target names. Each case checks the report path and
 * labels, then one value computed by the report's query. The remaining facts cover an empty report
 * type, two spellings of one id list, and a language with no strings.
 */
using System;
using System.IO;
using System.Net.Http;
using Mono.Data.Sqlite;
using Xunit;

// Requests the page from the running site (tests/run.sh) as a browser would, without following
// the redirect, and reads the table that the redirect names from RCCReports.db in RCC_DATA_DIR.
public class ReportTests
{
    /// <summary>
    /// DBName, SessionID and the period are fixed here, and each call appends LangID, rptType and
    /// the lists. %2000 is an encoded space followed by the hour 00.
    /// </summary>
    const string Page = "/rccweb/report_redirectorCopy.aspx?DBName=CallData&SessionID=s1&StartDate=2026-03-01%2000:00:00&EndDate=2026-03-31%2023:59:59";

    static string Location(string query)
    {
        // Redirects are off so the 302 and its Location header stay visible. A new client is made
        // for each call, and the call blocks on Result.
        HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        // PORT picks the site's port, or 8080 when it is unset.
        HttpResponseMessage response = client.GetAsync("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + Page + query).Result;
        Assert.Equal(302, (int)response.StatusCode);
        // OriginalString gives the Location as sent, relative path included, without resolving it
        // against the request.
        return response.Headers.Location.OriginalString;
    }

    static string Label(string location, string name)
    {
        // Splitting on ? and & yields the path and then each name=value pair. The value comes back
        // undecoded, and null means the parameter is absent; for "x?a=1&b=2" and "b" the result is
        // "2".
        foreach (string pair in location.Split('?', '&'))
        {
            if (pair.StartsWith(name + "="))
            {
                return pair.Substring(name.Length + 1);
            }
        }
        return null;
    }

    static string Value(string table, string column, string where)
    {
        // FailIfMissing makes a missing RCCReports.db an error instead of creating an empty file.
        using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(Environment.GetEnvironmentVariable("RCC_DATA_DIR"), "RCCReports.db") + ";FailIfMissing=True"))
        {
            con.Open();
            // column and where are raw SQL, so cases may pass expressions such as COUNT(*) or
            // SQLite's || concatenation. ExecuteScalar takes the first column of the first row,
            // and an empty result throws on ToString, failing the case.
            return new SqliteCommand("SELECT " + column + " FROM " + table + " WHERE " + where, con).ExecuteScalar().ToString();
        }
    }

    /// <summary>
    /// Each row gives rptType, the query suffix, the expected report path, table prefix and
    /// NavPath, then a column, a filter and the expected text. Concatenations pack two values into
    /// one: "41" is Answered 4 with Abandoned 1, and "Order2" is the code and pegs of the first
    /// row, which the query sorts most-used first.
    /// </summary>
    [Theory]
    [InlineData(1, "&Skillsets=1,2", "AnsweredCallsbySkillset", "rptAnsdCallsSkill", "Answered Calls by Skillset", "AnsweredCalls", "Skillset = 'Sales'", "4")]
    [InlineData(2, "&Skillsets=1,2", "AbandonedCallsbySkillset", "rptAbndCalls", "Abandoned Calls by Skillset", "AvgWaitTime", "Skillset = 'Sales'", "60")]
    [InlineData(3, "&Skillsets=1,2,3", "AbandonedCLID_DNIS", "rptAbndndCLID", "Abandoned Caller Line ID", "CLID", "Skillset = 'Billing'", "0201110010")]
    [InlineData(4, "&Skillsets=1,2", "AgentCapacitybySkillset", "rptAgntCapSkillset", "Agent Capacity by Skillset", "StaffedTime", "Skillset = 'Sales'", "6010")]
    [InlineData(5, "", "HelpRequestbySupervisor", "rptHlpReqSprvsr", "Help Request by Supervisor", "Requests", "Supervisor = 'Sam'", "2")]
    [InlineData(6, "&Skillsets=1,2,3", "CallAveragebySkillset", "rptCallAvgSkill", "Call Average by Skillset", "AvgTalkTime", "Skillset = 'Support'", "237.5")]
    [InlineData(7, "&Agents=1,2", "AgentAveragebyAgent", "rptAgntAvgAgnt", "Agent Average by Agent", "Calls", "Agent = 'Alice'", "3")]
    [InlineData(8, "&Agents=1", "AgentProfilebyAgent", "rptAgntProfAgnt", "Agent Profile by Agent", "TotalTime", "State = 'Login'", "5")]
    [InlineData(9, "&Agents=2", "AgentActivitybyAgent", "rptAgntActvtAgnt", "Agent Activity by Agent", "EventTime", "State = 'Logout'", "2026-03-02 16:00:00")]
    [InlineData(10, "&Agents=1,2", "AgentAuditbyAgent", "rptAgntAudit", "Agent Audit", "COUNT(*)", "Agent = 'Alice'", "2")]
    [InlineData(11, "&Skillsets=1,2&AccessCodes=1,2", "ActivityCodebySkillset", "rptActvtCodeSkill", "Activity Code by Skillset", "Calls", "Skillset = 'Sales' AND ActivityCode = 'Order'", "2")]
    [InlineData(12, "&Skillsets=1&AccessCodes=1,2,3", "ActivityCodebyAgent", "rptActvtCodeAgnt", "Activity Code by Agent", "ActivityCode", "Agent = 'Carol'", "Refund")]
    [InlineData(13, "&Skillsets=1&AccessCodes=1,2,3", "ActivityCodebyPegs", "rptActvtCodePegs", "Activity Code by Pegs", "ActivityCode || Pegs", "rowid = 1", "Order2")]
    [InlineData(15, "&Skillsets=1,2,3", "Summary", "rptSummary", "Summary Report", "Answered || Abandoned", "Skillset = 'Sales'", "41")]
    [InlineData(16, "&Skillsets=1", "CallProfile", "rptCallProf", "Call Profile", "Calls", "Hour = '09'", "4")]
    [InlineData(17, "&Skillsets=1,2", "IncomingCallbySkillset", "rptInbndCallSkill", "Incoming Call by Skillset", "Calls", "Skillset = 'Sales' AND Day = '2026-03-02'", "3")]
    [InlineData(18, "", "UnansweredHelpRequestbyAgent", "rptUnAnsrdHlpReq", "Unanswered Help Request by Agent", "RequestTime", "Supervisor = 'Tina'", "2026-03-04 11:00:00")]
    [InlineData(21, "", "SystemConfiguration", "rptSysConf", "System Configuration", "Name", "ItemType = 'Supervisor' AND ItemID = 2", "Tina")]
    [InlineData(22, "&Keys=3,5", "CallAudit", "rptCallAudit", "Call Audit", "COUNT(*) || MAX(Agent)", "1 = 1", "2Carol")]
    [InlineData(23, "&Skillsets=1", "AnsweredCLID_DNIS", "rptAnsdCLID", "Answered Caller Line ID", "Agent", "CLID = '0201110009'", "Carol")]
    [InlineData(24, "&Agents=1,2", "AgentAveragebyAgentLegacy", "rptAgntAvgAgntLeg", "Agent Average by Agent (Legacy)", "Calls", "Agent = 'Bob'", "3")]
    [InlineData(25, "&Agents=1", "AgentProfilebyAgentLegacy", "rptAgntProfAgntLeg", "Agent Profile by Agent (Legacy)", "TotalTime", "State = 'NotReady'", "600")]
    [InlineData(26, "&Agents=2", "AgentActivitybyAgentLegacy", "rptAgntActvtAgntLeg", "Agent Activity by Agent (Legacy)", "Duration", "State = 'Ready'", "1800")]
    [InlineData(27, "&Agents=1,2", "AgentAuditbyAgentLegacy", "rptAgntAuditLeg", "Agent Audit (Legacy)", "EventTime", "Agent = 'Bob' AND State = 'Login'", "2026-03-02 08:30:00")]
    [InlineData(28, "&Agents=1,2", "CallBreakdownbyAgent", "rptCallBreakdownAgnt", "Call Breakdown by Agent", "TalkTime", "Agent = 'Bob' AND Skillset = 'Sales'", "280")]
    [InlineData(29, "&Agents=1,2", "SupervisorMonitorbyAgent", "rptSupMon", "Supervisor Monitor by Agent", "MonitorTime", "Agent = 'Alice'", "500")]
    public void ReportRedirectsWithLabelsAndTable(int rptType, string parameters, string report, string prefix, string navPath, string column, string where, string expected)
    {
        // All theory cases use LangID 1.
        string location = Location("&LangID=1&rptType=" + rptType + parameters);

        // Uses StartsWith because the table name continues past the prefix.
        Assert.StartsWith("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2f" + report + "&rs:Command=Render&ReportTable=" + prefix, location);
        Assert.Equal(navPath, Label(location, "NavPath"));
        Assert.Equal("Page", Label(location, "lblPage"));
        Assert.Equal("of", Label(location, "lblOf"));
        // Type 21 expects no PageFooter at all, type 22 one without the period, and all other
        // types the user and the period.
        Assert.Equal(rptType == 21 ? null : "User Admin" + (rptType == 22 ? "" : ", period 2026-03-01 00:00:00 to 2026-03-31 23:59:59"), Label(location, "PageFooter"));
        // Only types 7, 8, 9, 24, 25 and 26 carry a Tr label.
        Assert.Equal(Array.IndexOf(new[] { 7, 8, 9, 24, 25, 26 }, rptType) >= 0 ? "Total" : null, Label(location, "Tr"));
        Assert.Equal(expected, Value(Label(location, "ReportTable"), column, where));
    }

    [Fact]
    public void EmptyReportTypeRedirectsToReportIndex()
    {
        Assert.Equal("/rcc/Report_Pages/Report_index.asp", Location("&rptType="));
    }

    [Fact]
    public void ObjectListsNameTheSameTableWrittenEitherWay()
    {
        // The comma-and-space list and the dash list with a trailing dash must name the same
        // ReportTable.
        Assert.Equal(Label(Location("&LangID=1&rptType=1&Skillsets=1,%202"), "ReportTable"), Label(Location("&LangID=1&rptType=1&Skillsets=1-2-"), "ReportTable"));
    }

    [Fact]
    public void LanguageWithoutStringsGivesEmptyLabelsAndTheReport()
    {
        // LangID 9 has no strings, so the labels come back empty while the table is still written
        // with the same data.
        string location = Location("&LangID=9&rptType=1&Skillsets=1");

        Assert.Equal("", Label(location, "NavPath"));
        Assert.Equal("", Label(location, "lblPage"));
        Assert.Equal("4", Value(Label(location, "ReportTable"), "AnsweredCalls", "Skillset = 'Sales'"));
    }
}
