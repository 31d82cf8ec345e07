/*
 * Runs the startup license check with the CryptoLicensing library, keeping the license in the
 * registry. PruefeAusweis loads the stored license, creating and saving an evaluation license when
 * none exists, then shows the evaluation dialog and shuts the application down if the dialog
 * refuses.
 */
using System.Security.Cryptography;
using System.Windows;
using LogicNP.CryptoLicensing;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Resources;
using NLog;
using MultiTimerZ.Model;

namespace MultiTimerZ.Utils
{
    static class Pfoertner
    {
        internal static CryptoLicense CreateLicense()
        {
            CryptoLicense license = new CryptoLicense();
            license.ValidationKey = "YOUR_VALIDATION_KEY";
            license.LicenseServiceURL = "";
            return license;
        }

        /// <summary>
        /// The result of Load is ignored, so the returned license may hold no stored data.
        /// </summary>
        internal static CryptoLicense GetLicense()
        {
            CryptoLicense license = CreateLicense();
            license.StorageMode = LicenseStorageMode.ToRegistry;
            license.Load();
            return license;
        }

        internal static void PruefeAusweis()
        {
            CryptoLicense license = CreateLicense();
            license.StorageMode = LicenseStorageMode.ToRegistry;
            // A failed load means nothing is stored yet, which is treated as the first run.
            if (!license.Load())
            {
                license.LicenseCode = "YOUR_EVALUATION_LICENSE_CODE";
                Globals.FirstRun = true;
                license.Save();
            }
            EvaluationInfoDialog dlg = new EvaluationInfoDialog(license);
            dlg.ProductName = "MultiTimerZ";
            dlg.PurchaseURL = "http://www.shareit.com/product.html?productid=YOUR_PRODUCT_ID&stylefrom=YOUR_PRODUCT_ID&backlink=http%3A%2F%2Fvendor.example%2Fportfolio-item%2Fmultitimerz%2F";
            // Visual styles are enabled before the Windows Forms dialog is shown so that it draws
            // with themed controls.
            System.Windows.Forms.Application.EnableVisualStyles();
            // False means the evaluation may not continue.
            bool b = dlg.ShowDialogInt();
            if (!b)
            {
                System.Windows.MessageBox.Show(Properties.Resources.EvaluationInfoDialog_EvaluationExpired, "MultiTimerZ");
                license.Dispose();
                System.Windows.Application.Current.Shutdown();
            }
            else
            {
                license.IsEvaluationLicense();
            }
            license.Dispose();
        }
    }
}
