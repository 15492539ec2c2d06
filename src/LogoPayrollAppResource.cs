using System.Drawing;

namespace LogoPayrollApp
{
    /// <summary>
    /// The plug-in's images, embedded in the assembly as PNG files.
    /// </summary>
    internal class LogoPayrollAppResource
    {
        internal static Bitmap payroll48
        {
            get { return Load("payroll48"); }
        }

        internal static Bitmap spiner48
        {
            get { return Load("spiner48"); }
        }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(LogoPayrollAppResource).Assembly.GetManifestResourceStream(name));
        }
    }
}
