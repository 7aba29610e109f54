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
        /// Gets the folder chosen last in a folder dialog, empty when none.
        /// </summary>
        public static string RetrieveLastFolderDialogPath()
        {
            return lastFolderDialogPath ?? string.Empty;
        }
    }
}
