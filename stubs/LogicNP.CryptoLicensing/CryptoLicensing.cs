// Stand-in for the commercial LogicNP.CryptoLicensing library, which no package registry serves.
// It holds only what the program calls. It stores the licence code in the current user's registry
// but validates no code, and its evaluation dialog always refuses, so the licence check stays in
// force.
using System;
using Microsoft.Win32;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode
    {
        ToRegistry
    }

    public class CryptoLicense : IDisposable
    {
        private const string RegistryKeyPath = "Software\\LogicNP\\CryptoLicensing";

        public string ValidationKey { get; set; }

        public string LicenseServiceURL { get; set; }

        public LicenseStorageMode StorageMode { get; set; }

        public string LicenseCode { get; set; }

        /// <summary>
        /// Reads the stored licence code; false when none has been saved yet.
        /// </summary>
        public bool Load()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                LicenseCode = key == null ? null : key.GetValue(ValidationKey) as string;
            }
            return LicenseCode != null;
        }

        public void Save()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                key.SetValue(ValidationKey, LicenseCode);
            }
        }

        /// <summary>
        /// No code is validated here, so every licence counts as an evaluation licence.
        /// </summary>
        public bool IsEvaluationLicense()
        {
            return true;
        }

        public void Dispose()
        {
        }
    }

    public class EvaluationInfoDialog
    {
        public EvaluationInfoDialog(CryptoLicense license)
        {
        }

        public string ProductName { get; set; }

        public string PurchaseURL { get; set; }

        /// <summary>
        /// No licence service can be reached, so the evaluation is never allowed to go on.
        /// </summary>
        public bool ShowDialogInt()
        {
            return false;
        }
    }
}
