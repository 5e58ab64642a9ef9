using System;
using System.IO;
using System.Web;
using System.Web.UI;
using FarPoint.Web.Spread;

namespace ASP
{
    /// <summary>
    /// The print master control: shows a grid under its report header as a printable view and
    /// starts the browser's print.
    /// </summary>
    public class usercontrols_printmaster_ascx : UserControl
    {
        string printView;

        public void loadspreaddetails(FpSpread spread, string pageName, string header)
        {
            StringWriter text = new StringWriter();
            bool visible = spread.Visible;
            spread.Visible = true;
            spread.RenderControl(new HtmlTextWriter(text));
            spread.Visible = visible;
            printView = "<div class=\"printview\" data-page=\"" + HttpUtility.HtmlAttributeEncode(pageName) + "\"><h3>"
                + HttpUtility.HtmlEncode(header ?? "").Replace("\n", "<br/>") + "</h3>" + text + "</div>";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (printView == null) return;
            writer.Write(printView);
            writer.Write("<script type=\"text/javascript\">window.print();</script>");
        }
    }
}
