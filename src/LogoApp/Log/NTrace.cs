/*
 * The plug-in's trace: NTraceBase over plain NTraceMsgPack messages.
 */
using LogoPayrollApp.LogoApp.Log.Tracing;

namespace LogoPayrollApp.LogoApp.Log
{
    public class NTrace : NTraceBase<NTraceMsgPack, NTrace>
    {
    }
}
