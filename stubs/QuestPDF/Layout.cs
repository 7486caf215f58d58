// Stand-in for QuestPDF, which no registry here serves: blocks, text wrapping and drawing, handed on to PdfSharpCore.
using System.Text.RegularExpressions;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace QuestPDF.Fluent
{
    /// <summary>
    /// A laid-out slice of content: a page may break between two blocks, never inside one.
    /// </summary>
    internal sealed record Block(double Height, double Width, Action<Canvas, double, double> Draw)
    {
        internal static Block Space(double height) => new(height, 0, (_, _, _) => { });

        internal static double Total(List<Block> blocks) => blocks.Sum(block => block.Height);
    }

    internal sealed record LayoutContext(TextSpanDescriptor DefaultStyle, int PageNumber, int TotalPages);

    internal sealed class Canvas(XGraphics graphics, PdfPage page)
    {
        internal XGraphics Graphics => graphics;

        // Draws the blocks one under the other and returns the position below the last.
        internal double DrawAll(List<Block> blocks, double x, double y)
        {
            foreach (var block in blocks)
            {
                block.Draw(this, x, y);
                y += block.Height;
            }
            return y;
        }

        internal void Text(TextLayout.Piece piece, double x, double baseline)
        {
            graphics.DrawString(piece.Text, piece.Font, new XSolidBrush(piece.Color), x + piece.X, baseline);
            if (piece.Url != null)
            {
                // Link rectangles are in PDF space, whose origin is the bottom left of the page.
                double top = page.Height.Point - baseline + TextLayout.Ascent(piece.Font);
                page.AddWebLink(new PdfRectangle(new XPoint(x + piece.X, top - piece.Font.GetHeight()), new XPoint(x + piece.X + piece.Width, top)), piece.Url);
            }
        }

        internal static XColor Color(string hex)
        {
            byte[] rgb = Convert.FromHexString(hex.TrimStart('#'));
            return XColor.FromArgb(rgb[0], rgb[1], rgb[2]);
        }
    }

    internal static class TextLayout
    {
        internal sealed record Piece(string Text, XFont Font, XColor Color, string? Url, double X, double Width);

        // PdfSharpCore reads the system's fonts: Arial on Windows, DejaVu Sans elsewhere.
        private static readonly string Family = OperatingSystem.IsWindows() ? "Arial" : "DejaVu Sans";
        private static readonly XGraphics Measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards);
        private static readonly Regex Words = new(@"\n|[^ \n]+ *| +");

        private static XFont Font(double size, bool bold) =>
            new(Family, size, bold ? XFontStyle.Bold : XFontStyle.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));

        internal static double Ascent(XFont font) => font.CellAscent * font.Size / font.FontFamily.GetEmHeight(font.Style);

        /// <summary>
        /// Wraps the spans word by word at the given width; each line becomes one block, with the
        /// spans' words on a shared baseline.
        /// </summary>
        internal static List<Block> Lines(List<TextSpanDescriptor> spans, double width, LayoutContext context)
        {
            var style = context.DefaultStyle;
            var lines = new List<List<Piece>> { new() };
            double x = 0;
            foreach (var span in spans)
            {
                var font = Font(span.Size ?? style.Size ?? 12, span.IsBold || style.IsBold);
                var color = Canvas.Color(span.Colour ?? style.Colour ?? "#000000");
                foreach (Match word in Words.Matches(span.Content(context)))
                {
                    double wordWidth = Measure.MeasureString(word.Value.TrimEnd(), font).Width;
                    if (word.Value == "\n" || (x > 0 && x + wordWidth > width))
                    {
                        lines.Add(new());
                        x = 0;
                        if (word.Value.Trim().Length == 0) continue;
                    }
                    lines[^1].Add(new Piece(word.Value, font, color, span.Url, x, wordWidth));
                    x += Measure.MeasureString(word.Value, font).Width;
                }
            }

            // An empty line keeps the height of the default font, so Text("") still leaves a gap.
            var emptyLine = Font(style.Size ?? 12, false);
            return lines.Select(line =>
            {
                double height = line.Count == 0 ? emptyLine.GetHeight() : line.Max(piece => piece.Font.GetHeight());
                double ascent = line.Count == 0 ? 0 : line.Max(piece => Ascent(piece.Font));
                double lineWidth = line.Count == 0 ? 0 : line.Max(piece => piece.X + piece.Width);
                return new Block(height, lineWidth, (canvas, left, top) => line.ForEach(piece => canvas.Text(piece, left, top + ascent)));
            }).ToList();
        }
    }
}
