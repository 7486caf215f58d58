// Stand-in for QuestPDF, which no registry here serves: the containers and descriptors that the app chains.
using PdfSharpCore.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    public abstract class Element
    {
        internal abstract List<Block> Layout(double width, LayoutContext context);
    }

    /// <summary>
    /// Holds one child; each fluent call puts a new element in that place and returns it, so a
    /// chain reads from the outside in.
    /// </summary>
    public class Container : Element
    {
        private Element? child;

        private T Set<T>(T element) where T : Element
        {
            child = element;
            return element;
        }

        internal override List<Block> Layout(double width, LayoutContext context) =>
            Arrange(child?.Layout(width, context) ?? new(), width, context);

        // Decorations override this to place their child's blocks.
        internal virtual List<Block> Arrange(List<Block> blocks, double width, LayoutContext context) => blocks;

        public Container PaddingTop(float value) => Set(new Padding(value, 0));

        public Container PaddingBottom(float value) => Set(new Padding(0, value));

        public Container PaddingVertical(float value, Unit unit) => Set(new Padding(unit.ToPoints(value), unit.ToPoints(value)));

        public Border BorderBottom(float thickness) => Set(new Border(thickness));

        public Container AlignCenter() => Set(new Centre());

        public void Column(Action<ColumnDescriptor> handler) => handler(Set(new ColumnDescriptor()));

        public void Row(Action<RowDescriptor> handler) => handler(Set(new RowDescriptor()));

        public LineDescriptor LineHorizontal(float thickness) => Set(new LineDescriptor(thickness));

        public TextSpanDescriptor Text(string text) => Set(new TextDescriptor()).Span(text);

        public void Text(Action<TextDescriptor> handler) => handler(Set(new TextDescriptor()));
    }

    internal class Padding(float top, float bottom) : Container
    {
        internal override List<Block> Arrange(List<Block> blocks, double width, LayoutContext context) =>
            blocks.Prepend(Block.Space(top)).Append(Block.Space(bottom)).ToList();
    }

    internal class Centre : Container
    {
        internal override List<Block> Arrange(List<Block> blocks, double width, LayoutContext context) =>
            blocks.Select(block => new Block(block.Height, width, (canvas, x, y) => block.Draw(canvas, x + (width - block.Width) / 2, y))).ToList();
    }

    public class Border(float thickness) : Container
    {
        private string color = "#000000";

        public Container BorderColor(string value)
        {
            color = value;
            return this;
        }

        // The border is a line under the content, as wide as the container.
        internal override List<Block> Arrange(List<Block> blocks, double width, LayoutContext context) =>
            blocks.Concat(new LineDescriptor(thickness).LineColor(color).Layout(width, context)).ToList();
    }

    public class LineDescriptor(float thickness) : Element
    {
        private string color = "#000000";

        public LineDescriptor LineColor(string value)
        {
            color = value;
            return this;
        }

        internal override List<Block> Layout(double width, LayoutContext context) =>
            new() { new Block(thickness, width, (canvas, x, y) => canvas.Graphics.DrawLine(new XPen(Canvas.Color(color), thickness), x, y + thickness / 2, x + width, y + thickness / 2)) };
    }

    public class ColumnDescriptor : Element
    {
        private readonly List<Container> items = new();
        private float spacing;

        public void Spacing(float value) => spacing = value;

        public Container Item()
        {
            var item = new Container();
            items.Add(item);
            return item;
        }

        // Items stack top to bottom with the spacing between them; each of their blocks stays a
        // place where the page may break.
        internal override List<Block> Layout(double width, LayoutContext context)
        {
            var blocks = new List<Block>();
            foreach (var item in items)
            {
                if (blocks.Count > 0) blocks.Add(Block.Space(spacing));
                blocks.AddRange(item.Layout(width, context));
            }
            return blocks;
        }
    }

    public class RowDescriptor : Element
    {
        private readonly List<(Container Item, float? Width)> items = new();

        public Container ConstantItem(float width) => Add(width);

        public Container AutoItem() => Add(null);

        private Container Add(float? width)
        {
            var item = new Container();
            items.Add((item, width));
            return item;
        }

        // Items sit left to right: a constant item takes its width, an auto item the width of its
        // content. The row is one block, as tall as its tallest item.
        internal override List<Block> Layout(double width, LayoutContext context)
        {
            double x = 0;
            var placed = new List<(double X, List<Block> Blocks)>();
            foreach (var (item, fixedWidth) in items)
            {
                var blocks = item.Layout(fixedWidth ?? Math.Max(width - x, 0), context);
                placed.Add((x, blocks));
                x += fixedWidth ?? blocks.Select(block => block.Width).DefaultIfEmpty(0).Max();
            }
            return new() { new Block(placed.Max(p => Block.Total(p.Blocks)), x, (canvas, left, top) => placed.ForEach(p => canvas.DrawAll(p.Blocks, left + p.X, top))) };
        }
    }

    public class TextDescriptor : Element
    {
        private readonly List<TextSpanDescriptor> spans = new();

        private TextSpanDescriptor Add(TextSpanDescriptor span)
        {
            spans.Add(span);
            return span;
        }

        public TextSpanDescriptor Span(string text) => Add(new TextSpanDescriptor(_ => text));

        // Page numbers are read from the context when the page is drawn.
        public TextSpanDescriptor CurrentPageNumber() => Add(new TextSpanDescriptor(context => context.PageNumber.ToString()));

        public TextSpanDescriptor TotalPages() => Add(new TextSpanDescriptor(context => context.TotalPages.ToString()));

        public TextSpanDescriptor Hyperlink(string text, string url) => Add(new TextSpanDescriptor(_ => text) { Url = url });

        internal override List<Block> Layout(double width, LayoutContext context) => TextLayout.Lines(spans, width, context);
    }

    /// <summary>
    /// A run of text and its style; unset values fall back to the page's default text style.
    /// </summary>
    public class TextSpanDescriptor
    {
        internal readonly Func<LayoutContext, string> Content;
        internal string? Url;
        internal float? Size;
        internal bool IsBold;
        internal string? Colour;

        internal TextSpanDescriptor(Func<LayoutContext, string>? content = null) => Content = content ?? (_ => string.Empty);

        public TextSpanDescriptor FontSize(float value)
        {
            Size = value;
            return this;
        }

        public TextSpanDescriptor Bold()
        {
            IsBold = true;
            return this;
        }

        // The system fonts have no semi-bold face, so it is drawn bold.
        public TextSpanDescriptor SemiBold() => Bold();

        public TextSpanDescriptor FontColor(string value)
        {
            Colour = value;
            return this;
        }
    }
}
