/*
 * Finds a top-level window by its title through user32 and wraps a raw handle as an IWin32Window,
 * so that window can own dialogs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DordaVik.Common
{
    /// <summary>
    /// 窗口句柄
    /// </summary>
    public static class WinApi
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 按窗口标题查找窗口，未找到返回IntPtr.Zero
        /// </summary>
        public static IntPtr GetWindowHandle(string windowName)
        {
            // A null class name makes the title the only thing matched.
            return FindWindow(null, windowName);
        }
    }

    /// <summary>
    /// 以窗口句柄作为对话框的父窗口
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
