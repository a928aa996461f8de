using System;
using System.Runtime.InteropServices;

namespace Pritebex.Net
{
    public static class MarshalHelper
    {
        public static int GetSizeOf<T>()
        {
            return Marshal.SizeOf(typeof(T));
        }

        /// <summary>
        /// Copies the native structure at ptr into a managed one.
        /// </summary>
        public static T ToStructure<T>(IntPtr ptr)
        {
            return (T)Marshal.PtrToStructure(ptr, typeof(T));
        }
    }
}
