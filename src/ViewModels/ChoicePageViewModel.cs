namespace VDAAssistant.UI.ViewModels
{
    using System;
    using System.Diagnostics;
    using System.Windows.Threading;

    using Backend.CQL;
    using Backend.Global;
    using Backend.LogFile;
    using Backend.Utility;

    using VDAAssistant.UI.Commands;
    using VDAAssistant.UI.Pages;

    /// <summary>
    /// Optimize and verify the window view model
    /// </summary>
    internal class ChoicePageViewModel : BaseViewModel
    {
        /// <summary>
        /// The timer is started only while logging in as another user. Every 300 ms it re-reads the
        /// shared user name and password, because no setter here reports changes to
        /// LoginInputPassword.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer();

        /// <summary>
        /// Is CQL checked value
        /// </summary>
        private bool isLaunchSessionChecked;

        /// <summary>
        /// Display the value of PVS check
        /// </summary>
        private bool isPVSCheck;

        /// <summary>
        /// Display the value of Upm
        /// </summary>
        private bool isUPMCheck;

        /// <summary>
        /// Launch session enabled
        /// </summary>
        private bool isLaunchSessionEnabled;

        /// <summary>
        /// Login other user checked
        /// </summary>
        private bool isLoginOtherUser;

        /// <summary>
        /// Login user name
        /// </summary>
        private string loginUserName;

        /// <summary>
        /// DDC xml port
        /// </summary>
        private string ddcXmlPort;

        /// <summary>
        /// Start check enabled
        /// </summary>
        private bool isStartCheckEnabled;

        /// <summary>
        /// Error message
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Tip message
        /// </summary>
        private string tipMessage;

        /// <summary>
        /// Bar message
        /// </summary>
        private string barMessage;

        /// <summary>
        /// Bar link text
        /// </summary>
        private string barLinkText;

        /// <summary>
        /// Is bar message
        /// </summary>
        private bool isBarMessage;

        /// <summary>
        /// Is error message
        /// </summary>
        private bool isErrorMessage;

        /// <summary>
        /// Receiver installed
        /// </summary>
        private bool isReceiverInstalled;

        /// <summary>
        /// Receiver refresh installed
        /// </summary>
        private bool isRefreshEnabled;

        private MetroMainWindow _window;

        /// <summary>
        /// The view model reaches the password box only through this callback; it is called with
        /// the stored LoginUserPassword.
        /// </summary>
        private Action<string> mSetPasswordBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoicePageViewModel" /> class.
        /// </summary>
        /// <param name="window">The window value</param>
        /// <param name="setPasswordBox"></param>
        public ChoicePageViewModel(MetroMainWindow window, Action<string> setPasswordBox)
        {
            // The window and callback must be stored before LaunchLiveSessionPrecheck runs below,
            // because that method calls mSetPasswordBox.
            this.mSetPasswordBox = setPasswordBox;
            this._window = window;
            this.IsStartCheckEnabled = true;
            this.IsReceiverInstalled = true;
            // These setters write back to Variable, so this assignment only round-trips the
            // current values and raises notifications.
            this.IsPVSCheck = Variable.PVSCheckEnabled;
            this.IsUPMCheck = Variable.UPMCheckEnabled;
            this.IsRefreshEnabled = true;
            // With remote check off, the live session option is forced off. Setting
            // IsLaunchSessionChecked false also clears CQLCheckEnabled in the shared parameters.
            if (Variable.RemoteCheckEnabled)
            {
                this.LaunchLiveSessionPrecheck();
            }
            else
            {
                this.TipMessage = Properties.Resources.CQL_Not_Remote_Message;
                this.IsLaunchSessionEnabled = false;
                this.IsLaunchSessionChecked = false;
            }

            this.StartCheckCommand = new DelegateCommand();
            this.StartCheckCommand.ExecuteAction = this.StartCheck;

            this.CloseCheckCommand = new DelegateCommand();
            this.CloseCheckCommand.ExecuteAction = this.CloseCheck;

            this.BackCheckCommand = new DelegateCommand();
            this.BackCheckCommand.ExecuteAction = this.BackCheck;

            this.CloseBarCommand = new DelegateCommand();
            this.CloseBarCommand.ExecuteAction = this.CloseBar;

            this.RefreshCheckCommand = new DelegateCommand();
            this.RefreshCheckCommand.ExecuteAction = this.RefreshPrecheck;

            this.OpenReceiverDownloadCommand = new DelegateCommand();
            this.OpenReceiverDownloadCommand.ExecuteAction = this.OpenReceiverDownload;

            // The handler is attached here, but the IsLoginOtherUser setter starts and stops the
            // timer.
            this._timer.Tick += this.timer_Tick;
            this._timer.Interval = TimeSpan.FromMilliseconds(300);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Start is disabled only when remote check, the live session check and login as
            // another user are all on, and the user name or password is empty. In every other case
            // it is enabled.
            if (Variable.RemoteCheckEnabled && Variable.LiveSessionCheckParameters.CQLCheckEnabled
                && Variable.LiveSessionCheckParameters.IsLoginOtherUser)
            {
                // Example: user name filled and password empty disables Start. Once a password is
                // typed, the next tick re-enables it.
                if (Variable.LiveSessionCheckParameters.LoginUserName.Length == 0
                    || Variable.LiveSessionCheckParameters.LoginInputPassword.Length == 0)
                {
                    this.IsStartCheckEnabled = false;
                    return;
                }
            }

            this.IsStartCheckEnabled = true;
        }

        /// <summary>
        /// Close the window
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void CloseCheck(object parameter)
        {
            this._window.Close();
        }

        /// <summary>
        /// Start the check
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void StartCheck(object parameter)
        {
            // A live session check needs a server OS. Otherwise the user stays on this page and
            // the option is turned off, which also clears CQLCheckEnabled, so pressing Start again
            // proceeds without the live session.
            if(Variable.LiveSessionCheckParameters.CQLCheckEnabled
                && !SystemInfoHelper.IsRemoteVDAServerOS())
            {
                this.TipMessage = Properties.Resources.CQL_Not_Server_Message;
                this.IsBarMessage = true;
                this.BarMessage = Properties.Resources.CQL_Not_Server_Message;
                // RefreshPrecheck recognises this state by comparing BarMessage with the same
                // resource string.
                this.BarLinkText = "";
                this.IsLaunchSessionEnabled = false;
                this.IsLaunchSessionChecked = false;
                return;
            }

            this.IsErrorMessage = false;
            // The typed password is kept in LoginUserPassword, the value mSetPasswordBox restores
            // when this page is prepared again.
            Variable.LiveSessionCheckParameters.LoginUserPassword = Variable.LiveSessionCheckParameters.LoginInputPassword;
            if (Variable.RemoteCheckEnabled && Variable.LiveSessionCheckParameters.CQLCheckEnabled)
            {
                // GetAppInfo returns error text; an empty string means success. Any text keeps the
                // user here with the error bar shown.
                this.ErrorMessage = CQLOperation.GetAppInfo();
                if (this.ErrorMessage.Length > 0)
                {
                    this.IsErrorMessage = true;
                    return;
                }
                else if (this._timer != null)
                {
                    // Here the credential polling stops only once the live session prerequisites
                    // pass and the page is about to be left.
                    this._timer.Stop();
                }
            }

            // earlyFrame must take the current page before currentFrame is replaced; swapping
            // these two steps would store the new page instead.
            this._window.earlyFrame = this._window.currentFrame;
            this._window.currentFrame = new MainCheckPage(this._window);
            this._window.showFrame.Navigate(this._window.currentFrame);
        }

        /// <summary>
        /// Go back to the first page
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void BackCheck(object parameter)
        {
            // Same password copy as StartCheck, so going back keeps what was typed.
            Variable.LiveSessionCheckParameters.LoginUserPassword = Variable.LiveSessionCheckParameters.LoginInputPassword;
            // This view model is left behind, so its credential polling stops here.
            this._timer.Stop();
            // get the early value , can back to first page
            this._window.earlyFrame = this._window.currentFrame;
            this._window.currentFrame = new WelcomePage(this._window);
            this._window.showFrame.Navigate(this._window.currentFrame);
        }

        /// <summary>
        /// Close the bar
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void CloseBar(object parameter)
        {
            this.IsErrorMessage = false;
        }

        /// <summary>
        /// Refresh the link with the receiver installed
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void RefreshPrecheck(object parameter)
        {
            // Refresh is turned off for the duration of the precheck and always turned back on at
            // the end.
            this.IsRefreshEnabled = false;
            // A missing receiver reruns the whole precheck. A shown server message is cleared only
            // if the OS now reports a server. In any other state nothing changes.
            if (!this.IsReceiverInstalled)
            {
                this.LaunchLiveSessionPrecheck();
            }
            else if (this.BarMessage == Properties.Resources.CQL_Not_Server_Message
                && SystemInfoHelper.IsRemoteVDAServerOS())
            {
                this.IsBarMessage = false;
                this.BarMessage = "";
                this.BarLinkText = "";
                this.IsLaunchSessionEnabled = true;
                // CQLCheckEnabled was cleared when the server message was shown. Unless it has
                // changed since, the option comes back enabled but unchecked.
                this.IsLaunchSessionChecked = Variable.LiveSessionCheckParameters.CQLCheckEnabled;
                this.IsLoginOtherUser = Variable.LiveSessionCheckParameters.IsLoginOtherUser;
                this.DDCXmlPort = Variable.LiveSessionCheckParameters.DDCXmlPort;
                this.LoginUserName = Variable.LiveSessionCheckParameters.LoginUserName;
                this.mSetPasswordBox(Variable.LiveSessionCheckParameters.LoginUserPassword);
                this.TipMessage = Properties.Resources.CQL_Normal_Message;
            }

            this.IsRefreshEnabled = true;
        }

        /// <summary>
        /// Open the receiver after clicking in the link
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void OpenReceiverDownload(object parameter)
        {
            try
            {
                // Opens the download page with the default handler; a failure is only logged.
                Process.Start("https://www.obrotro.com/downloads/workspace-app/");
            }
            catch(Exception ex)
            {
                FileLog.Instance.Error(ResourceHelper.TranslateMessage("Hint_Exception", ex.Message));
            }
        }

        /// <summary>
        /// Launch live session check precheck
        /// </summary>
        private void LaunchLiveSessionPrecheck()
        {
            // The receiver counts as installed when a non-empty client path is found; the path is
            // kept for the live session.
            Variable.LiveSessionCheckParameters.ICAClientPath = SystemInfoHelper.GetICAClientPath();
            this.IsReceiverInstalled = !string.IsNullOrEmpty(Variable.LiveSessionCheckParameters.ICAClientPath);
            // Both the receiver and remote check are required. With the receiver present but
            // remote check off, the else branch still shows the missing-receiver bar.
            if (this.IsReceiverInstalled && Variable.RemoteCheckEnabled)
            {
                this.IsBarMessage = false;
                this.BarMessage = "";
                this.BarLinkText = "";
                this.IsLaunchSessionEnabled = true;
                // These setters write through to LiveSessionCheckParameters, so assigning its own
                // values back is a round trip. If IsLoginOtherUser is true, this also starts the
                // timer.
                this.IsLaunchSessionChecked = Variable.LiveSessionCheckParameters.CQLCheckEnabled;
                this.IsLoginOtherUser = Variable.LiveSessionCheckParameters.IsLoginOtherUser;
                this.DDCXmlPort = Variable.LiveSessionCheckParameters.DDCXmlPort;
                this.LoginUserName = Variable.LiveSessionCheckParameters.LoginUserName;
                // The box is filled from LoginUserPassword, the copy saved on leaving the page,
                // not from LoginInputPassword.
                this.mSetPasswordBox(Variable.LiveSessionCheckParameters.LoginUserPassword);
                this.TipMessage = Properties.Resources.CQL_Normal_Message;
            }
            else
            {
                this.IsBarMessage = true;
                this.BarMessage = "Obrotro Workspace app is not installed on your machine!";
                // The leading newline puts the link text on its own line under the message.
                this.BarLinkText = "\nDownload Obrotro Workspace app";
                this.TipMessage = Properties.Resources.CQL_No_Receiver_Message;
                this.IsLaunchSessionEnabled = false;
                this.IsLaunchSessionChecked = false;
            }
        }

        /// <summary>
        /// Gets or sets the value of IsLaunchSessionChecked and implements INotifyPropertyChanged interface PropertyChanged event object.
        /// </summary>
        public bool IsLaunchSessionChecked
        {
            get
            {
                return this.isLaunchSessionChecked;
            }

            set
            {
                this.isLaunchSessionChecked = value;
                // The shared CQLCheckEnabled mirrors this checkbox. StartCheck and timer_Tick read
                // the shared value, not this field.
                Variable.LiveSessionCheckParameters.CQLCheckEnabled = value;
                this.RaisePropertyChanged("IsLaunchSessionChecked");
            }
        }

        /// <summary>
        /// Gets or sets the value of IsPVSCheck and implements INotifyPropertyChanged interface PropertyChanged event object.
        /// </summary>
        public bool IsPVSCheck
        {
            get
            {
                return this.isPVSCheck;
            }

            set
            {
                this.isPVSCheck = value;
                Variable.PVSCheckEnabled = value;
                this.RaisePropertyChanged("IsPVSCheck");
            }
        }

        /// <summary>
        /// Gets or sets the value of IsUPMCheck and implements INotifyPropertyChanged interface PropertyChanged event object.
        /// </summary>
        public bool IsUPMCheck
        {
            get
            {
                return this.isUPMCheck;
            }

            set
            {
                this.isUPMCheck = value;
                Variable.UPMCheckEnabled = value;
                this.RaisePropertyChanged("IsUPMCheck");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is launch session enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is launch session enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLaunchSessionEnabled
        {
            get
            {
                return this.isLaunchSessionEnabled;
            }

            set
            {
                this.isLaunchSessionEnabled = value;
                this.RaisePropertyChanged("IsLaunchSessionEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is login other user.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is login other user; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoginOtherUser
        {
            get
            {
                return this.isLoginOtherUser;
            }

            set
            {
                this.isLoginOtherUser = value;
                Variable.LiveSessionCheckParameters.IsLoginOtherUser = value;
                // Polling runs only while another user's credentials are needed. Turning the
                // option off stops it and re-enables Start at once.
                if (value)
                {
                    this._timer.Start();
                }
                else
                {
                    if (this._timer != null)
                    {
                        this._timer.Stop();
                    }
                    this.IsStartCheckEnabled = true;
                }
                this.RaisePropertyChanged("IsLoginOtherUser");
            }
        }

        /// <summary>
        /// Gets or sets the name of the login user.
        /// </summary>
        /// <value>
        /// The name of the login user.
        /// </value>
        public string LoginUserName
        {
            get
            {
                return this.loginUserName;
            }

            set
            {
                this.loginUserName = value;
                // Written through so timer_Tick sees the user name as it is typed.
                Variable.LiveSessionCheckParameters.LoginUserName = value;
                this.RaisePropertyChanged("LoginUserName");
            }
        }

        /// <summary>
        /// Gets or sets the DDC xml port.
        /// </summary>
        /// <value>
        /// The DDC xml port.
        /// </value>
        public string DDCXmlPort
        {
            get
            {
                return this.ddcXmlPort;
            }

            set
            {
                this.ddcXmlPort = value;
                // Kept as entered text; nothing here parses or checks the port.
                Variable.LiveSessionCheckParameters.DDCXmlPort = value;
                this.RaisePropertyChanged("DDCXmlPort");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is start check enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is start check enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsStartCheckEnabled
        {
            get
            {
                return this.isStartCheckEnabled;
            }

            set
            {
                this.isStartCheckEnabled = value;
                this.RaisePropertyChanged("IsStartCheckEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                this.errorMessage = value;
                this.RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets or sets the tip message.
        /// </summary>
        /// <value>
        /// The tip message.
        /// </value>
        public string TipMessage
        {
            get
            {
                return this.tipMessage;
            }

            set
            {
                this.tipMessage = value;
                this.RaisePropertyChanged("TipMessage");
            }
        }

        /// <summary>
        /// Gets or sets the bar message.
        /// </summary>
        /// <value>
        /// The bar message.
        /// </value>
        public string BarMessage
        {
            get
            {
                return this.barMessage;
            }

            set
            {
                this.barMessage = value;
                this.RaisePropertyChanged("BarMessage");
            }
        }

        /// <summary>
        /// Gets or sets the bar link text.
        /// </summary>
        /// <value>
        /// The bar link text.
        /// </value>
        public string BarLinkText
        {
            get
            {
                return this.barLinkText;
            }

            set
            {
                this.barLinkText = value;
                this.RaisePropertyChanged("BarLinkText");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is bar message.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is bar message; otherwise, <c>false</c>.
        /// </value>
        public bool IsBarMessage
        {
            get
            {
                return this.isBarMessage;
            }

            set
            {
                this.isBarMessage = value;
                this.RaisePropertyChanged("IsBarMessage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is error message.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is error message; otherwise, <c>false</c>.
        /// </value>
        public bool IsErrorMessage
        {
            get
            {
                return this.isErrorMessage;
            }

            set
            {
                this.isErrorMessage = value;
                this.RaisePropertyChanged("IsErrorMessage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is receiver installed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is receiver installed; otherwise, <c>false</c>.
        /// </value>
        public bool IsReceiverInstalled
        {
            get
            {
                return this.isReceiverInstalled;
            }

            set
            {
                this.isReceiverInstalled = value;
                this.RaisePropertyChanged("IsReceiverInstalled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is refresh enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is refresh enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsRefreshEnabled
        {
            get
            {
                return this.isRefreshEnabled;
            }

            set
            {
                this.isRefreshEnabled = value;
                this.RaisePropertyChanged("IsRefreshEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the start check command.
        /// </summary>
        public DelegateCommand StartCheckCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the back check command.
        /// </summary>
        public DelegateCommand BackCheckCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the close check command.
        /// </summary>
        public DelegateCommand CloseCheckCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the close bar command.
        /// </summary>
        public DelegateCommand CloseBarCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the refresh check command.
        /// </summary>
        public DelegateCommand RefreshCheckCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the open receiver download command.
        /// </summary>
        public DelegateCommand OpenReceiverDownloadCommand
        {
            get;
            set;
        }
    }
}
