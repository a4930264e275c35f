/*
 * Turns a report request in the query string into a redirect to a rendered report. Page_Load reads
 * rptType on the first, non-postback request and passes it to CreateReport; an empty or missing
 * rptType sends the browser back to the report index instead. CreateReport picks a switch case by
 * report number, reads and normalizes that report's dates and ID lists, and derives a table name
 * from them through a WriteTablesInSession overload and GetMd5Sum. It passes everything by ref to
 * the matching CCRcore.Reports PrepareWebReport method, reads page labels from that name's _Header
 * table through GetReportParameters, and redirects to the report server with the name and labels
 * in the URL. The name must exist before the Prepare call, and the header query uses whatever
 * tmpTableName holds after that call.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _Default : System.Web.UI.Page
{

    /// <summary>
    /// Runs on every request, but acts only on a first request (not a postback) whose query string
    /// has at least one key; otherwise nothing here runs and the page renders with no redirect.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Holds the parsed report number; -1 is only a starting value and is overwritten before
        // CreateReport is called.
        int ReportType = -1;

        // HasKeys is false for a URL with no query string, so such requests, like postbacks, skip
        // both the report and the index redirect.
        if((!IsPostBack) && Request.QueryString.HasKeys())
        {
            // The indexer returns null when rptType is absent, so the absent case and the
            // empty-value case both go to the index redirect: ?LangID=1 alone and ?rptType= both
            // redirect.
            if ((Request.QueryString["rptType"] != "")  &&  (Request.QueryString["rptType"] != null))
            {
                // int.Parse throws FormatException on a non-numeric value such as rptType=abc, and
                // OverflowException past the Int32 range; neither is caught here, so the request
                // fails instead of redirecting.
                ReportType = int.Parse(Request.QueryString["rptType"]);
                // Any parsed number is passed on, including numbers with no matching case;
                // CreateReport decides what happens to them.
                CreateReport(ReportType);
            }
            else
            {
                // The path is relative to this page's folder; Response.Redirect with one argument
                // also ends the response, so nothing after it runs.
                Response.Redirect("../rcc/Report_Pages/Report_index.asp");
            }
        }
    }

    /// <summary>
    /// Builds one report. Shared setup comes first (language strings, database selection), then a
    /// case per report number gathers its inputs, names its table, calls the matching Prepare
    /// method, reads header labels and redirects. Numbers with no case, for example 14, 19, 20 or
    /// 30, do the shared setup and then return without a redirect.
    /// </summary>
    private void CreateReport(int ReportType)
    {
        // Both objects are created fresh on each call: ReportObj runs the Prepare step and
        // AdminObj supplies database selection and localized strings.
        CCRcore.Reports ReportObj = new CCRcore.Reports();
        CCRcore.Admin AdminObj = new CCRcore.Admin();

        // Empty defaults keep every variable assigned on all paths; each case overwrites only the
        // ones its report uses, e.g. FieldsID is set only in cases 11 to 13.
        string StartDate = "";
        string EndDate = "";
        string ObjectsID = "";
        string FieldsID = "";
        // Each case replaces this with a hashed name before it is used.
        string tmpTableName = "dummy";

        // Assigned from GetReportParameters in each case; it holds 4, 3 or 2 entries depending on
        // the report number.
        string[] ReportParameters;

        // prepare new table name in session
        string DBName = Request.QueryString["DBName"];
        // int.Parse throws ArgumentNullException if LangID is missing and FormatException if it is
        // non-numeric, so a report request must carry a numeric LangID; the same value feeds the
        // string lookups, the table-name hash and every Prepare call.
        int LangID = int.Parse(Request.QueryString["LangID"]);

        string ReportHelpPage;
        string ConfigNavPath;
        // StringID is a short passed by ref and reused for every GetString lookup; it starts at
        // 1001 for the first label and is reassigned before each later lookup.
        short StringID = 1001;
        
        // Fetched once, before the switch, and appended to every case's redirect as lblCSV.
        string szCSV = AdminObj.GetString(ref StringID, ref LangID);
        StringID = 1002;
        // Same lookup with ID 1002; the result goes into every redirect as lblHelp.
        string szHelp = AdminObj.GetString(ref StringID, ref LangID);
		    
		// Fixed value passed by ref as the user argument to every Prepare method; no request value
		// changes it.
		string User = "Admin"; 

		// Calling ToString on the indexer result throws NullReferenceException when SessionID is
		// absent, so such requests fail here, before the switch.
		string SessionID = Request.QueryString["SessionID"].ToString();

        // Runs before the switch so the database named by DBName is selected ahead of any Prepare
        // call; if the key is absent, DBName is null and is passed as is.
        AdminObj.DatabaseToUse(ref DBName);

        // There is no default branch, so an unmatched number leaves this method after the shared
        // setup with no redirect. The cases are not in numeric order: 29 comes before 21.
        switch (ReportType)
        {
            // ********* AnsweredCallsBySkillset report *******************
            case 1:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                // Calling ToString on a missing key throws NullReferenceException, so every case
                // that reads a date range needs StartDate and EndDate in the query string; the
                // strings are kept as sent and are not parsed as dates here.
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets is a comma list of IDs; the next steps turn it into the dash list form
                // that is passed to the Prepare methods.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                // Example: "3, 7,12" becomes "3- 7-12" here and "3-7-12" once spaces are removed.
                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                // Adds a trailing dash to a list that lacks one: "3-7-12" becomes "3-7-12-",
                // "4-9-" is left alone, and an empty list becomes "-".
                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAnsdCallsSkill", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AnsweredCallsBySkillset(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);
                
                // This comes after the Prepare call because the header query reads tmpTableName +
                // "_Header", using whatever name that ref call left in tmpTableName.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                // Passed to the report as HelpID; this page never requests it.
                ReportHelpPage = "/rcc2.5/report_pages/answered.asp";
                // Each case sets its own string ID so the NavPath text differs per report; 559 is
                // used only by report 1.
                StringID = 559;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                //Redirect to report
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAnsweredCallsbySkillset&rs:Command=Render&ReportTable=" + tmpTableName + 
                                  "&PageFooter=" + ReportParameters[0] +
                                  "&lblPage=" + ReportParameters[1] +
                                  "&lblOf=" + ReportParameters[2] +
                                  "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                  "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                // C# forbids falling through to the next case, so every case ends with break even
                // though the redirect above ends the response.
                break;


            // ********* AbandonedCall report *******************
            case 2:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                // Same date inputs as case 1; every case with a date range reads both keys before
                // it touches the ID list.
                EndDate = Request.QueryString["EndDate"].ToString();
                // Read from the Skillsets key, as in case 1; the agent reports from case 7 on read
                // Agents instead.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                // Commas become dashes before spaces are removed, so removing spaces cannot join
                // two IDs: "5 ,6" gives "5 -6" and then "5-6".
                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                // Same trailing-dash rule as case 1: "5-6" becomes "5-6-".
                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAbndCalls", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AbandonedCalls(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Report 2 takes the three-entry branch in GetReportParameters: PageFooter,
                // lblPage, lblOf, in that order.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/abandoned.asp";
                // 555 selects this report's NavPath text.
                StringID = 555;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // %2f is the escaped slash, so the item path is
                // /ReportBluePrint/AbandonedCallsbySkillset, and rs:Command=Render asks the report
                // server to render it. The remaining pairs pass the table name, the three header
                // labels, the two strings fetched before the switch, the nav text and the help
                // path as report parameters.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAbandonedCallsbySkillset&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AbandonedCallerLineID report *******************
            case 3:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets again; this report's table prefix is rptAbndndCLID.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAbndndCLID", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AbandonedCallerLineID(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // The array is null when the header table has no rows, and the [0] index in the
                // redirect then throws NullReferenceException.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/calling_line.asp";
                // 1019 gives the nav text for report 3; case 23 uses 1018 for its answered
                // counterpart.
                StringID = 1019;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item path /ReportBluePrint/AbandonedCLID_DNIS; apart from the item name it
                // follows the same pattern as the other cases.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAbandonedCLID_DNIS&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentCapacityBySkillset report *******************
            case 4:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // ID list for the capacity report, with the same normalization as the other
                // skillset cases.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                // Replace returns a new string, so each result is assigned back to ObjectsID.
                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntCapSkillset", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentCapacityBySkillset(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries for report 4, in the order PageFooter, lblPage, lblOf, which is
                // how the redirect indexes them.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_capacity.asp";
                StringID = 571;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentCapacitybySkillset; only the item name, table name, help path and nav
                // text differ from case 1's URL.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentCapacitybySkillset&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* HelpRequestBySupervisor report *******************
            case 5:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                // Report 5 reads only a date range; ObjectsID and FieldsID keep their empty
                // defaults and are not passed on.
                EndDate = Request.QueryString["EndDate"].ToString();

                //create report table in session
                string[] obj1 = { StartDate, EndDate };
                // Uses the array overload: with {StartDate, EndDate} the hash input is both dates
                // stripped of dashes, spaces, colons and periods, followed by LangID, and the
                // result gets the prefix rptHlpReqSprvsr.
                tmpTableName = WriteTablesInSession(obj1, "rptHlpReqSprvsr", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_HelpRequestBySupervisor(ref StartDate, ref EndDate, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three-entry branch in GetReportParameters, as for every report without Tr.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/help_req.asp";
                StringID = 572;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item HelpRequestbySupervisor, with the same parameter list as the skillset
                // reports.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fHelpRequestbySupervisor&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* CallAverageBySkillset report *******************
            case 6:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list for this report; its table prefix is rptCallAvgSkill.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptCallAvgSkill", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_CallAverageBySkillset(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/call_average.asp";
                StringID = 583;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item CallAveragebySkillset; nav text comes from string 583.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fCallAveragebySkillset&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentAverageByAgent report *******************
            case 7:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // The agent reports read the Agents key instead of Skillsets; the list gets the
                // same dash normalization, e.g. "101,102" becomes "101-102-".
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntAvgAgnt", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentAverageByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Report 7 is in GetReportParameters' four-entry group, so ReportParameters[3],
                // the Tr column, exists and is passed below as Tr.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_average_by_agent.asp";
                // 584 selects report 7's nav text.
                StringID = 584;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Adds &Tr= between lblOf and lblHelp; only cases 7, 8, 9, 24, 25 and 26 add it,
                // matching the four-entry group.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentAveragebyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentProfileByAgent report *******************
            case 8:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; table prefix rptAgntProfAgnt.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntProfAgnt", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentProfileByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Report 8 is in the four-entry group; index 3 below would throw
                // IndexOutOfRangeException if 8 were taken out of that group.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_profile_by_agent.asp";
                StringID = 596;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentProfilebyAgent, with Tr.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentProfilebyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentActivityByAgent report *******************
            case 9:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; table prefix rptAgntActvtAgnt.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntActvtAgnt", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentActivityByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Four entries, Tr included, as for reports 7 and 8.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_activity_by_agent.asp";
                StringID = 605;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentActivitybyAgent, with Tr.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentActivitybyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


                // ********* AgentAudit report *******************
            case 10:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // The agent audit reads Agents but, unlike 7 to 9, falls in the three-entry group
                // and its URL carries no Tr.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntAudit", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentAudit(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_audit.asp";
                // 728 selects the audit report's nav text.
                StringID = 728;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentAuditbyAgent.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentAuditbyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* ActivityCodeBySkillset report *******************
            case 11:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list, the first of the two lists this report takes.
                ObjectsID = Request.QueryString["Skillsets"].ToString();
                // AccessCodes is a second comma list; it is normalized into FieldsID with the same
                // steps as ObjectsID.
                FieldsID = Request.QueryString["AccessCodes"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                // Example: "2, 4" becomes "2-4" here and "2-4-" after the trailing-dash check.
                FieldsID = FieldsID.Replace(",", "-");
                FieldsID = FieldsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                if (FieldsID.EndsWith("-") == false)
                {
                    FieldsID = FieldsID + "-";
                }

                //create report table in session
                string[] obj2 = { StartDate, EndDate, ObjectsID, FieldsID };
                // Array overload with four elements: both dates, then the two dash lists with
                // their dashes dropped, then LangID; ObjectsID "3-7-" and FieldsID "2-4-"
                // contribute "37" and "24".
                tmpTableName = WriteTablesInSession(obj2, "rptActvtCodeSkill", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_ActivityCodeBySkillset(ref StartDate, ref EndDate, ref ObjectsID, ref FieldsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries; report 11 is not in the Tr group.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/activity_codes_ss_totals.asp";
                StringID = 736;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item ActivityCodebySkillset; the URL carries no FieldsID, only the table name.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fActivityCodebySkillset&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* ActivityCodeByAgent report *******************
            case 12:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Reads Skillsets and AccessCodes, the same keys as case 11; only the table
                // prefix, Prepare method, help path and item name differ.
                ObjectsID = Request.QueryString["Skillsets"].ToString();
                FieldsID = Request.QueryString["AccessCodes"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                FieldsID = FieldsID.Replace(",", "-");
                FieldsID = FieldsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                if (FieldsID.EndsWith("-") == false)
                {
                    FieldsID = FieldsID + "-";
                }

                //create report table in session
                string[] obj3 = { StartDate, EndDate, ObjectsID, FieldsID };
                // For identical inputs the hash equals case 11's, so the prefix rptActvtCodeAgnt
                // is all that keeps the two names apart.
                tmpTableName = WriteTablesInSession(obj3, "rptActvtCodeAgnt", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_ActivityCodeByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref FieldsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/activity_codes_ag_totals.asp";
                StringID = 740;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item ActivityCodebyAgent.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fActivityCodebyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* ActivityCodeByPegs report *******************
            case 13:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                ObjectsID = Request.QueryString["Skillsets"].ToString();
                // Same two lists as cases 11 and 12.
                FieldsID = Request.QueryString["AccessCodes"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                FieldsID = FieldsID.Replace(",", "-");
                FieldsID = FieldsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                if (FieldsID.EndsWith("-") == false)
                {
                    FieldsID = FieldsID + "-";
                }

                //create report table in session
                string[] obj4 = { StartDate, EndDate, ObjectsID, FieldsID};
                // Prefix rptActvtCodePegs separates these tables from the other two activity-code
                // reports.
                tmpTableName = WriteTablesInSession(obj4, "rptActvtCodePegs", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_ActivityCodeByPegs(ref StartDate, ref EndDate, ref ObjectsID, ref FieldsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/activity_codes_ag_sorted.asp";
                StringID = 741;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item ActivityCodebyPegs.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fActivityCodebyPegs&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* SummaryReport report *******************
            case 15:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list for the summary; table prefix rptSummary.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptSummary", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_SummaryReport(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries; the returned array is indexed 0 to 2 below.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/summary_report.asp";
                StringID = 606;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item Summary; nav text comes from string 606.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fSummary&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* CallProfile report *******************
            case 16:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list; table prefix rptCallProf.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptCallProf", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_CallProfile(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Read after Prepare, as in every case.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/call_profile.asp";
                StringID = 634;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item CallProfile; nav text comes from string 634.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fCallProfile&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* IncomingCallBySkillset report *******************
            case 17:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list; table prefix rptInbndCallSkill.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptInbndCallSkill", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_IncomingCallBySkillset(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three-entry branch.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/incoming_call.asp";
                StringID = 648;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item IncomingCallbySkillset; nav text comes from string 648.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fIncomingCallbySkillset&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                
                break;


            // ********* UnansweredHelpRequestByAgent report *******************
            case 18:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                // Like case 5, only a date range is read.
                EndDate = Request.QueryString["EndDate"].ToString();

                 //create report table in session
                string[] obj5 = { StartDate, EndDate };
                // A two-element array: the same dates and language as a case 5 request give the
                // same hash, told apart only by the rptUnAnsrdHlpReq prefix.
                tmpTableName = WriteTablesInSession(obj5, "rptUnAnsrdHlpReq", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_UnansweredHelpRequestByAgent(ref StartDate, ref EndDate, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/help_req_unanswered.asp";
                StringID = 690;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item UnansweredHelpRequestbyAgent.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fUnansweredHelpRequestbyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                
                break;


            // ********* SupervisorMonitorByAgent report *******************
            case 29:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; the Prepare method used is PrepareWebReport_SupervisorMonitor and
                // the table prefix is rptSupMon.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptSupMon", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_SupervisorMonitor(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // 29 is not in the four-entry group, so there are three entries and no Tr.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/supervisor_monitor_by_agent.asp";
                StringID = 1046;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item SupervisorMonitorbyAgent; nav text comes from string 1046.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fSupervisorMonitorbyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* SystemConfiguration report *******************
            case 21:
                //create report table in session
                string[] obj6 = {""};
                // The only element adds no characters, so the name depends on LangID alone: every
                // request in one language gets the same rptSysConf name.
                tmpTableName = WriteTablesInSession(obj6, "rptSysConf", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_SystemConfiguration(ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Report 21 takes the two-entry branch: [0] is lblPage and [1] is lblOf, with no
                // PageFooter.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/system_configuration.asp";
                // 784 selects the system configuration nav text.
                StringID = 784;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // No PageFooter pair here, and the indexes sit one lower than in the other cases
                // because of the two-entry array.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fSystemConfiguration&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&lblPage=" + ReportParameters[0] +
                                   "&lblOf=" + ReportParameters[1] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* CallAudit report *******************
            case 22:
                // get parameters;
                string Keys = Request.QueryString["Keys"].ToString();

                // Keys gets the opposite end treatment from the ID lists: commas become dashes and
                // spaces go, then a trailing dash is removed rather than added.
                Keys = Keys.Replace(",", "-");
                Keys = Keys.Replace(" ", "");

                // Example: "5, 9," becomes "5-9-" and then "5-9"; an empty value stays empty
                // because EndsWith is false, so Substring is never reached.
                if (Keys.EndsWith("-"))
                {
                    // Removes one character only, so "5-9--" becomes "5-9-".
                    Keys =  Keys.Substring(0, Keys.Length - 1);
                }

                //create report table in session
                string[] obj7 = { Keys };
                // One-element array: the hash input is Keys without dashes plus LangID, so "5-9"
                // with LangID 1 gives "591".
                tmpTableName = WriteTablesInSession(obj7, "rptCallAudit", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_CallAuditReport(ref Keys, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries; the call audit has no date range but the same label set.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/Call_Audit.asp";
                StringID = 969;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item CallAudit; nav text comes from string 969.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fCallAudit&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;

             // ********* AnsweredCallerLineID report *******************
            case 23:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Skillsets list; table prefix rptAnsdCLID.
                ObjectsID = Request.QueryString["Skillsets"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAnsdCLID", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AnsweredCallerLineID(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three-entry branch.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/calling_line_answered.asp";
                // 1018 is the answered counterpart of case 3's 1019.
                StringID = 1018;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AnsweredCLID_DNIS.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAnsweredCLID_DNIS&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentAverageByAgentLegacy report *******************
            case 24:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; a variant of case 7 with table prefix rptAgntAvgAgntLeg.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntAvgAgntLeg", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentAverageByAgentLegacy(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // 24 is in the four-entry group, so index 3 is present.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_average_by_agent_legacy.asp";
                StringID = 1047;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentAveragebyAgentLegacy, with Tr.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentAveragebyAgentLegacy&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentProfileByAgentLegacy report *******************
            case 25:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; table prefix rptAgntProfAgntLeg.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntProfAgntLeg", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentProfileByAgentLegacy(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // 25 is in the four-entry group.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_profile_by_agent_legacy.asp";
                StringID = 1048;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentProfilebyAgentLegacy, with Tr.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentProfilebyAgentLegacy&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);
                break;


            // ********* AgentActivityByAgentLegacy report *******************
            case 26:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; table prefix rptAgntActvtAgntLeg.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntActvtAgntLeg", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentActivityByAgentLegacy(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // 26 is in the four-entry group.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_activity_by_agent_legacy.asp";
                StringID = 1049;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentActivitybyAgentLegacy, with Tr.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentActivitybyAgentLegacy&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&Tr=" + ReportParameters[3] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;


            // ********* AgentAuditLegacy report *******************
            case 27:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Like case 10, this audit reads Agents, gets three entries and carries no Tr.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptAgntAuditLeg", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_AgentAuditLegacy(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three-entry branch.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/agent_audit_legacy.asp";
                StringID = 1050;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item AgentAuditbyAgentLegacy; nav text comes from string 1050.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fAgentAuditbyAgentLegacy&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                break;

            // ********* CallBreakdownByAgent report *******************
            case 28:
                // get parameters;
                StartDate = Request.QueryString["StartDate"].ToString();
                EndDate = Request.QueryString["EndDate"].ToString();
                // Agents key; table prefix rptCallBreakdownAgnt.
                ObjectsID = Request.QueryString["Agents"].ToString();

                ObjectsID = ObjectsID.Replace(",", "-");
                ObjectsID = ObjectsID.Replace(" ", "");

                if (ObjectsID.EndsWith("-") == false)
                {
                    ObjectsID = ObjectsID + "-";
                }

                //create report table in session
                tmpTableName = WriteTablesInSession(StartDate, EndDate, ObjectsID, "rptCallBreakdownAgnt", LangID);

                //CreateReportObject
                ReportObj.PrepareWebReport_CallBreakdownByAgent(ref StartDate, ref EndDate, ref ObjectsID, ref tmpTableName, ref LangID, ref User, ref SessionID);

                // Three entries.
                ReportParameters = GetReportParameters(ReportType, tmpTableName);
                ReportHelpPage = "/rcc2.5/report_pages/call_breakdown_by_agent.asp";
                StringID = 1051;
                ConfigNavPath = AdminObj.GetString(ref StringID, ref LangID);

                // Item CallBreakdownbyAgent; nav text comes from string 1051.
                Response.Redirect("../Reportserver$RCCSQLEXPR?%2fReportBluePrint%2fCallBreakdownbyAgent&rs:Command=Render&ReportTable=" + tmpTableName +
                                   "&PageFooter=" + ReportParameters[0] +
                                   "&lblPage=" + ReportParameters[1] +
                                   "&lblOf=" + ReportParameters[2] +
                                   "&lblHelp=" + szHelp + "&lblCSV=" + szCSV +
                                   "&NavPath=" + ConfigNavPath + "&HelpID=" + ReportHelpPage);

                // This is the last case; any number not matched above leaves the switch with no
                // redirect.
                break;

        }
    }
    /// <summary>
    /// Only computes a name and reads or writes no session state. Used by every case that has a
    /// date range and exactly one ID list.
    /// </summary>
    private string WriteTablesInSession(string obj1, string obj2, string obj3, String prefix, int LanguageID)
    {
        // returns prefix followed by the md5 hash of a string constructed by concatenating obj1,2,3,LanguageID
        string tmpTableName = null;

        // Dashes are removed from each argument separately, before concatenation; ToString on a
        // string gives the same string, and a null argument throws NullReferenceException.
        tmpTableName = obj1.ToString().Replace("-", "") + obj2.ToString().Replace("-", "") + obj3.ToString().Replace("-", "") + LanguageID.ToString();

        // Spaces, colons and periods are removed from the combined string. Example: "12-34 5:6",
        // "78.9", "3-7-" and LangID 2 give "1234 5:678.9372", which ends up as "123456789372".
        tmpTableName = tmpTableName.Replace(" ", "");
        tmpTableName = tmpTableName.Replace(":", "");
        tmpTableName = tmpTableName.Replace(".", "");

        // MD5 hex is always 32 characters, so the name is the prefix plus 32 characters
        // (rptSummary gives 42 in all), and the same inputs always give the same name.
        return prefix + GetMd5Sum(tmpTableName);

    }

    /// <summary>
    /// Same naming rule for any number of inputs. Each element loses its dashes and is appended,
    /// and spaces, colons and periods are stripped from the running string after each append.
    /// LanguageID is appended after the loop, so its text is not stripped. A null element throws
    /// NullReferenceException.
    /// </summary>
    private string WriteTablesInSession(string[] obj, String prefix, int LanguageID)
    {

        string vals="";

        for (int i = 0; i<obj.Length; i++)
        {
            // Dashes are removed per element, as in the three-string overload, so both overloads
            // treat a dash list the same way.
            vals += obj[i].Replace("-","");
            // Runs over the whole accumulated string on each pass, so characters from earlier
            // elements are already gone by the next pass.
            vals = vals.Replace(" ", "");
            vals = vals.Replace(":", "");
            vals = vals.Replace(".", "");
        }
        // For case 21, whose array holds one empty element, vals is just this text.
        vals += LanguageID.ToString();
        return prefix + GetMd5Sum(vals);
    }

    /// <summary>
    /// Variant with no prefix and no language: dashes are removed per element, the other three
    /// characters once after the loop, and the bare 32-character hash is returned.
    /// </summary>
    private string WriteTablesInSession(string[] obj)
    {

        string vals = "";

        for (int i = 0; i < obj.Length; i++)
        {
            vals += obj[i].Replace("-", "");
        }

        vals = vals.Replace(":", "");
        vals = vals.Replace(".", "");
        vals = vals.Replace(" ", "");

        return GetMd5Sum(vals);
    }

    /// <summary>
    /// Returns the MD5 of the string's ASCII bytes as 32 lowercase hex characters;
    /// WriteTablesInSession puts the table prefix in front of it.
    /// </summary>
    string GetMd5Sum(string str)
    {
        // First we need to convert the string into bytes, which
        // means using a text encoder.
        System.Text.Encoder enc = System.Text.Encoding.ASCII.GetEncoder();

        // Create a buffer large enough to hold the string
        byte[] unicodeText = new byte[str.Length];
        // ASCII uses one byte per character, so a buffer of str.Length bytes is exactly filled;
        // characters outside ASCII are written as '?' by the default replacement fallback. The
        // final true flushes the encoder so no state is left behind.
        enc.GetBytes(str.ToCharArray(), 0, str.Length, unicodeText, 0, true);

        // Now that we have a byte array we can ask the CSP to hash it
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        // MD5 always produces 16 bytes, whatever the input length.
        byte[] result = md5.ComputeHash(unicodeText);

        // Build the final string by converting each byte
        // into hex and appending it to a StringBuilder
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Each byte becomes two lowercase hex digits through "x2", e.g. 10 becomes "0a", so the 16
        // bytes give 32 characters.
        for (int i = 0; i < result.Length; i++)
        {
            sb.Append(result[i].ToString("x2"));
        }

        // And return it
        return sb.ToString();
    }

    /// <summary>
    /// Reads the label values for one report from the table named sdbTableName + "_Header", in the
    /// database given by the RCCReports connection string. The array's size and order depend on
    /// ReportType and must match how CreateReport indexes it.
    /// </summary>
    private string[] GetReportParameters(int ReportType, String sdbTableName)
    {

        // Null until opened, so the finally block can tell whether there is a connection to close.
        System.Data.OleDb.OleDbConnection olcon = null;
        System.Data.OleDb.OleDbCommand oleCmd;
        System.Data.OleDb.OleDbDataReader rdr;
        // Stays null if the query returns no rows; callers index it at once, which then throws
        // NullReferenceException.
        string[] ReportParameters = null;

        try
        {

            // ConnectionStrings returns null for a missing RCCReports entry, and reading
            // ConnectionString then throws NullReferenceException, which the catch below logs and
            // rethrows.
            olcon = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationManager.ConnectionStrings["RCCReports"].ConnectionString);
             olcon.Open();

            
            // The table name is concatenated into the SQL text; names built by
            // WriteTablesInSession are letters and digits only, so the query resolves to
            // prefix+hash+"_Header".
            oleCmd = new System.Data.OleDb.OleDbCommand("SELECT * FROM " + sdbTableName + "_Header", olcon);

            rdr = oleCmd.ExecuteReader();
            // Each row replaces the array, so when there are several rows only the last row's
            // values are returned.
            while (rdr.Read())
            {
                // The report numbers whose URLs add a Tr parameter; a report that reads
                // ReportParameters[3] needs its number here too.
                if ((ReportType == 8) || (ReportType == 9) || (ReportType == 7) || (ReportType == 24) || (ReportType == 25) || (ReportType == 26))
                {
                    ReportParameters = new string[4];
                    // GetOrdinal throws IndexOutOfRangeException if the header table lacks a named
                    // column, e.g. Tr for these reports; ToString turns DBNull into an empty
                    // string.
                    ReportParameters[0] = rdr.GetValue(rdr.GetOrdinal("PageFooter")).ToString();
                    ReportParameters[1] = rdr.GetValue(rdr.GetOrdinal("lblPage")).ToString();
                    ReportParameters[2] = rdr.GetValue(rdr.GetOrdinal("lblOf")).ToString();
                    ReportParameters[3] = rdr.GetValue(rdr.GetOrdinal("Tr")).ToString();
                }
                else if (ReportType == 21)
                {
                    // System configuration header: PageFooter is not read, so lblPage moves to
                    // index 0.
                    ReportParameters = new string[2];
                    ReportParameters[0] = rdr.GetValue(rdr.GetOrdinal("lblPage")).ToString();
                    ReportParameters[1] = rdr.GetValue(rdr.GetOrdinal("lblOf")).ToString();
                }
                else
                {
                    // Every other number, including numbers with no case in CreateReport, gets
                    // PageFooter, lblPage and lblOf.
                    ReportParameters = new string[3];
                    ReportParameters[0] = rdr.GetValue(rdr.GetOrdinal("PageFooter")).ToString();
                    ReportParameters[1] = rdr.GetValue(rdr.GetOrdinal("lblPage")).ToString();
                    ReportParameters[2] = rdr.GetValue(rdr.GetOrdinal("lblOf")).ToString();
                }
            }
            // Closed here on success; if an exception is thrown, the finally block still closes
            // the connection.
            rdr.Close();
            olcon.Close();
        }
        catch (System.Exception ex)
        {
            // Writes the exception to the process console, which does not appear in the page's
            // response; throw; then rethrows it with its original stack trace, so the caller's
            // request fails.
            System.Console.WriteLine(ex.ToString());
            throw;
        }
        finally
        {
            // OleDbConnection.Close can be called more than once, so closing again on the success
            // path raises no error.
            if (olcon != null)
            {
                olcon.Close();
            }
        }

        // Null if the header table had no rows; otherwise the last row's values in the layout
        // chosen by ReportType.
        return ReportParameters;
    }

    
}
