// Stand-in for QuestPDF, which no registry here serves: the licence setting and the enums the app names.
namespace QuestPDF
{
    public static class Settings
    {
        /// <summary>
        /// Must be set before any document is generated; GeneratePdf throws while it is null.
        /// </summary>
        public static Infrastructure.LicenseType? License { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType
    {
        Community
    }

    public enum Unit
    {
        Centimetre
    }

    internal static class UnitExtensions
    {
        // Centimetre is the only unit the app names; every other size is given in points.
        internal static float ToPoints(this Unit unit, float value) => value * 72 / 2.54f;
    }
}
