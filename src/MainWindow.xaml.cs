/*
 * Start window of the application: it lets the user switch between Slovenian and English, open the
 * assessment, the weights and attributes settings, two explanatory text pages and a dialog about
 * the tool, and export the questionnaire to a PDF file. AppManager.JeAnglescina holds the language
 * choice; the BtnSL and BtnEN handlers set it and the other handlers read it, so pages and texts
 * built afterwards follow it. Navigation replaces the window's Content with a page, and the info
 * pages receive the current Content so their Back button can restore it. Questionnaire data is
 * loaded through AppManager at startup if none is loaded yet, and again before the assessment or
 * settings page opens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace OpenReady
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Checking a button that was not yet checked raises its Checked handler, which writes
            // the same language back to AppManager and sets every label and the logo, so the
            // window opens in the stored language.
            if (AppManager.JeAnglescina)
            {
                BtnEN.IsChecked = true;
            }
            else
            {
                BtnSL.IsChecked = true;
            }

            // Data is loaded here only when AppManager holds no questionnaire yet, so a window
            // created again later does not reload data that is already there.
            if (AppManager.TrenutniVprasalnik == null)
            {
                AppManager.NaloziPodatke();
            }
        }

        private void BtnStart_Click(object sender, RoutedEventArgs e)
        {
            // Loaded again even if data is present, so the assessment page works on data loaded
            // when the button is clicked rather than on what was loaded at startup.
            AppManager.NaloziPodatke();
            Content = new VprasanjeStran();
        }

        private void BtnSettings_Click(object sender, RoutedEventArgs e)
        {
            // Does the same fresh load as the assessment button before the settings page replaces
            // the window content.
            AppManager.NaloziPodatke();
            Content = new Sprememba();
        }

        private void BtnIzvoziVprasalnik_Click(object sender, RoutedEventArgs e)
        {
            // Exports in the language currently selected in this window.
            ShraniPredogledPdf(AppManager.JeAnglescina);
        }

        /// <summary>
        /// Builds a PDF of the questionnaire for the given language from data that
        /// NaloziVprasalnikZaJezik loads for that language. A null result ends with an error box,
        /// cancelling the save dialog ends without a message, and any exception from the PDF
        /// generator is reported with its message instead of reaching the caller.
        /// </summary>
        private void ShraniPredogledPdf(bool jeAnglescina)
        {
            VprasalnikModel? vprasalnik = AppManager.NaloziVprasalnikZaJezik(jeAnglescina, false);

            if (vprasalnik == null)
            {
                MessageBox.Show(
                    jeAnglescina ? "Could not load the English questionnaire data." : "Slovenskih podatkov vprašalnika ni bilo mogoče naložiti.",
                    jeAnglescina ? "Error" : "Napaka",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            // Only the suggested file name depends on the language; the user may pick any path,
            // and the chosen path is passed to the generator unchanged.
            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "PDF datoteka (*.pdf)|*.pdf",
                Title = jeAnglescina ? "Export questionnaire" : "Izvozi vprašalnik",
                FileName = jeAnglescina ? "Questionnaire_OGD.pdf" : "Vprasalnik_OPJS.pdf"
            };

            // ShowDialog returns a nullable bool; false and null both mean no file was chosen, so
            // no PDF is generated.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The confirmation appears only if GenerirajPredogled returns without throwing; an
            // exception skips it and goes to the catch below.
            try
            {
                VprasalnikPdfGenerator.GenerirajPredogled(vprasalnik, jeAnglescina, dialog.FileName);
                MessageBox.Show(
                    jeAnglescina ? "The questionnaire has been exported successfully." : "Vprašalnik je bil uspešno izvožen.",
                    jeAnglescina ? "Saved" : "Shranjeno",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // The exception message is appended to the localized text so the user sees the
                // cause; the exception is not rethrown, so the window stays usable.
                MessageBox.Show(
                    jeAnglescina ? "An error occurred while creating the PDF.\n\nDetails: " + ex.Message : "Pri izdelavi PDF datoteke je prišlo do napake.\n\nPodrobnosti: " + ex.Message,
                    jeAnglescina ? "Error" : "Napaka",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        private void BtnORazvoju_Click(object sender, RoutedEventArgs e)
        {
            // Setting Owner keeps the dialog above this window, and ShowDialog blocks this handler
            // until the dialog is closed.
            RazvojOrodjaWindow okno = new RazvojOrodjaWindow(AppManager.JeAnglescina);
            okno.Owner = this;
            okno.ShowDialog();
        }

        private void Link1_Click(object sender, RoutedEventArgs e)
        {
            // Title and body are picked by language; the body uses the ** markup that InfoStran
            // turns into bold runs.
            string naslov = AppManager.JeAnglescina ? "Why assess your organization's maturity?" : "Zakaj oceniti zrelost svoje organizacije?";
            string vsebina = @"Soustvarjanje na podlagi odprtih podatkov je proces zasnove, razvoja in/ali izvedbe javnih storitev ali politik, ki temelji na:

**(1) odprtih podatkih javnega sektorja (OPJS)**,
**(2) sodelovanju** med državljani, podjetji, raziskovalci in drugimi deležniki na eni strani in javnimi organizacijami na drugi ter
**(3) ustvarjanju javne vrednosti**, predvsem v smislu izboljšanja kakovosti življenja ljudi.

Pri soustvarjanju različni akterji prispevajo medsebojno dopolnjujoča se znanja, izkušnje, veščine in vire. Prav ta kombinacija omogoča sinergije in vodi do inovativnih rešitev, ki jih tradicionalni pristopi praviloma ne morejo zagotoviti.

Javne organizacije imajo pri tem posebno vlogo: zbirajo, ustvarjajo in objavljajo OPJS, hkrati pa oblikujejo in izvajajo javne storitve in politike. So med največjimi ponudniki in tudi uporabniki podatkov, kar jim odpira pomembne priložnosti za (so)ustvarjanje javne vrednosti. Da bi te priložnosti učinkovito izkoristile, morajo imeti vzpostavljene ustrezne prakse, kapacitete in načine sodelovanja.

**Ocena organizacijske zrelosti** za soustvarjanje na podlagi OPJS pokaže, **kako pripravljeni ste** na tak način dela in kje so **ključne pomanjkljivosti**. Orodje vam pomaga **prepoznati močne strani in področja za razvoj** (npr. strateška usmerjenost, procesi, kompetence, podatkovne prakse, sodelovanje), določiti **prioritete izboljšav** ter dobiti **jasne usmeritve** za napredovanje. Tako boste lažje vzpostavili bolj sistematičen, usklajen in trajnosten pristop, ki poveča verjetnost, da bodo odprti podatki in soustvarjanje z zunanjimi deležniki vodili v kakovostnejše storitve, boljše politike, večjo transparentnost ter konkretne učinke za ljudi.";

            string vsebinaEn = @"Open Government Data (OGD) driven co-creation refers to the design, development and/or delivery of public services or policies grounded in:

**(1) open public sector data**,
**(2) collaboration** between citizens, businesses, researchers, and other stakeholders on the one hand and public sector organisations on the other, and
**(3) the creation of public value**, particularly in terms of improving people's quality of life.

In co-creation processes, different actors contribute complementary knowledge, experience, skills, and resources. This combination enables synergies and leads to innovative solutions that traditional approaches are unlikely to achieve.

Public sector organisations play a distinctive role in this context: they collect, generate, and publish open data, while also designing and delivering public services and policies. As both major providers and users of data, they are uniquely positioned to (co-)create public value. To fully realise this potential, they need to establish appropriate practices, capacities, and modes of collaboration.

**Assessing organisational maturity** for OGD-driven co-creation helps determine **how prepared an organisation is** to apply this approach in practice and where **key gaps** remain. The tool helps **identify strengths and areas for development** (e.g. strategic orientation, processes, capabilities, data practices, collaboration), set **improvement priorities**, and provides **clear guidance** on how to progress. This enables a more systematic, aligned, and sustainable approach – one that increases the likelihood that open data and co-creation with external stakeholders will lead to better services, more effective policies, greater transparency, and tangible outcomes for people.";

            string osrednjaVsebina = AppManager.JeAnglescina ? vsebinaEn : vsebina;
            // Passing the current Content lets the Back button in InfoStran put this window's main
            // view back instead of opening a new MainWindow.
            Content = new InfoStran(naslov, osrednjaVsebina, Content);
        }

        private void Link2_Click(object sender, RoutedEventArgs e)
        {
            string naslov = AppManager.JeAnglescina ? "Who should perform the assessment?" : "Kdo naj izvede oceno?";
            string vsebina = @"**Organizacija naj določi koordinatorja za izvedbo ocenjevanja zrelosti.** To je lahko **podatkovni skrbnik** ali druga oseba s širšim vpogledom v upravljanje podatkov in njihovo (ponovno) uporabo.

**Koordinator je odgovoren za zbiranje potrebnih informacij in usklajevanje prispevkov sodelavcev.** Pred izpolnjevanjem vprašalnika naj pridobi potrebne podatke in po potrebi preveri odgovore pri odgovornih osebah na področjih, ki jih sam ne pozna. Na ta način zagotovi, da ocena temelji na čim bolj točnih in celovitih informacijah.

Nasvet: V **večjih organizacijah** je smiselno **oceno** izvesti na ravni **posameznih organizacijskih enot.**";

            string vsebinaEn = @"**The organisation should designate a coordinator to lead the maturity assessment.** This role may be taken on by a **data steward** or another individual with a broad overview of data governance and (re)use.

**The coordinator is responsible for gathering the necessary information and coordinating input from across the organisation.** Before completing the questionnaire, they should collect required information and, where necessary, validate responses with colleagues responsible for areas beyond their direct expertise. This helps ensure that the assessment is based on accurate and comprehensive information.

Tip: In **larger organisations**, it is advisable to conduct the **assessment** at the level of individual organisational units.";

            string osrednjaVsebina = AppManager.JeAnglescina ? vsebinaEn : vsebina;
            // Follows the same pattern as Link1: the current view is handed over so Back can
            // return to it.
            Content = new InfoStran(naslov, osrednjaVsebina, Content);
        }

        /// <summary>
        /// Switches the UI to Slovenian by storing the choice in AppManager and rewriting each
        /// label. Every element is null-checked so the handler can run while some named elements
        /// are not yet created, which can happen when Checked fires during InitializeComponent.
        /// </summary>
        private void BtnSL_Checked(object sender, RoutedEventArgs e)
        {
            AppManager.JeAnglescina = false;
            if (TxtMainDescription != null) TxtMainDescription.Text = "Ocenite zrelost vaše organizacije za soustvarjanje na podlagi odprtih podatkov.";
            if (TxtAboutOrodje != null) TxtAboutOrodje.Text = "O TEM ORODJU";
            if (TxtAdvancedSettings != null) TxtAdvancedSettings.Text = "NAPREDNE NASTAVITVE";
            if (TxtAdvancedSettingsDesc != null) TxtAdvancedSettingsDesc.Text = "Raziskovalci in napredni uporabniki lahko prilagodijo uteži kategorij in dodajo lastne atribute.";
            if (TxtFooter != null) TxtFooter.Text = "Razvoj orodja je financirala Javna agencija za znanstvenoraziskovalno in inovacijsko dejavnost Republike Slovenije (ARIS) v okviru projekta št. J5-50166.";
            if (BtnORazvoju != null) BtnORazvoju.Content = "O razvoju orodja";
            if (BtnStart != null) BtnStart.Content = "Začni merjenje";
            if (BtnIzvoziVprasalnik != null) BtnIzvoziVprasalnik.Content = "Izvozi vprašalnik";
            if (BtnSettings != null) BtnSettings.Content = "≡  Prilagoditev uteži in atributov";
            if (BtnLink1 != null) BtnLink1.Content = "Zakaj oceniti zrelost svoje organizacije?";
            if (BtnLink2 != null) BtnLink2.Content = "Kdo naj izvede oceno?";
            // Each language has its own logo image, loaded from a relative path.
            if (ImgArisLogo != null) ImgArisLogo.Source = new BitmapImage(new Uri("/img/logoARIS.png", UriKind.Relative));
        }

        /// <summary>
        /// Mirrors BtnSL_Checked for English; a label added to one handler needs a counterpart in
        /// the other, or it keeps the previous language's text after a switch.
        /// </summary>
        private void BtnEN_Checked(object sender, RoutedEventArgs e)
        {
            AppManager.JeAnglescina = true;
            if (TxtMainDescription != null) TxtMainDescription.Text = "Assess your organisation's readiness for open data co-creation.";
            if (TxtAboutOrodje != null) TxtAboutOrodje.Text = "ABOUT THIS TOOL";
            if (TxtAdvancedSettings != null) TxtAdvancedSettings.Text = "ADVANCED SETTINGS";
            if (TxtAdvancedSettingsDesc != null) TxtAdvancedSettingsDesc.Text = "Researchers and advanced users can adjust category weights and add custom attributes.";
            if (TxtFooter != null) TxtFooter.Text = "The development of the tool was funded by the Slovenian Research and Innovation Agency (ARIS) under project no. J5-50166.";
            if (BtnORazvoju != null) BtnORazvoju.Content = "About the tool development";
            if (BtnStart != null) BtnStart.Content = "Start Assessment";
            if (BtnIzvoziVprasalnik != null) BtnIzvoziVprasalnik.Content = "Export questionnaire";
            if (BtnSettings != null) BtnSettings.Content = "≡  Adjust weights and attributes";
            if (BtnLink1 != null) BtnLink1.Content = "Why assess your organization's maturity?";
            if (BtnLink2 != null) BtnLink2.Content = "Who should perform the assessment?";
            if (ImgArisLogo != null) ImgArisLogo.Source = new BitmapImage(new Uri("/img/logoARISen.png", UriKind.Relative));
        }
    }
}
