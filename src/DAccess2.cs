/*
 * Runs SQL against a connection built from the provider factory and connection string in
 * configuration. Each public call opens, uses and disposes its own connection, so calls share no
 * state. select_method reads every result set into a DataSet, GetFunction gives one value as a
 * string, and update_method_wo_parameter gives the affected-row count. sendErrorMail mails an
 * exception and swallows its own failures, including the ThreadAbortException that
 * printexcelreport raises when it ends the response.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using FarPoint.Web.Spread;

namespace DravanoDataAccess
{
    /// <summary>
    /// The page's data access: runs SQL through the provider and connection string named
    /// "ERP" in Web.config, mails errors and sends a grid to the browser as a file Excel opens.
    /// </summary>
    public class DAccess2
    {
        /// <summary>
        /// Gives an already opened connection that the caller must dispose. A missing "ERP" entry
        /// leaves settings null, so the next line throws NullReferenceException.
        /// </summary>
        static DbConnection Open()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["ERP"];
            DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Only the exact string "sp" makes a stored procedure; any other type, "Text" included,
        /// runs plain SQL. Hashtable keys become parameter names as given, and null values are sent
        /// as DBNull.
        /// </summary>
        static DbCommand Command(DbConnection connection, string sql, Hashtable parameters, string type)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.CommandType = type == "sp" ? CommandType.StoredProcedure : CommandType.Text;
            if (parameters != null)
                foreach (DictionaryEntry entry in parameters)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = Convert.ToString(entry.Key);
                    parameter.Value = entry.Value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            return command;
        }

        public DataSet select_method(string sql, Hashtable parameters, string type)
        {
            DataSet ds = new DataSet();
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, sql, parameters, type))
            using (DbDataReader reader = command.ExecuteReader())
            {
                // A do-while loop reads the first result even when it has no rows, so a successful
                // call yields at least one table.
                do
                {
                    DataTable table = new DataTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i), unique = name;
                        // Duplicate column names get a number. For example, three columns called
                        // name become name, name1 and name2: the third tries name1, finds it
                        // taken, then takes name2.
                        for (int n = 1; table.Columns.Contains(unique); n++) unique = name + n;
                        table.Columns.Add(unique, reader.GetFieldType(i));
                    }
                    // One buffer is reused for every row, because Rows.Add copies the values into
                    // the new row.
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                    ds.Tables.Add(table);
                } while (reader.NextResult());
            }
            return ds;
        }

        public DataSet select_method_wo_parameter(string sql, string type)
        {
            return select_method(sql, null, type);
        }

        /// <summary>
        /// ExecuteScalar takes the first column of the first row. No rows (null) and a NULL value
        /// (DBNull) both come back as "" through Convert.ToString.
        /// </summary>
        public string GetFunction(string sql)
        {
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, sql, null, "Text"))
            {
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        public int update_method_wo_parameter(string sql, string type)
        {
            using (DbConnection connection = Open())
            using (DbCommand command = Command(connection, sql, null, type))
            {
                // Returns the count of affected rows as the provider reports it.
                return command.ExecuteNonQuery();
            }
        }

        public void sendErrorMail(Exception ex, string collegeCode, string pageName)
        {
            // Response.End and Redirect raise ThreadAbortException. It is not a page error, so no
            // mail is sent for it.
            if (ex is System.Threading.ThreadAbortException) return;
            // Every failure inside is swallowed, so reporting one error can never throw a second
            // one into the caller.
            try
            {
                string to = ConfigurationManager.AppSettings["ErrorMailTo"];
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                using (SmtpClient client = new SmtpClient())
                using (MailMessage message = new MailMessage())
                {
                    // Mono's SmtpClient leaves the delivery settings of Web.config unread.
                    client.DeliveryMethod = smtp.DeliveryMethod;
                    client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    message.From = new MailAddress(smtp.From);
                    // To.Add accepts several addresses separated by commas.
                    message.To.Add(to);
                    message.Subject = "Error in " + pageName + " (college " + collegeCode + ")";
                    // ToString carries the type, message, stack trace and inner exceptions.
                    message.Body = ex.ToString();
                    client.Send(message);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Excel opens an HTML table served as application/vnd.ms-excel. Only the first sheet is
        /// written: header rows as th, then data rows as td, with no spans or styling.
        /// </summary>
        public void printexcelreport(FpSpread spread, string reportName)
        {
            SheetView sheet = spread.Sheets[0];
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"/></head><body><table border=\"1\">");
            for (int r = 0; r < sheet.ColumnHeader.RowCount; r++)
                AppendRow(html, sheet.ColumnHeader.Cells, sheet.ColumnCount, r, "th");
            for (int r = 0; r < sheet.RowCount; r++)
                AppendRow(html, sheet.Cells, sheet.ColumnCount, r, "td");
            html.Append("</table></body></html>");
            HttpResponse response = HttpContext.Current.Response;
            // Clearing the buffer drops any page markup already written, so the file holds only
            // the table.
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            // Quotes are removed so they cannot close the quoted filename early: Fee "A" becomes
            // Fee A.xls.
            response.AddHeader("Content-Disposition", "attachment;filename=\"" + reportName.Replace("\"", "") + ".xls\"");
            response.Write(html.ToString());
            // Ends the request by throwing ThreadAbortException, which is why sendErrorMail
            // ignores that type.
            response.End();
        }

        /// <summary>
        /// Writes a cell's Text, falling back to its Value as a string when Text is empty. Each
        /// value is HTML-encoded so that characters such as &lt; and &amp; in the data cannot break
        /// the table.
        /// </summary>
        static void AppendRow(StringBuilder html, CellCollection cells, int columnCount, int row, string tag)
        {
            html.Append("<tr>");
            for (int c = 0; c < columnCount; c++)
                html.Append("<" + tag + ">" + HttpUtility.HtmlEncode(cells[row, c].Text != "" ? cells[row, c].Text : Convert.ToString(cells[row, c].Value)) + "</" + tag + ">");
            html.Append("</tr>");
        }
    }
}
