<%@ WebHandler Language="C#" Class="ReportServer" %>
<%@ Assembly Name="Mono.Data.Sqlite" %>
// Stand-in for the report server (SQL Server Reporting Services) that the page redirects to:
// not a renderer, it shows the labels it is passed and the rows of table ReportTable of
// RCCReports (RCCReports.db in the folder that the setting RCC_DATA_DIR names) as a plain table.
using System;
using System.Web;
using Mono.Data.Sqlite;

public class ReportServer : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        HttpRequest Request = context.Request;
        HttpResponse Response = context.Response;
        Response.ContentType = "text/html";
        Response.Write("<html><head><title>" + HttpUtility.HtmlEncode(Request["NavPath"]) + "</title></head><body><h1>" + HttpUtility.HtmlEncode(Request["NavPath"]) + "</h1><table border=\"1\">");

        SqliteConnection con = new SqliteConnection("Data Source=" + System.IO.Path.Combine(Environment.GetEnvironmentVariable("RCC_DATA_DIR"), "RCCReports.db") + ";FailIfMissing=True");
        con.Open();
        SqliteDataReader rdr = new SqliteCommand("SELECT * FROM [" + Request["ReportTable"].Replace("]", "]]") + "]", con).ExecuteReader();
        Response.Write("<tr>");
        for (int i = 0; i < rdr.FieldCount; i++)
        {
            Response.Write("<th>" + HttpUtility.HtmlEncode(rdr.GetName(i)) + "</th>");
        }
        Response.Write("</tr>");
        while (rdr.Read())
        {
            Response.Write("<tr>");
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                Response.Write("<td>" + HttpUtility.HtmlEncode(rdr.GetValue(i).ToString()) + "</td>");
            }
            Response.Write("</tr>");
        }
        con.Close();

        Response.Write("</table><p>" + HttpUtility.HtmlEncode(Request["PageFooter"]) + "</p><p>" +
            HttpUtility.HtmlEncode(Request["lblPage"] + " 1 " + Request["lblOf"] + " 1") + "</p></body></html>");
    }
}
