namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// What the user chose last, kept for the session.
    /// </summary>
    public static class UserDataHelper
    {
        private static string lastFolderDialogPath;

        /// <summary>
        /// Keeps the folder chosen last in a folder dialog.
        /// </summary>
        public static void StoreLastFolderDialogPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                lastFolderDialogPath = path;
            }
        }

        /// <summary>
        /// Gets the language the user chose in the system settings (English when it is no culture).
        /// </summary>
        public static System.Globalization.CultureInfo RetrievePreferedLanguage()
        {
            try
            {
                return System.Globalization.CultureInfo.GetCultureInfo(Controllers.SystemSettings.SystemSettingsStore.Current.General.Language);
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                return System.Globalization.CultureInfo.GetCultureInfo("en");
            }
        }

        /// <summary>
        /// Gets the folder chosen last in a folder dialog, empty when none.
        /// </summary>
        public static string RetrieveLastFolderDialogPath()
        {
            return lastFolderDialogPath ?? string.Empty;
        }
    }
}
