/*
 * Checks the Authenticode signature embedded in a file through the Windows WinVerifyTrust function
 * and returns its status as a WinVerifyTrustResult. VerifyEmbeddedSignature puts the path in a
 * WINTRUST_FILE_INFO and copies it into unmanaged memory. It points a WINTRUST_DATA at that copy
 * and calls WinVerifyTrust twice: first to verify, then to close the state the verification left.
 * The unmanaged copy is released in a finally block.
 */
using System;
using System.Runtime.InteropServices;

namespace Library
{
    /// <summary>
    /// What WinVerifyTrust returns.
    /// </summary>
    enum WinVerifyTrustResult : uint
    {
        /// <summary>
        /// Any other status comes back as an unnamed value of this enum, because the return of the
        /// P/Invoke is a plain uint.
        /// </summary>
        Success = 0,
        ProviderUnknown = 0x800B0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
        FileNotSigned = 0x800B0100,
        SubjectExplicitlyDistrusted = 0x800B0111,
        SignatureOrFileCorrupt = 0x80096010,
        SubjectCertExpired = 0x800B0101,
        SubjectCertificateRevoked = 0x800B010C,
        UntrustedRoot = 0x800B0109
    }

    static class WinTrust
    {
        // WINTRUST_ACTION_GENERIC_VERIFY_V2: Authenticode verification of a file.
        static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        /// <summary>
        /// WTD_REVOKE_NONE asks for no revocation checking of the certificate chain.
        /// </summary>
        const uint WTD_UI_NONE = 2, WTD_REVOKE_NONE = 0, WTD_CHOICE_FILE = 1, WTD_STATEACTION_VERIFY = 1, WTD_STATEACTION_CLOSE = 2;

        /// <summary>
        /// CharSet.Unicode makes pcwszFilePath marshal as a wide string, as the native field
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Field order and types must match the native layout, because the struct is passed by ref
        /// to native code; pointer fields are IntPtr so that they follow the process's pointer
        /// size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            /// <summary>
            /// The verify call fills this handle and the close call reads it, so the same data
            /// struct has to be passed to both calls.
            /// </summary>
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        static extern WinVerifyTrustResult WinVerifyTrust(IntPtr hwnd, [In] ref Guid pgActionID, ref WINTRUST_DATA pWVTData);

        internal static WinVerifyTrustResult VerifyEmbeddedSignature(string path)
        {
            var file = new WINTRUST_FILE_INFO { cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)), pcwszFilePath = path };
            var pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            try {
                // fDeleteOld is false because the block fresh from AllocHGlobal holds nothing to
                // free.
                Marshal.StructureToPtr(file, pFile, false);
                var data = new WINTRUST_DATA {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                    dwUIChoice = WTD_UI_NONE,
                    fdwRevocationChecks = WTD_REVOKE_NONE,
                    dwUnionChoice = WTD_CHOICE_FILE,
                    pFile = pFile,
                    dwStateAction = WTD_STATEACTION_VERIFY
                };
                var action = GenericVerifyV2;
                var result = WinVerifyTrust(IntPtr.Zero, ref action, ref data);
                // The state data kept by the verify step is released by a second call.
                data.dwStateAction = WTD_STATEACTION_CLOSE;
                // The result of the close call is ignored; only the verification status is
                // returned.
                WinVerifyTrust(IntPtr.Zero, ref action, ref data);
                return result;
            }
            finally {
                // DestroyStructure frees the unmanaged path string that StructureToPtr allocated,
                // which FreeHGlobal alone would leave behind.
                Marshal.DestroyStructure(pFile, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeHGlobal(pFile);
            }
        }
    }
}
