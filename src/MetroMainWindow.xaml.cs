namespace VDAAssistant.UI
{
    using System.Windows;
    using System.Windows.Controls;

    using VDAAssistant.UI.Pages;

    /// <summary>
    /// The main window: its frame shows one page at a time, starting with the welcome page.
    /// </summary>
    public partial class MetroMainWindow : Window
    {
        /// <summary>
        /// The page the frame shows.
        /// </summary>
        public Page currentFrame;

        /// <summary>
        /// The page to go back to from the results: the choice page that started the check.
        /// </summary>
        public Page earlyFrame;

        public MetroMainWindow()
        {
            this.InitializeComponent();
            this.currentFrame = new WelcomePage(this);
            this.showFrame.Navigate(this.currentFrame);
        }
    }
}
