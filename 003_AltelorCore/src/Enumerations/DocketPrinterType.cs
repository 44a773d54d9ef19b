/*
 * Docket printer models, numbered by position from 0 to 13. Second-drawer setups are separate
 * members at 9, 10 and 12, not a flag on the base model. Each new model or drawer variant needs
 * its own member added at the end so existing numbers stay put.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum DocketPrinterType
    {
        [Description("Citizen CBM-321")] CitizenCbm321,
        [Description("Citizen CBM-1000")] CitizenCbm1000,
        [Description("Citizen CT-S2000")] CitizenCts2000,
        [Description("Citizen CT-S851")] CitizenCts851,
        [Description("Epson TM-T88")] EpsonTmt88,
        [Description("Epson TM-U210PB")] EpsonTmu210Pb,
        [Description("Epson TM-U220D")] EpsonTmu220D,
        [Description("Star Micronics TSP200")] StarMicronicsTsp200,
        [Description("Star Micronics TSP700")] StarMicronicsTsp700,
        [Description("Citizen CT-S2000 (Drawer 2)")] CitizenCts2000Drawer2,
        [Description("Citizen CT-S851 (Drawer 2)")] CitizenCts851Drawer2,
        [Description("Citizen CT-S300")] CitizenCts300,
        [Description("Citizen CT-S300 (Drawer 2)")] CitizenCts300Drawer2,
        [Description("Aures ODP 333")] AuresOdp333
    }
}
