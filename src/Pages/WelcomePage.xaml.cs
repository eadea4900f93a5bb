namespace VDAAssistant.UI.Pages
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The first page: what the tool does, and Next to the choice page.
    /// </summary>
    public partial class WelcomePage : Page
    {
        private readonly MetroMainWindow _window;

        public WelcomePage(MetroMainWindow window)
        {
            this.InitializeComponent();
            this._window = window;
            this.welcomeText.Text = string.Format(Properties.Resources.Welcome_Message, Properties.Resources.Window_Title);
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            this._window.currentFrame = new ChoicePage(this._window);
            this._window.showFrame.Navigate(this._window.currentFrame);
        }
    }
}
