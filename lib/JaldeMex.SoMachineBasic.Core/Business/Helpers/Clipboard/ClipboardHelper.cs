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
}
