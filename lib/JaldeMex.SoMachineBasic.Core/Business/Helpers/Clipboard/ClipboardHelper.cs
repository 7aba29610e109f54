using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard
{
    /// <summary>
    /// The application's clipboard of program elements (POUs, rungs), kept as copies.
    /// </summary>
    /// <typeparam name="T">The type of the data read or written.</typeparam>
    public static class ClipboardHelper<T>
    {
        /// <summary>
        /// Puts data in the clipboard.
        /// </summary>
        public static void SetClipboardData(T data)
        {
            ClipboardStore.Data = data;
        }

        /// <summary>
        /// Gets the data of the clipboard, or the default when it holds none of this type.
        /// </summary>
        public static T GetClipboardData()
        {
            return ClipboardStore.Data is T ? (T)ClipboardStore.Data : default(T);
        }

        /// <summary>
        /// Tells whether the clipboard holds instruction list lines.
        /// </summary>
        public static bool IlDatas()
        {
            return ClipboardStore.Data is string[];
        }

        /// <summary>
        /// Puts a text in the clipboard of texts.
        /// </summary>
        public static void SetTextFromClipboard(string text)
        {
            TextClipboard.Set(text);
        }

        /// <summary>
        /// Gets the text of the clipboard of texts.
        /// </summary>
        public static string GetTextFromClipboard()
        {
            return TextClipboard.Get();
        }

        /// <summary>
        /// Gets the type of the data in the clipboard, null when it is empty.
        /// </summary>
        public static Type GetClipboardType()
        {
            return ClipboardStore.Data == null ? null : ClipboardStore.Data.GetType();
        }
    }

    /// <summary>
    /// The content of the clipboard, shared by every type of <see cref="ClipboardHelper{T}"/>.
    /// </summary>
    internal static class ClipboardStore
    {
        internal static object Data;
    }

    /// <summary>
    /// The clipboard of texts: the application's own until the start plugs in the system's.
    /// </summary>
    public static class TextClipboard
    {
        private static string text;

        static TextClipboard()
        {
            Set = t => text = t;
            Get = () => text;
        }

        public static Action<string> Set { get; set; }

        public static Func<string> Get { get; set; }
    }
}
