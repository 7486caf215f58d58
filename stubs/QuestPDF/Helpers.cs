// Stand-in for QuestPDF, which no registry here serves: page sizes in points and colours as hex strings.
namespace QuestPDF.Helpers
{
    public record PageSize(float Width, float Height);

    public static class PageSizes
    {
        public static PageSize A4 { get; } = new(210 * 72 / 25.4f, 297 * 72 / 25.4f);
    }

    public static class Colors
    {
        public const string White = "#FFFFFF";

        public static class Grey
        {
            public const string Lighten4 = "#F5F5F5";
            public const string Lighten3 = "#EEEEEE";
            public const string Lighten2 = "#E0E0E0";
            public const string Darken1 = "#757575";
        }
    }
}
