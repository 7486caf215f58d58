// Test-only stand-in for the two WPF members AppManager calls, which do not run here: a message
// box that shows nothing and an application whose shutdown does nothing.
namespace System.Windows
{
    public enum MessageBoxButton { OK }

    public enum MessageBoxImage { Error }

    public static class MessageBox
    {
        public static void Show(string sporocilo, string naslov, MessageBoxButton gumb, MessageBoxImage slika) { }
    }

    public class Application
    {
        public static Application Current { get; } = new Application();

        public void Shutdown() { }
    }
}
