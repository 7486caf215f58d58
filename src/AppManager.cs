/*
 * Keeps the questionnaire shared by the pages in static state and moves it between memory and a
 * JSON file picked by the language flag: questions.json for English and vprasanja.json otherwise.
 * PridobiVprasalnik loads it lazily through NaloziPodatke, and ShraniPodatke writes the whole
 * model back. Loading and saving both try a data folder under the working directory first, then
 * one three levels above the executable's folder.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Windows;

namespace OpenReady
{
    public static class AppManager
    {
        public static VprasalnikModel TrenutniVprasalnik { get; set; }
        /// <summary>
        /// Chooses the file for both loading and saving. ShraniPodatke reads it at save time, so
        /// changing it without reloading TrenutniVprasalnik would write this questionnaire into the
        /// other language's file.
        /// </summary>
        public static bool JeAnglescina = false;
        public static int TrenutnaKategorijaIndex { get; set; }
        public static int TrenutnoVprasanjeIndex { get; set; }

        private static string potDoDatoteke;

        public static void NaloziPodatke()
        {
            TrenutniVprasalnik = NaloziVprasalnikZaJezik(JeAnglescina, true);
        }

        public static VprasalnikModel PridobiVprasalnik()
        {
            // A failed load leaves the property null, so each later call tries again and may still
            // return null.
            if (TrenutniVprasalnik == null)
            {
                NaloziPodatke();
            }
            return TrenutniVprasalnik;
        }

        public static VprasalnikModel NaloziVprasalnikZaJezik(bool jeAnglescina, bool prikaziNapako = false)
        {
            string potDoDatoteke = ResolvePotDoDatoteke(jeAnglescina);

            if (!File.Exists(potDoDatoteke))
            {
                if (prikaziNapako)
                {
                    string absolutnaPot = Path.GetFullPath(potDoDatoteke);
                    string sporocilo = jeAnglescina ? $"Critical error: JSON file does not exist!\n\nI looked for it here:\n{absolutnaPot}" : $"Kritična napaka: JSON datoteka ne obstaja!\n\nIskal sem jo tukaj:\n{absolutnaPot}";
                    string naslov = jeAnglescina ? "Missing data" : "Manjkajoči podatki";
                    MessageBox.Show(sporocilo, naslov, MessageBoxButton.OK, MessageBoxImage.Error);
                    // Shutdown does not end this method, so null is still returned to the caller.
                    Application.Current.Shutdown();
                }
                return null;
            }

            // Reading and parsing are not wrapped in a try block, so an unreadable file or
            // malformed JSON throws to the caller.
            string jsonVsebina = File.ReadAllText(potDoDatoteke);
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<VprasalnikModel>(jsonVsebina, options);
        }

        private static string ResolvePotDoDatoteke(bool jeAnglescina)
        {
            string fileName = jeAnglescina ? "questions.json" : "vprasanja.json";
            string potDoDatoteke = Path.Combine("data", fileName);
            if (!File.Exists(potDoDatoteke))
            {
                // Falls back to a data folder three levels above the executable's base directory.
                // If that file is missing too, the relative path is returned and the File.Exists
                // check in the caller fails.
                string altPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\..\\..\\data", fileName);
                if (File.Exists(altPath))
                {
                    potDoDatoteke = altPath;
                }
            }
            return potDoDatoteke;
        }

        /// <summary>
        /// Returns false when nothing was written, so that callers report no success.
        /// </summary>
        public static bool ShraniPodatke()
        {
            if (TrenutniVprasalnik == null) return false;

            // Like loading, saving prefers the path relative to the working directory and only
            // otherwise writes to the project-level data folder, when that exists.
            potDoDatoteke = JeAnglescina ? "data/questions.json" : "data/vprasanja.json";
            string altPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\..\\..\\data", JeAnglescina ? "questions.json" : "vprasanja.json");
            if (!File.Exists(potDoDatoteke) && File.Exists(altPath))
            {
                potDoDatoteke = altPath;
            }

            // Lets the first save succeed when the relative data folder does not exist yet.
            var dirName = Path.GetDirectoryName(potDoDatoteke);
            if (!string.IsNullOrEmpty(dirName) && !Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            try
            {
                var options = new JsonSerializerOptions { WriteIndented = true, PropertyNameCaseInsensitive = true };
                string jsonVsebina = JsonSerializer.Serialize(TrenutniVprasalnik, options);
                File.WriteAllText(potDoDatoteke, jsonVsebina);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Napaka pri shranjevanju podatkov: {ex.Message}", "Napaka", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        public static bool SoUteziSpremenjene()
        {
            if (TrenutniVprasalnik == null || TrenutniVprasalnik.Kategorije == null) return false;

            foreach (var kategorija in TrenutniVprasalnik.Kategorije)
            {
                foreach (var v in kategorija.Vprasanja)
                {
                    // 2 is the default weight given to new questions, so any other value means a
                    // weight was changed. The scan stops at the first such question.
                    if (v.Utez != 2) return true;
                }
            }
            return false;
        }
    }
}
