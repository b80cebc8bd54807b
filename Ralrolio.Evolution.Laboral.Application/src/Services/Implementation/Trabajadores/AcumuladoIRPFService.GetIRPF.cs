/*
 * Turns a worker's accumulated IRPF records, each tagged with a month number from 1 to 12, into
 * the twelve monthly percentage labels of a listing row. GetIRPF first gathers each month's IRPF
 * value into a ListadoAcumuladosIRPFTrabajadorDto. It then formats those values onto the matching
 * IRPF-prefixed string properties of the ListadosAcumuladosIRPFTrabajadorDto it is given. The
 * method writes only into that row and keeps no state of its own.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    using Ralrolio.Core.Application;
    using System.Collections.Generic;
    using Dto.Trabajadores;
    using Interfaces.Trabajadores;
    using Domain.Entities.Trabajadores;
    using System.Linq;
    using System.Linq.Expressions;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

    /// <summary>
    /// Represents the <see cref="AcumuladoIRPF" /> service.
    /// </summary>
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        #region Methods
        /// <summary>
        /// Changes elemento in place and returns nothing. acumulados is only read and may be in any
        /// order, because each month is looked up by its Mes value. When the flag is set, the list
        /// must not be null, since the LINQ lookups throw on a null source.
        /// </summary>
        private void GetIRPF(ListadosAcumuladosIRPFTrabajadorDto elemento, IList<AcumuladoIRPF> acumulados, bool ConRetencionIRPFIRPF)
        {
            // When the flag is false, the row's IRPF month fields are left exactly as they were,
            // not cleared.
            if (ConRetencionIRPFIRPF)
            {
                #region Desglose IRPF
                // Each month takes the IRPF of the first record whose Mes matches, so two March
                // records holding 15 and 18 give Marzo 15. A month with no record becomes null,
                // and records with Mes outside 1 to 12 are never read.
                ListadoAcumuladosIRPFTrabajadorDto irpf = new ListadoAcumuladosIRPFTrabajadorDto()
                {
                    Id = 0,
                    Descripcion = ResourceProviderFactory.TranslateLabel("Irpf"),
                    Enero = acumulados.FirstOrDefault(a => a.Mes == 1) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 1).FirstOrDefault().IRPF,
                    Febrero = acumulados.FirstOrDefault(a => a.Mes == 2) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 2).FirstOrDefault().IRPF,
                    Marzo = acumulados.FirstOrDefault(a => a.Mes == 3) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 3).FirstOrDefault().IRPF,
                    Abril = acumulados.FirstOrDefault(a => a.Mes == 4) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 4).FirstOrDefault().IRPF,
                    Mayo = acumulados.FirstOrDefault(a => a.Mes == 5) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 5).FirstOrDefault().IRPF,
                    Junio = acumulados.FirstOrDefault(a => a.Mes == 6) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 6).FirstOrDefault().IRPF,
                    Julio = acumulados.FirstOrDefault(a => a.Mes == 7) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 7).FirstOrDefault().IRPF,
                    Agosto = acumulados.FirstOrDefault(a => a.Mes == 8) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 8).FirstOrDefault().IRPF,
                    Septiembre = acumulados.FirstOrDefault(a => a.Mes == 9) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 9).FirstOrDefault().IRPF,
                    Octubre = acumulados.FirstOrDefault(a => a.Mes == 10) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 10).FirstOrDefault().IRPF,
                    Noviembre = acumulados.FirstOrDefault(a => a.Mes == 11) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 11).FirstOrDefault().IRPF,
                    Diciembre = acumulados.FirstOrDefault(a => a.Mes == 12) == null ? (decimal?)null : acumulados.Where(a => a.Mes == 12).FirstOrDefault().IRPF,
                };
                // A month whose Safe() value equals zero shows an empty string instead of a zero
                // percentage. Any other value shows its Redondear() result followed by a percent
                // sign, so a value that rounds to 15 prints as "15%".
                elemento.IRPFEnero = irpf.Enero.Safe() == 0 ? string.Empty : string.Format($"{irpf.Enero.Safe().Redondear()}%");
                elemento.IRPFFebrero = irpf.Febrero.Safe() == 0 ? string.Empty : string.Format($"{irpf.Febrero.Safe().Redondear()}%");
                elemento.IRPFMarzo = irpf.Marzo.Safe() == 0 ? string.Empty : string.Format($"{irpf.Marzo.Safe().Redondear()}%");
                elemento.IRPFAbril = irpf.Abril.Safe() == 0 ? string.Empty : string.Format($"{irpf.Abril.Safe().Redondear()}%");
                elemento.IRPFMayo = irpf.Mayo.Safe() == 0 ? string.Empty : string.Format($"{irpf.Mayo.Safe().Redondear()}%");
                elemento.IRPFJunio = irpf.Junio.Safe() == 0 ? string.Empty : string.Format($"{irpf.Junio.Safe().Redondear()}%");
                elemento.IRPFJulio = irpf.Julio.Safe() == 0 ? string.Empty : string.Format($"{irpf.Julio.Safe().Redondear()}%");
                elemento.IRPFAgosto = irpf.Agosto.Safe() == 0 ? string.Empty : string.Format($"{irpf.Agosto.Safe().Redondear()}%");
                elemento.IRPFSeptiembre = irpf.Septiembre.Safe() == 0 ? string.Empty : string.Format($"{irpf.Septiembre.Safe().Redondear()}%");
                elemento.IRPFOctubre = irpf.Octubre.Safe() == 0 ? string.Empty : string.Format($"{irpf.Octubre.Safe().Redondear()}%");
                elemento.IRPFNoviembre = irpf.Noviembre.Safe() == 0 ? string.Empty : string.Format($"{irpf.Noviembre.Safe().Redondear()}%");
                // All twelve month labels are overwritten on each call with the flag set,
                // replacing whatever elemento held before.
                elemento.IRPFDiciembre = irpf.Diciembre.Safe() == 0 ? string.Empty : string.Format($"{irpf.Diciembre.Safe().Redondear()}%");
                #endregion
            }
        }
        #endregion
    }
}
