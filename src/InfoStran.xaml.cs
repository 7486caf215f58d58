/*
 * Shows a title and a body of text on a page, and turns a small markup in the body into formatted
 * inlines: text between ** is bold, text between * is italic, and [text](url) becomes a hyperlink
 * that the system shell opens. The page keeps the object it was given as previous content and puts
 * it back into the hosting window when Back is pressed; if it was given none, Back opens a new
 * MainWindow. The Back label follows AppManager.JeAnglescina at construction time.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace OpenReady
{
    public partial class InfoStran : Page
    {
        /// <summary>
        /// Object to restore as the window's content on Back; null makes Back open a new MainWindow
        /// and close the current window instead.
        /// </summary>
        private object? _prejsnjaStran;

        public InfoStran(string naslov, string vsebina, object? prejsnjaStran = null)
        {
            InitializeComponent();
            TxtNaslov.Text = naslov;
            if (AppManager.JeAnglescina)
            {
                BtnNazaj.Content = "Back";
            }
            else
            {
                BtnNazaj.Content = "Nazaj";
            }
            // Removes any inlines the XAML put into TxtVsebina, so only the parsed body is shown.
            TxtVsebina.Inlines.Clear();
            DodajVsebino(vsebina);
            _prejsnjaStran = prejsnjaStran;
        }

        private void DodajVsebino(string vsebina)
        {
            Regex linkRegex = new Regex(@"\[([^\]]+)\]\(([^\)]+)\)");
            // Bold is split first, so a segment at an odd index lay between a pair of ** markers;
            // for "a **b** c" the parts are "a ", "b", " c" and only "b" is bold. An unpaired **
            // leaves all following text bold.
            string[] boldSplit = vsebina.Split(new string[] { "**" }, StringSplitOptions.None);
            
            for (int b = 0; b < boldSplit.Length; b++)
            {
                bool isBold = (b % 2 == 1);
                // Italic parity restarts inside each bold segment, so a * pair only works if both
                // markers sit in the same bold or non-bold segment.
                string[] italicSplit = boldSplit[b].Split(new string[] { "*" }, StringSplitOptions.None);
                
                for (int i = 0; i < italicSplit.Length; i++)
                {
                    bool isItalic = (i % 2 == 1);
                    string part = italicSplit[i];
                    
                    // Text between links goes out as runs with the segment's bold and italic
                    // flags; lastMatchEnd marks where the previous link ended.
                    int lastMatchEnd = 0;
                    MatchCollection matches = linkRegex.Matches(part);
                    foreach (Match match in matches)
                    {
                        if (match.Index > lastMatchEnd)
                        {
                            Run run = new Run(part.Substring(lastMatchEnd, match.Index - lastMatchEnd));
                            if (isBold) run.FontWeight = FontWeights.Bold;
                            if (isItalic) run.FontStyle = FontStyles.Italic;
                            TxtVsebina.Inlines.Add(run);
                        }
                        
                        string linkText = match.Groups[1].Value;
                        string url = match.Groups[2].Value;
                        
                        // The URL must be absolute, because the Uri constructor throws on a
                        // relative or malformed string and nothing here catches that.
                        Hyperlink link = new Hyperlink(new Run(linkText)) { NavigateUri = new Uri(url) };
                        if (isBold) ((Run)link.Inlines.FirstInline).FontWeight = FontWeights.Bold;
                        if (isItalic) ((Run)link.Inlines.FirstInline).FontStyle = FontStyles.Italic;
                        link.Foreground = new SolidColorBrush(Color.FromRgb(5, 99, 193));
                        link.RequestNavigate += (s, e) => {
                            // Opens the link through the shell's default handler; marking the
                            // event handled keeps the page itself from navigating.
                            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                            e.Handled = true;
                        };
                        TxtVsebina.Inlines.Add(link);
                        
                        lastMatchEnd = match.Index + match.Length;
                    }
                    
                    // Adds the text after the last link, or the whole part when there is no link;
                    // an empty part adds nothing.
                    if (lastMatchEnd < part.Length)
                    {
                        Run run = new Run(part.Substring(lastMatchEnd));
                        if (isBold) run.FontWeight = FontWeights.Bold;
                        if (isItalic) run.FontStyle = FontStyles.Italic;
                        TxtVsebina.Inlines.Add(run);
                    }
                }
            }
        }

        private void BtnNazaj_Click(object sender, RoutedEventArgs e)
        {
            // If the page is not hosted in a window, Back does nothing.
            Window? parentWindow = Window.GetWindow(this);
            if (parentWindow is not null)
            {
                if (_prejsnjaStran != null)
                {
                    parentWindow.Content = _prejsnjaStran;
                }
                else
                {
                    new MainWindow().Show();
                    parentWindow.Close();
                }
            }
        }
    }
}
