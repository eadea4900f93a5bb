/*
 * Fills localized message templates from the assembly's resource table with the caller's
 * arguments.
 */
namespace VDAAssistant.Backend.Utility
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Looks up the backend's texts in Properties/Resources.resx.
    /// </summary>
    public static class ResourceHelper
    {
        private static readonly ResourceManager Resources = new ResourceManager("VDAAssistant.Backend.Properties.Resources", typeof(ResourceHelper).Assembly);

        public static string TranslateMessage(string key, params object[] args)
        {
            // GetString looks the key up in the current UI culture, while the arguments are
            // formatted in the current culture. A missing key gives null, and string.Format then
            // throws.
            return string.Format(CultureInfo.CurrentCulture, Resources.GetString(key), args);
        }
    }
}
