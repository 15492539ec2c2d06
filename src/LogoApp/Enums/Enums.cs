namespace LogoPayrollApp.LogoApp.Enums
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }

    public enum RestServiceType
    {
        LogoObjectsRestService,
        NetsisRestService
    }
}

namespace LogoPayrollApp.LogoApp
{
    /// <summary>
    /// The ERP forms that the plug-in asks the host to open.
    /// </summary>
    public enum NetsisFormService
    {
        SERVIS_TAHAKKUK_FISI
    }

    /// <summary>
    /// What the opened ERP form does with the record it is given.
    /// </summary>
    public enum NetsisFormEventsEx
    {
        DisplayRecord
    }
}
