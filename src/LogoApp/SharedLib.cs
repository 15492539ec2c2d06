using LogoPayrollApp.LogoApp.Common;
using PayrollApp.Core;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LogoPayrollApp.LogoApp
{
    public class SharedLib : Singleton<SharedLib>
    {
        // No API key has been issued to this plug-in.
        public const string ApiKey = "";
        public const string AppDescription = "Bordro Masraf Merkezi Dağılımı Muhasebe Fişi Aktarımı";
        public const string AppTag = "LogoPayrollApp";
        public const string AppName = "Bordro Entegrasyonu";
        public const string AppHeader = "Bordro Fiş Aktarımı";

        /// <summary>
        /// The ERP that the host runs, read from its user config by AppHelper.Load.
        /// </summary>
        public PayrollIntegrationErpType AppType { get; set; }

        public string ImageToBase64(Image image, ImageFormat format)
        {
            using (var _Stream = new MemoryStream())
            {
                image.Save(_Stream, format);
                return Convert.ToBase64String(_Stream.ToArray());
            }
        }
    }
}
