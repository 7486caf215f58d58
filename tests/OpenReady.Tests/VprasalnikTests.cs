/*
 * Checks the shipped questionnaires and the code that scores, rates, saves and exports them. Each
 * test that needs data loads its own copy with Nalozi, so the answers and weights it sets stay out
 * of the other tests. ZrelostniIzracun is tested through Izracunaj, DolociRaven and
 * VkljuciPriporocilo. AppManager is tested through its static state and the process's current
 * directory, which the save test changes and then restores. The PDF test writes a real file and
 * reopens it with PdfSharpCore.
 */
using System.Text.Json;
using OpenReady;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace OpenReady.Tests
{
    public class VprasalnikTests
    {
        /// <summary>
        /// Reads a shipped questionnaire from src/data the way AppManager does.
        /// </summary>
        private static VprasalnikModel Nalozi(string imeDatoteke)
        {
            var mapa = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(mapa.FullName, "src", "data"))) mapa = mapa.Parent!;
            string json = File.ReadAllText(Path.Combine(mapa.FullName, "src", "data", imeDatoteke));
            // Case-insensitive matching lets the JSON keys differ in case from the C# property
            // names.
            return JsonSerializer.Deserialize<VprasalnikModel>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!;
        }

        /// <summary>
        /// Flattens the questions in category order, so the Id comparison below passes only when
        /// both files list the same questions in the same order.
        /// </summary>
        private static IEnumerable<Vprasanje> Vsa(VprasalnikModel vprasalnik) => vprasalnik.Kategorije.SelectMany(k => k.Vprasanja);

        [Fact]
        public void ObaVprasalnikaImataOsemKategorijInEnakaVprasanja()
        {
            var slovenski = Nalozi("vprasanja.json");
            var angleski = Nalozi("questions.json");

            Assert.Equal(8, slovenski.Kategorije.Count);
            Assert.Equal(8, angleski.Kategorije.Count);
            Assert.Equal(Vsa(slovenski).Select(v => v.Id), Vsa(angleski).Select(v => v.Id));
            // Only the Slovene total is counted; the equal Id sequences above make the English
            // total 32 as well.
            Assert.Equal(32, Vsa(slovenski).Count());
            Assert.All(Vsa(slovenski).Concat(Vsa(angleski)), v =>
            {
                Assert.Equal(4, v.Odgovori.Count);
                Assert.Equal(3, v.Priporocila.Count);
                Assert.Equal(2, v.Utez);
                // -1 marks an unanswered question. The shipped files start with nothing answered,
                // and the scoring tests rely on that.
                Assert.Equal(-1, v.IzbranOdgovorIndex);
            });
        }

        [Fact]
        public void ShranjeneUteziSeNalozijoZnova()
        {
            // Both the working directory's data folder and the one three levels above the build
            // output hold the questionnaire, as when the data is copied beside the program.
            string prejsnja = Directory.GetCurrentDirectory();
            string delovna = Directory.CreateTempSubdirectory().FullName;
            string projektna = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\..\\..\\data");
            // Both copies are serialized from the same loaded model, so they hold identical
            // content.
            string json = JsonSerializer.Serialize(Nalozi("vprasanja.json"));
            try
            {
                Directory.CreateDirectory(Path.Combine(delovna, "data"));
                Directory.CreateDirectory(projektna);
                File.WriteAllText(Path.Combine(delovna, "data", "vprasanja.json"), json);
                File.WriteAllText(Path.Combine(projektna, "vprasanja.json"), json);
                // The current directory is process-wide, so it is changed only inside try and
                // restored in finally.
                Directory.SetCurrentDirectory(delovna);

                AppManager.JeAnglescina = false;
                AppManager.NaloziPodatke();
                // The shipped weight is 2, as the first test asserts. Reading back 3 therefore
                // shows that the saved data was loaded, not the shipped file.
                AppManager.TrenutniVprasalnik.Kategorije[0].Vprasanja[0].Utez = 3;
                AppManager.ShraniPodatke();

                Assert.Equal(3, AppManager.NaloziVprasalnikZaJezik(false).Kategorije[0].Vprasanja[0].Utez);
            }
            finally
            {
                Directory.SetCurrentDirectory(prejsnja);
                Directory.Delete(delovna, true);
                Directory.Delete(projektna, true);
            }
        }

        [Fact]
        public void IzracunDaOdstotkePoKategorijahInSkupaj()
        {
            var vprasalnik = Nalozi("vprasanja.json");
            // Category i answers every question at level i % 4, so the points run 1, 2, 3, 4, 1, ...
            for (int i = 0; i < 8; i++)
            {
                vprasalnik.Kategorije[i].Vprasanja.ForEach(v => v.IzbranOdgovorIndex = i % 4);
            }

            var rezultat = ZrelostniIzracun.Izracunaj(vprasalnik);

            // The expectations fit (points − 1) / 3 × 100, rounded. For example, 2 points give
            // 33.3, which rounds to 33, and 3 points give 66.7, which rounds to 67.
            Assert.Equal(new[] { 0, 33, 67, 100, 0, 33, 67, 100 }, rezultat.OdstotkiPoKategorijah);
            Assert.Equal(50, rezultat.SkupniOdstotek);
        }

        [Fact]
        public void NeodgovorjenaInNeutezenaVprasanjaNeStejejo()
        {
            var vprasalnik = Nalozi("vprasanja.json");
            var prva = vprasalnik.Kategorije[0].Vprasanja;
            prva[0].IzbranOdgovorIndex = 3;
            prva[2].IzbranOdgovorIndex = 0;
            prva[2].Utez = 0;
            prva[3].IzbranOdgovorIndex = 3;
            // The second category is answered, but every weight is 0.
            vprasalnik.Kategorije[1].Vprasanja.ForEach(v => { v.IzbranOdgovorIndex = 3; v.Utez = 0; });

            var rezultat = ZrelostniIzracun.Izracunaj(vprasalnik);

            // Questions 0 and 3 give top answers. Question 1 is unanswered and question 2 has
            // weight 0, so only the top answers count and the result is 100.
            Assert.Equal(100, rezultat.OdstotkiPoKategorijah[0]);
            // A category whose answers all carry weight 0 scores 0, the same as the unanswered
            // third category.
            Assert.Equal(0, rezultat.OdstotkiPoKategorijah[1]);
            Assert.Equal(0, rezultat.OdstotkiPoKategorijah[2]);
            // The total pools only weighted answers, so the two top answers give 100 even though
            // the other categories score 0.
            Assert.Equal(100, rezultat.SkupniOdstotek);
            // A fresh questionnaire with nothing answered totals 0.
            Assert.Equal(0, ZrelostniIzracun.Izracunaj(Nalozi("vprasanja.json")).SkupniOdstotek);
        }

        [Fact]
        public void SkupniOdstotekZdruziUtezeneVsoteKategorij()
        {
            var vprasalnik = Nalozi("vprasanja.json");
            // One top answer of weight 3 against four lowest answers of weight 2: the categories
            // score 100 and 0, the pooled mean is 20 / 11 points, which is 27%, not 50%.
            vprasalnik.Kategorije[0].Vprasanja[0].IzbranOdgovorIndex = 3;
            vprasalnik.Kategorije[0].Vprasanja[0].Utez = 3;
            vprasalnik.Kategorije[1].Vprasanja.ForEach(v => v.IzbranOdgovorIndex = 0);

            var rezultat = ZrelostniIzracun.Izracunaj(vprasalnik);

            Assert.Equal(100, rezultat.OdstotkiPoKategorijah[0]);
            Assert.Equal(0, rezultat.OdstotkiPoKategorijah[1]);
            // (20 / 11 − 1) / 3 ≈ 0.273, which rounds to 27. The unanswered questions elsewhere
            // add nothing.
            Assert.Equal(27, rezultat.SkupniOdstotek);
        }

        [Fact]
        public void RavenSeMenjaZaMejami()
        {
            // The expectations put the boundaries at 25, 50 and 75, each value still falling in
            // the lower level. The second argument switches to the English labels.
            Assert.Equal("Raven: ZAČETNA", ZrelostniIzracun.DolociRaven(25, false));
            Assert.Equal("Raven: RAZVIJAJOČA", ZrelostniIzracun.DolociRaven(26, false));
            Assert.Equal("Raven: RAZVIJAJOČA", ZrelostniIzracun.DolociRaven(50, false));
            Assert.Equal("Raven: NAPREDNA", ZrelostniIzracun.DolociRaven(51, false));
            Assert.Equal("Raven: NAPREDNA", ZrelostniIzracun.DolociRaven(75, false));
            Assert.Equal("Raven: OPTIMIZIRANA", ZrelostniIzracun.DolociRaven(76, false));
            Assert.Equal("Level: INITIAL", ZrelostniIzracun.DolociRaven(25, true));
            Assert.Equal("Level: OPTIMAL", ZrelostniIzracun.DolociRaven(76, true));
        }

        [Fact]
        public void PriporociloLeZaUtezenOdgovorPodNajvisjim()
        {
            // A new Vprasanje left at its default weight counts as weighted here. Index 3 acts as
            // the highest answer and -1 as unanswered; neither gives a recommendation, and neither
            // does weight 0.
            Assert.True(ZrelostniIzracun.VkljuciPriporocilo(new Vprasanje { IzbranOdgovorIndex = 0 }));
            Assert.True(ZrelostniIzracun.VkljuciPriporocilo(new Vprasanje { IzbranOdgovorIndex = 2, Utez = 1 }));
            Assert.False(ZrelostniIzracun.VkljuciPriporocilo(new Vprasanje { IzbranOdgovorIndex = 3 }));
            Assert.False(ZrelostniIzracun.VkljuciPriporocilo(new Vprasanje { IzbranOdgovorIndex = -1 }));
            Assert.False(ZrelostniIzracun.VkljuciPriporocilo(new Vprasanje { IzbranOdgovorIndex = 1, Utez = 0 }));
        }

        [Fact]
        public void IzvozVprasalnikaZapisePdfVecStrani()
        {
            // A Guid in the name keeps separate runs from sharing one file.
            string pot = Path.Combine(Path.GetTempPath(), $"vprasalnik-{Guid.NewGuid()}.pdf");
            try
            {
                VprasalnikPdfGenerator.GenerirajPredogled(Nalozi("vprasanja.json"), false, pot);

                // The reader is declared with using inside try, so it is closed before finally
                // deletes the file.
                using var pdf = PdfReader.Open(pot, PdfDocumentOpenMode.Import);
                // More than one page shows that the questionnaire was split across pages.
                Assert.True(pdf.PageCount > 1);
            }
            finally
            {
                File.Delete(pot);
            }
        }
    }
}
