// Stand-in for the DotNet.Highcharts chart renderer: ToHtmlString gives a plain HTML table of the chart's data.
using System.Net;
using System.Text;
using DotNet.Highcharts.Helpers;
using DotNet.Highcharts.Options;

namespace DotNet.Highcharts
{
    public class Highcharts
    {
        private readonly string name;
        private Credits credits;
        private Title title;
        private Subtitle subtitle;
        private XAxis xAxis;
        private Series[] series;

        public Highcharts(string name) { this.name = name; }

        public Highcharts SetCredits(Credits credits) { this.credits = credits; return this; }
        public Highcharts SetTitle(Title title) { this.title = title; return this; }
        public Highcharts SetSubtitle(Subtitle subtitle) { this.subtitle = subtitle; return this; }
        public Highcharts SetXAxis(XAxis xAxis) { this.xAxis = xAxis; return this; }
        public Highcharts SetSeries(Series[] series) { this.series = series; return this; }

        /// <summary>
        /// The library's ToHtmlString writes a container div plus a script that draws the chart
        /// with the Highcharts JavaScript library. This stub emits no script, so nothing is drawn;
        /// only the values given through the five setters appear, as text.
        /// </summary>
        public string ToHtmlString()
        {
            StringBuilder b = new StringBuilder();
            b.Append("<div id=\"").Append(E(name)).Append("\" class=\"chart\">");
            if (title != null) b.Append("<h3>").Append(E(title.Text)).Append("</h3>");
            if (subtitle != null) b.Append("<h4>").Append(E(subtitle.Text)).Append("</h4>");
            b.Append("<table><tr><th></th>");
            if (xAxis != null && xAxis.Categories != null)
                foreach (string c in xAxis.Categories) b.Append("<th>").Append(E(c)).Append("</th>");
            b.Append("</tr>");
            if (series != null)
                foreach (Series s in series)
                {
                    b.Append("<tr><th>").Append(E(s.Name)).Append("</th>");
                    if (s.Data != null && s.Data.Values != null)
                        foreach (object v in s.Data.Values) b.Append("<td>").Append(E(System.Convert.ToString(v))).Append("</td>");
                    b.Append("</tr>");
                }
            b.Append("</table>");
            if (credits != null && credits.Enabled)
                b.Append("<a class=\"credits\" href=\"").Append(E(credits.Href)).Append("\">").Append(E(credits.Text)).Append("</a>");
            return b.Append("</div>").ToString();
        }

        private static string E(string s) { return WebUtility.HtmlEncode(s); }
    }
}

namespace DotNet.Highcharts.Options
{
    public class Credits
    {
        public bool Enabled { get; set; }
        public string Href { get; set; }
        public string Text { get; set; }
    }

    public class Title { public string Text { get; set; } }

    public class Subtitle { public string Text { get; set; } }

    public class XAxis { public string[] Categories { get; set; } }

    public class Series
    {
        public string Name { get; set; }
        public Data Data { get; set; }
    }
}

namespace DotNet.Highcharts.Helpers
{
    public class Data
    {
        public Data(object[] values) { Values = values; }
        internal object[] Values { get; private set; }
    }
}

namespace DotNet.Highcharts.Enums { internal class EnumsPlaceholder { } }

namespace DotNet.Highcharts.Axes { internal class AxesPlaceholder { } }

namespace DotNet.Highcharts.Options.SubOptions { internal class SubOptionsPlaceholder { } }
