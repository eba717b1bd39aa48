// Stand-in for the RDLC report renderer (ReportViewerCore), which no registry here serves. It
// checks the data sources and parameters against the .rdlc file at ReportPath, as the real
// renderer does, and renders a plain PDF that lists each parameter and each data row's fields.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.NETCore
{
    public record ReportDataSource(string Name, object Value);

    public record ReportParameter(string Name, string Value);

    public class LocalReport
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }
        /// <summary>
        /// Stored but never read: this stub loads no images, external or not.
        /// </summary>
        public bool EnableExternalImages { get; set; }
        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        /// <summary>
        /// Appends, so a parameter set twice appears twice here, while the real LocalReport keeps
        /// one value per name.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> values) => parameters.AddRange(values);

        /// <summary>
        /// format is ignored: this stub always returns a PDF listing the text, not the report's
        /// layout in the named format as the real renderer does.
        /// </summary>
        public byte[] Render(string format)
        {
            if (!File.Exists(ReportPath))
                throw new FileNotFoundException("The report definition was not found.", ReportPath);
            var definition = XDocument.Load(ReportPath);
            var declared = Names(definition, "ReportParameter");
            var dataSets = Names(definition, "DataSet");
            foreach (var parameter in parameters.Where(p => !declared.Contains(p.Name)))
                throw new InvalidOperationException($"The report parameter '{parameter.Name}' is not declared in the report.");
            foreach (var source in DataSources.Where(s => !dataSets.Contains(s.Name)))
                throw new InvalidOperationException($"The data source '{source.Name}' is not a data set of the report.");

            var lines = new List<string>();
            lines.AddRange(parameters.Select(p => p.Name + ": " + p.Value));
            foreach (var source in DataSources)
            {
                lines.Add(string.Empty);
                // Only DataTable rows are listed. The real renderer also reads other collections,
                // such as IEnumerable values, which here leave just a blank line.
                if (source.Value is DataTable table)
                    foreach (DataRow row in table.Rows)
                        lines.Add(string.Join("  ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "=" + Convert.ToString(row[c], CultureInfo.InvariantCulture))));
            }
            return PdfText(lines);
        }

        private static HashSet<string> Names(XDocument document, string element) =>
            new HashSet<string>(document.Descendants().Where(e => e.Name.LocalName == element)
                .Select(e => (string)e.Attribute("Name")).Where(n => n != null));

        /// <summary>A small PDF with the lines in Helvetica, 60 lines a page.</summary>
        private static byte[] PdfText(List<string> lines)
        {
            var pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(lines.Count, 1); i += 60)
                pages.Add(lines.Skip(i).Take(60).ToList());
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 8 Tf 10 TL 30 810 Td\n");
                foreach (var line in pages[i])
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>");
                objects.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else sb.Append(c >= 32 && c < 127 ? c : '?');
            }
            return sb.ToString();
        }
    }
}
