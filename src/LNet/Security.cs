/*
 * Transforms packet bodies with a per-connection seed. Both directions call FTCode.ftcode with the
 * seed plus the packet length, using mode 0 in Decode and 1 in Encrypt. Decode then decompresses
 * the result through Common.ZlibCompress. In the Unity editor the array is passed by ref.
 * Elsewhere it is pinned, passed by address and copied back.
 */
using System;
using System.Runtime.InteropServices;

namespace LNet
{
    public class Security
    {
        private int m_Seed;
        public Security(int seed)
        {
            m_Seed = seed;
        }


        public byte[] Decode(byte[] msgData, int packLen)
        {
            byte[] result = null;
            if (UnityEngine.Application.isEditor) { 
               // The packet length is added to the seed, so two bodies of different lengths never
               // use the same value.
               FTCode.ftcode(m_Seed + packLen, 0, ref msgData, packLen);
               result = Common.ZlibCompress.DecompressBytesSubOne(msgData);
            }
            else
            {
            		// Pinning stops the garbage collector from moving the array while native code
            		// works on its address. The handle is freed only after decompression.
            		GCHandle gcHandle = GCHandle.Alloc(msgData, GCHandleType.Pinned);
				        IntPtr arrayAddr = gcHandle.AddrOfPinnedObject();

				        FTCode.ftcode(m_Seed + packLen, 0, arrayAddr, packLen);
				        Marshal.Copy(arrayAddr, msgData, 0, packLen);
				        result = Common.ZlibCompress.DecompressBytesSubOne(msgData);

				        if (gcHandle.IsAllocated)
                {
                 	gcHandle.Free();
                }
            }
            return result;

        }

        public byte[] Encrypt(byte[] bytes)
        {
            int seed = m_Seed + bytes.Length;
            if (UnityEngine.Application.isEditor) { 
               FTCode.ftcode(seed, 1, ref bytes, bytes.Length);
            }
            else
            {
            		// The same pin, call and copy-back sequence as in Decode, but using mode 1 and
            		// no decompression.
            		GCHandle gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
				        IntPtr arrayAddr = gcHandle.AddrOfPinnedObject();				
				        FTCode.ftcode(seed, 1, arrayAddr, bytes.Length);
				        Marshal.Copy(arrayAddr, bytes, 0, bytes.Length);
            		if (gcHandle.IsAllocated)
                {
                 	gcHandle.Free();
                }
            }
            return bytes;
        }
    }
}
