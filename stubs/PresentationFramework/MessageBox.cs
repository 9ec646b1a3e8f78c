// Stand-in for WPF's PresentationFramework assembly, which Mono does not have: only the
// System.Windows.MessageBox.Show(string) that the plug-in's forms call. The text is shown in a
// Windows Forms message box and kept in LastText; a test may set Silent so that no modal box opens.
namespace System.Windows
{
    public static class MessageBox
    {
        public static string LastText { get; private set; }
        public static bool Silent { get; set; }

        public static void Show(string messageBoxText)
        {
            LastText = messageBoxText;
            if (!Silent) System.Windows.Forms.MessageBox.Show(messageBoxText);
        }
    }
}
