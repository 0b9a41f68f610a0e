using System;
using System.Runtime.InteropServices;

namespace MelviRix.Platform
{
    /// <summary>
    /// Reads structures from byte arrays.
    /// </summary>
    public static class StructBytesConvertor
    {
        /// <summary>
        /// The structure at offset; bytes missing at the end of the array read as zero.
        /// </summary>
        public static T BytesToStruct<T>(byte[] bytes, int offset) where T : struct
        {
            var buffer = new byte[Marshal.SizeOf(typeof(T))];
            if (offset < bytes.Length)
                Array.Copy(bytes, offset, buffer, 0, Math.Min(buffer.Length, bytes.Length - offset));
            var handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
