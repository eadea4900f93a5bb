namespace VDAAssistant.UI.ViewModels
{
    using System;
    using System.Diagnostics;

    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;
    using VDAAssistant.UI.Commands;

    /// <summary>
    /// View model for UI validation steps
    /// </summary>
    internal class CheckStepViewModel : BaseViewModel
    {
        /// <summary>
        /// Expand the value
        /// </summary>
        private bool isExpand;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckStepViewModel" /> class.
        /// </summary>
        public CheckStepViewModel()
        {
            // Commands are assigned in the constructor because their auto-properties raise no
            // change notification, so a later assignment would not reach bindings already made.
            this.ExpandCommand = new DelegateCommand();
            this.ExpandCommand.ExecuteAction = this.SwitchExpandValue;

            this.OpenReflinkCommand = new DelegateCommand();
            this.OpenReflinkCommand.ExecuteAction = this.OpenRefWebPage;
        }

        /// <summary>
        /// Set the step name
        /// </summary>
        /// <param name="stepNumber">The step number</param>
        /// <param name="name">The name value</param>
        public void SetStepName(int stepNumber, string name)
        {
            this.StepName = string.Format("{0}", name);
        }

        /// <summary>
        /// Toggles the expand value.
        /// </summary>
        /// <param name="parameter">The obj parameter</param>
        private void SwitchExpandValue(object parameter)
        {
            // The command parameter is ignored; each call flips the current state.
            this.IsExpand = !this.IsExpand;
        }

        /// <summary>
        /// Used to jump to the web page to view the introduction of the remediation steps.
        /// </summary>
        /// <param name="param">The reflink </param>
        private void OpenRefWebPage(object param)
        {
            try
            {
                // The parameter is cast to string and handed to the shell, which opens a link with
                // its default handler. A non-string parameter fails the cast, and that exception
                // is caught below like a launch failure.
                Process.Start((string)param);
            }
            catch(Exception ex)
            {
                // Failures are only logged, so a bad link leaves the page running with no message
                // to the user.
                FileLog.Instance.Error(ResourceHelper.TranslateMessage("Hint_Exception", ex.Message));
            }
        }

        /// <summary>
        /// Gets or sets the value of Expand and implements INotifyPropertyChanged interface PropertyChanged event object.
        /// </summary>
        public bool IsExpand
        {
            get
            {
                return this.isExpand;
            }

            set
            {
                this.isExpand = value;
                // The name passed to RaisePropertyChanged must match the property name exactly. If
                // a property is renamed and the literal is not, its bindings stop updating without
                // any error.
                this.RaisePropertyChanged("IsExpand");
            }
        }

        private string stepName;

        /// <summary>
        /// Gets or sets the name of the step
        /// </summary>
        public string StepName
        {
            get
            {
                return this.stepName;
            }

            set
            {
                this.stepName = value;
                this.RaisePropertyChanged("StepName");
            }
        }

        private string stepDescription;

        /// <summary>
        /// Gets or sets the step description information
        /// </summary>
        public string StepDescription
        {
            get
            {
                return this.stepDescription;
            }

            set
            {
                this.stepDescription = value;
                this.RaisePropertyChanged("StepDescription");
            }
        }

        private bool isFinished;

        /// <summary>
        /// Gets or sets a value indicating whether the step is completed.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return this.isFinished;
            }

            set
            {
                this.isFinished = value;
                this.RaisePropertyChanged("IsFinished");
            }
        }

        private CheckStatus result;

        /// <summary>
        /// Gets or sets the validation steps the result
        /// </summary>
        public CheckStatus Result
        {
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
                this.RaisePropertyChanged("Result");
            }
        }

        private string stepMessage;

        /// <summary>
        /// Gets or sets the validation steps the message
        /// </summary>
        public string StepMessage
        {
            get
            {
                return this.stepMessage;
            }

            set
            {
                this.stepMessage = value;
                this.RaisePropertyChanged("StepMessage");
            }
        }

        private string refLinkText;

        /// <summary>
        /// Gets or sets the link text about the introduction of Optimize to the page.
        /// </summary>
        public string RefLinkText
        {
            get
            {
                return this.refLinkText;
            }

            set
            {
                this.refLinkText = value;
                this.RaisePropertyChanged("RefLinkText");
            }
        }

        private string refLink;

        /// <summary>
        /// Gets or sets the link about the introduction of Optimize to the page.
        /// </summary>
        public string RefLink
        {
            get
            {
                return this.refLink;
            }

            set
            {
                this.refLink = value;
                this.RaisePropertyChanged("RefLink");
            }
        }

        private string isShowTooltip;

        /// <summary>
        /// Gets or sets whether the tooltip is shown.
        /// </summary>
        public string IsShowTooltip
        {
            get
            {
                return this.isShowTooltip;
            }

            set
            {
                this.isShowTooltip = value;
                this.RaisePropertyChanged("IsShowTooltip");
            }
        }

        private string tooltipText;

        /// <summary>
        /// Gets or sets the tooltip text.
        /// </summary>
        public string TooltipText
        {
            get
            {
                return this.tooltipText;
            }

            set
            {
                this.tooltipText = value;
                this.RaisePropertyChanged("TooltipText");
            }
        }

        /// <summary>
        /// Replacing this command after construction would not reach existing bindings, since the
        /// setter raises no notification.
        /// </summary>
        public DelegateCommand ExpandCommand
        {
            get;
            set;
        }

        public DelegateCommand OpenReflinkCommand { get; set; }
    }
}
