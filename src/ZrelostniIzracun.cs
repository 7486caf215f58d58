/*
 * Turns the questionnaire's answers into maturity percentages, per category and overall. Each
 * answered, positively weighted question scores its answer index plus one (1 to 4), times its
 * weight. The weighted average is then scaled so that 1 maps to 0% and 4 maps to 100%. DolociRaven
 * maps a percentage to a level label, and VkljuciPriporocilo marks the questions answered below
 * the top option.
 */
using System;
using System.Collections.Generic;

namespace OpenReady
{
    public sealed class RezultatIzracuna
    {
        public int SkupniOdstotek { get; init; }

        public IReadOnlyList<int> OdstotkiPoKategorijah { get; init; } = Array.Empty<int>();
    }

    public static class ZrelostniIzracun
    {
        public static RezultatIzracuna Izracunaj(VprasalnikModel vprasalnik)
        {
            double celotnaUtezVsota = 0;
            double skupnaMaksimalnaVsota = 0;
            List<int> odstotkiPoKategorijah = new();

            foreach (Kategorija kategorija in vprasalnik.Kategorije)
            {
                double utezVsotaKategorije = 0;
                double maksimalnaKategorijeVsote = 0;

                foreach (Vprasanje vprasanje in kategorija.Vprasanja)
                {
                    // Unanswered or zero-weight questions are left out of both the score and the
                    // maximum, so they neither raise nor lower the result.
                    if (vprasanje.IzbranOdgovorIndex >= 0 && vprasanje.Utez > 0)
                    {
                        int doseženeTocke = vprasanje.IzbranOdgovorIndex + 1;
                        utezVsotaKategorije += doseženeTocke * vprasanje.Utez;
                        maksimalnaKategorijeVsote += vprasanje.Utez;
                    }
                }

                celotnaUtezVsota += utezVsotaKategorije;
                skupnaMaksimalnaVsota += maksimalnaKategorijeVsote;

                // A category with no counted questions reports 0.
                int odstotekKategorije = 0;
                if (maksimalnaKategorijeVsote > 0)
                {
                    // With weights 2 and 1 and answers 3 and 0, the score is 4·2 + 1·1 = 9 over a
                    // weight of 3. That gives an average of 3, and (3 − 1) / 3 · 100 rounds to 67.
                    odstotekKategorije = (int)Math.Round(((utezVsotaKategorije / maksimalnaKategorijeVsote) - 1.0) / 3.0 * 100);
                }
                odstotkiPoKategorijah.Add(odstotekKategorije);
            }

            int skupniOdstotek = 0;
            if (skupnaMaksimalnaVsota > 0)
            {
                // The overall figure weights every question by its own weight, not each category
                // equally.
                skupniOdstotek = (int)Math.Round(((celotnaUtezVsota / skupnaMaksimalnaVsota) - 1.0) / 3.0 * 100);
            }

            return new RezultatIzracuna
            {
                SkupniOdstotek = skupniOdstotek,
                OdstotkiPoKategorijah = odstotkiPoKategorijah
            };
        }

        public static string DolociRaven(int odstotek, bool jeAnglescina)
        {
            // The bounds are inclusive: 25 gives the initial level, and 26 gives the emerging
            // level.
            if (odstotek <= 25) return jeAnglescina ? "Level: INITIAL" : "Raven: ZAČETNA";
            if (odstotek <= 50) return jeAnglescina ? "Level: EMERGING" : "Raven: RAZVIJAJOČA";
            if (odstotek <= 75) return jeAnglescina ? "Level: ADVANCED" : "Raven: NAPREDNA";
            return jeAnglescina ? "Level: OPTIMAL" : "Raven: OPTIMIZIRANA";
        }

        public static bool VkljuciPriporocilo(Vprasanje vprasanje)
        {
            // Only answer indices 0 to 2 qualify, so the top option (index 3) and unanswered
            // questions get no recommendation.
            return vprasanje.Utez > 0 && vprasanje.IzbranOdgovorIndex >= 0 && vprasanje.IzbranOdgovorIndex < 3;
        }
    }
}
