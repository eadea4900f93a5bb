namespace VDAAssistant.UI.Pages
{
    using System.Windows.Controls;

    using VDAAssistant.UI.ViewModels;

    /// <summary>
    /// The results page: runs the checks and shows a row per check.
    /// </summary>
    public partial class MainCheckPage : Page
    {
        public MainCheckPage(MetroMainWindow window)
        {
            this.InitializeComponent();
            this.DataContext = new MainCheckPageViewModel(window);
        }
    }
}
