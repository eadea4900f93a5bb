namespace VDAAssistant.UI.Pages
{
    using System.Windows;
    using System.Windows.Controls;

    using VDAAssistant.Backend.Global;
    using VDAAssistant.UI.ViewModels;

    /// <summary>
    /// The choice page: which checks to run, and the live session launch.
    /// </summary>
    public partial class ChoicePage : Page
    {
        public ChoicePage(MetroMainWindow window)
        {
            this.InitializeComponent();
            this.DataContext = new ChoicePageViewModel(window, password => this.passwordBox.Password = password);
        }

        /// <summary>
        /// A PasswordBox cannot be bound, so what is typed goes to the shared parameters here.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Variable.LiveSessionCheckParameters.LoginInputPassword = this.passwordBox.Password;
        }
    }
}
