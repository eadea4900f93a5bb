/*
 * Reads the check steps from a list embedded in the assembly, then runs them one by one, filling
 * each step's Result and Message in place. Each step either reads one registry value and compares
 * its text with the expected one, or, for the CQL group, launches a live session. Run only changes
 * the step objects that LoadSteps builds, and GetOverallResult then folds their results into one
 * status. Switches held in Variable decide which groups are skipped, and failures are logged
 * through FileLog.Instance, which must be set before Run.
 */
namespace VDAAssistant.Backend.Check
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;

    using Microsoft.Win32;

    using VDAAssistant.Backend.CQL;
    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;

    /// <summary>
    /// Loads the steps of CheckList.xml and runs them.
    /// </summary>
    public static class CheckRunner
    {
        /// <summary>
        /// The steps of CheckList.xml, the live session launch last.
        /// </summary>
        public static IList<CheckStep> LoadSteps()
        {
            // GetManifestResourceStream returns null when no resource has this exact
            // namespace-qualified name, and XDocument.Load then throws, so the name must match the
            // embedded file.
            using (var stream = typeof(CheckRunner).Assembly.GetManifestResourceStream("VDAAssistant.Backend.Check.CheckList.xml"))
            {
                // Steps keep the order of the Step elements. A missing attribute casts to null
                // instead of throwing, so a step without Key or Expected still loads.
                return XDocument.Load(stream).Root.Elements("Step").Select(e => new CheckStep
                {
                    Group = (string)e.Attribute("Group"),
                    Name = (string)e.Attribute("Name"),
                    Description = (string)e.Attribute("Description"),
                    RefLink = (string)e.Attribute("RefLink"),
                    RefLinkText = (string)e.Attribute("RefLinkText"),
                    Key = (string)e.Attribute("Key"),
                    ValueName = (string)e.Attribute("ValueName"),
                    Expected = (string)e.Attribute("Expected"),
                }).ToList();
            }
        }

        /// <summary>
        /// Fills each step's Result and Message in turn; the steps left when the token is cancelled
        /// are Cancelled.
        /// </summary>
        public static void Run(IList<CheckStep> steps, CancellationToken token)
        {
            foreach (var step in steps)
            {
                // Clearing the Message first keeps text from an earlier run off a step that now
                // succeeds, is skipped or is cancelled.
                step.Message = "";
                // The token is checked before each step, never during one, so a running registry
                // read or session launch finishes and only the later steps become Cancelled.
                if (token.IsCancellationRequested)
                {
                    step.Result = CheckStatus.Cancelled;
                }
                else if (!IsGroupEnabled(step.Group))
                {
                    step.Result = CheckStatus.Skipped;
                }
                else
                {
                    // An exception from one step becomes that step's Error with the exception
                    // text, and the loop goes on to the next step.
                    try
                    {
                        RunStep(step);
                    }
                    catch (Exception ex)
                    {
                        step.Result = CheckStatus.Error;
                        step.Message = ex.Message;
                        FileLog.Instance.Error(ResourceHelper.TranslateMessage("Hint_Exception", ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Cancelled if any step is, else Error if any, else Warning if any, else Success.
        /// </summary>
        public static CheckStatus GetOverallResult(IEnumerable<CheckStep> steps)
        {
            // The array order is the precedence, and the first status found in any step wins, so
            // one Cancelled outranks any number of Errors. Skipped never decides: a list of only
            // Skipped steps, or an empty list, gives Success. For example, {Warning, Skipped}
            // gives Warning.
            foreach (var status in new[] { CheckStatus.Cancelled, CheckStatus.Error, CheckStatus.Warning })
            {
                if (steps.Any(s => s.Result == status))
                {
                    return status;
                }
            }

            return CheckStatus.Success;
        }

        /// <summary>
        /// Any other group, null included, always runs.
        /// </summary>
        private static bool IsGroupEnabled(string group)
        {
            switch (group)
            {
                case "PVS":
                    return Variable.PVSCheckEnabled;
                case "UPM":
                    return Variable.UPMCheckEnabled;
                case "CQL":
                    // The live session runs only when both the remote switch and its own CQL
                    // switch are on.
                    return Variable.RemoteCheckEnabled && Variable.LiveSessionCheckParameters.CQLCheckEnabled;
                default:
                    return true;
            }
        }

        private static void RunStep(CheckStep step)
        {
            if (step.Group == "CQL")
            {
                // The returned text is an error message, and an empty string means the launch
                // worked.
                step.Message = CQLOperation.LaunchSession();
                step.Result = step.Message.Length == 0 ? CheckStatus.Success : CheckStatus.Error;
                return;
            }

            // Key must be a full path that starts with a root hive name. The result is null both
            // when the key is missing and when the value is missing, because the default passed
            // here is null.
            object value = Registry.GetValue(step.Key, step.ValueName, null);
            // Convert.ToString turns null into an empty string. The invariant culture makes a
            // DWORD of 4 always read as "4", whatever the machine's locale.
            string found = Convert.ToString(value, CultureInfo.InvariantCulture);
            // The comparison is ordinal and case-sensitive, and a step whose Expected is null
            // never matches, because found is never null.
            if (found == step.Expected)
            {
                step.Result = CheckStatus.Success;
                return;
            }

            step.Result = CheckStatus.Warning;
            // An existing but empty value counts as a mismatch, not as absent, because only a null
            // value picks the absent text.
            step.Message = value == null
                ? ResourceHelper.TranslateMessage("Check_Value_Absent", step.ValueName, step.Expected)
                : ResourceHelper.TranslateMessage("Check_Value_Mismatch", step.ValueName, found, step.Expected);
        }
    }
}
