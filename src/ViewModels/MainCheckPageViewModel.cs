namespace VDAAssistant.UI.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Backend.Check;
    using Backend.Global;
    using Backend.Utility;

    using VDAAssistant.CommonInterface;
    using VDAAssistant.UI.Commands;
    using VDAAssistant.UI.Properties;

    /// <summary>
    /// Runs the checks and shows their results
    /// </summary>
    internal class MainCheckPageViewModel : BaseViewModel
    {
        private readonly MetroMainWindow _window;

        /// <summary>
        /// The steps the check runs, one row in Steps each
        /// </summary>
        private readonly IList<CheckStep> steps = CheckRunner.LoadSteps();

        /// <summary>
        /// Stop cancels it; the steps not yet run end Cancelled.
        /// </summary>
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

        private string message;

        private string hint;

        /// <summary>
        /// Skipped until the check ends, so that no overall image is shown while it runs.
        /// </summary>
        private CheckStatus overallResult = CheckStatus.Skipped;

        private bool isUploadEnabled;

        private bool isUploaded;

        private UploadStatus uploadResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainCheckPageViewModel" /> class and starts
        /// the check off the UI thread.
        /// </summary>
        /// <param name="window">The window value</param>
        public MainCheckPageViewModel(MetroMainWindow window)
        {
            this._window = window;
            this.Steps = new List<CheckStepViewModel>();
            for (int i = 0; i < this.steps.Count; i++)
            {
                var row = new CheckStepViewModel();
                row.SetStepName(i + 1, this.steps[i].Name);
                row.StepDescription = this.steps[i].Description;
                row.RefLink = this.steps[i].RefLink;
                row.RefLinkText = this.steps[i].RefLinkText;
                this.Steps.Add(row);
            }

            this.Message = Resources.Check_In_Progress_Message;
            this.Hint = Resources.Check_In_Progress_Hint;

            this.StopCommand = new DelegateCommand();
            this.StopCommand.ExecuteAction = parameter => this.cancellation.Cancel();

            this.UploadCommand = new DelegateCommand();
            this.UploadCommand.ExecuteAction = this.Upload;

            this.BackCommand = new DelegateCommand();
            this.BackCommand.ExecuteAction = this.Back;

            this.CloseCommand = new DelegateCommand();
            this.CloseCommand.ExecuteAction = parameter => this._window.Close();

            Task.Run(() => CheckRunner.Run(this.steps, this.cancellation.Token))
                .ContinueWith(task => this.ShowResults(), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Shows each step's result and the overall one, and offers the upload.
        /// </summary>
        private void ShowResults()
        {
            for (int i = 0; i < this.steps.Count; i++)
            {
                this.Steps[i].Result = this.steps[i].Result;
                this.Steps[i].StepMessage = this.steps[i].Message;
                this.Steps[i].IsFinished = true;
            }

            this.OverallResult = CheckRunner.GetOverallResult(this.steps);
            switch (this.OverallResult)
            {
                case CheckStatus.Success:
                    this.Message = Resources.Check_Result_Good_Message;
                    break;
                case CheckStatus.Warning:
                    this.Message = string.Format(
                        Resources.Steps_Details_Title_Format,
                        this.steps.Count(s => s.Result == CheckStatus.Success),
                        this.steps.Count(s => s.Result == CheckStatus.Warning));
                    break;
                case CheckStatus.Error:
                    this.Message = Resources.Check_Result_Failed_Message.Replace("{AppVersion}", Variable.AppVersion);
                    break;
                default:
                    this.Message = Resources.Check_Result_Canceled_Message;
                    break;
            }

            this.Hint = "";
            this.IsUploadEnabled = !Variable.FullyDisableCEIP;
        }

        /// <summary>
        /// Upload the results
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void Upload(object parameter)
        {
            this.UploadResult = CISUploadHelper.Upload(this.steps);
            this.IsUploaded = true;
        }

        /// <summary>
        /// Go back to the choice page that started the check
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void Back(object parameter)
        {
            this._window.currentFrame = this._window.earlyFrame;
            this._window.showFrame.Navigate(this._window.currentFrame);
        }

        /// <summary>
        /// Gets the rows of the steps.
        /// </summary>
        public List<CheckStepViewModel> Steps { get; }

        /// <summary>
        /// Gets or sets the message: the check in progress, then its overall result.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// Gets or sets the hint shown while the check runs.
        /// </summary>
        public string Hint
        {
            get
            {
                return this.hint;
            }

            set
            {
                this.hint = value;
                this.RaisePropertyChanged("Hint");
            }
        }

        /// <summary>
        /// Gets or sets the overall result.
        /// </summary>
        public CheckStatus OverallResult
        {
            get
            {
                return this.overallResult;
            }

            set
            {
                this.overallResult = value;
                this.RaisePropertyChanged("OverallResult");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the upload is offered.
        /// </summary>
        public bool IsUploadEnabled
        {
            get
            {
                return this.isUploadEnabled;
            }

            set
            {
                this.isUploadEnabled = value;
                this.RaisePropertyChanged("IsUploadEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the results were uploaded.
        /// </summary>
        public bool IsUploaded
        {
            get
            {
                return this.isUploaded;
            }

            set
            {
                this.isUploaded = value;
                this.RaisePropertyChanged("IsUploaded");
            }
        }

        /// <summary>
        /// Gets or sets the upload result.
        /// </summary>
        public UploadStatus UploadResult
        {
            get
            {
                return this.uploadResult;
            }

            set
            {
                this.uploadResult = value;
                this.RaisePropertyChanged("UploadResult");
            }
        }

        public DelegateCommand StopCommand { get; set; }

        public DelegateCommand UploadCommand { get; set; }

        public DelegateCommand BackCommand { get; set; }

        public DelegateCommand CloseCommand { get; set; }
    }
}
