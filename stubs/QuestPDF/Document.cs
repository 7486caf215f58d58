// Stand-in for QuestPDF, which no registry here serves: the document and its pages, paginated here and drawn by PdfSharpCore.
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    /// <summary>
    /// Paginates every page definition into whole blocks, then draws each page through PdfSharpCore
    /// with its number and the total. Unlike QuestPDF, which throws when content cannot fit, a
    /// block taller than the free room goes alone on a page and runs past its bottom.
    /// </summary>
    public class Document
    {
        private readonly List<PageDescriptor> pages = new();

        public static Document Create(Action<DocumentContainer> handler)
        {
            var document = new Document();
            handler(new DocumentContainer(document.pages));
            return document;
        }

        public void GeneratePdf(string path)
        {
            if (Settings.License == null)
            {
                throw new InvalidOperationException("Set QuestPDF.Settings.License before generating a document.");
            }

            // Every page definition is paginated first, so the total page count is known before
            // any header or footer is drawn.
            var paginated = pages.Select(page => (Page: page, Contents: page.Paginate())).ToList();
            int total = paginated.Sum(p => p.Contents.Count);
            int number = 0;
            var pdf = new PdfDocument();
            foreach (var (page, contents) in paginated)
            {
                foreach (var content in contents)
                {
                    page.Draw(pdf.AddPage(), content, ++number, total);
                }
            }
            pdf.Save(path);
        }
    }

    public class DocumentContainer
    {
        private readonly List<PageDescriptor> pages;

        internal DocumentContainer(List<PageDescriptor> pages) => this.pages = pages;

        public void Page(Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            pages.Add(page);
        }
    }

    public class PageDescriptor
    {
        private PageSize size = PageSizes.A4;
        private float margin;
        private string color = Colors.White;
        private readonly TextSpanDescriptor defaultStyle = new();
        private readonly Container header = new();
        private readonly Container content = new();
        private readonly Container footer = new();

        public void Size(PageSize pageSize) => size = pageSize;

        public void Margin(float value, Unit unit) => margin = unit.ToPoints(value);

        public void PageColor(string pageColor) => color = pageColor;

        public void DefaultTextStyle(Func<TextSpanDescriptor, TextSpanDescriptor> handler) => handler(defaultStyle);

        public Container Header() => header;

        public Container Content() => content;

        public Container Footer() => footer;

        private double Width => size.Width - 2 * margin;

        /// <summary>
        /// Fills the room between header and footer block by block; a block that does not fit
        /// starts a new page. Header and footer are measured with placeholder page numbers.
        /// </summary>
        internal List<List<Block>> Paginate()
        {
            var context = new LayoutContext(defaultStyle, 1, 1);
            // Header and footer are measured once with page 1 of 1, whereas QuestPDF lays them out
            // on each page.
            double room = size.Height - 2 * margin - Block.Total(header.Layout(Width, context)) - Block.Total(footer.Layout(Width, context));
            var result = new List<List<Block>> { new() };
            double used = 0;
            foreach (var block in content.Layout(Width, context))
            {
                if (used + block.Height > room && result[^1].Count > 0)
                {
                    result.Add(new());
                    used = 0;
                }
                result[^1].Add(block);
                used += block.Height;
            }
            return result;
        }

        internal void Draw(PdfPage pdfPage, List<Block> blocks, int number, int total)
        {
            pdfPage.Width = size.Width;
            pdfPage.Height = size.Height;
            using var graphics = XGraphics.FromPdfPage(pdfPage);
            var canvas = new Canvas(graphics, pdfPage);
            graphics.DrawRectangle(new XSolidBrush(Canvas.Color(color)), 0, 0, size.Width, size.Height);

            var context = new LayoutContext(defaultStyle, number, total);
            double top = canvas.DrawAll(header.Layout(Width, context), margin, margin);
            canvas.DrawAll(blocks, margin, top);
            var footerBlocks = footer.Layout(Width, context);
            canvas.DrawAll(footerBlocks, margin, size.Height - margin - Block.Total(footerBlocks));
        }
    }
}
