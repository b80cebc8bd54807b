/*
 * Computes the automatic back pay for one original payslip by comparing it with a simulated
 * recalculation for the same worker. It loads earlier back-pay records and bonus back pay that
 * match the payslip's exact period, plus the worker's L00 tranches that overlap it. From these it
 * derives prorrata, contributable-base and overtime deltas, each clamped at zero. When earlier
 * back pay is being deducted, its amounts are subtracted from the deltas and added to the
 * already-contributed bases. The deltas go into a new DTO, which CrearCalculoAtrasoAutomatico then
 * completes.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService, ITransientDependency
    {
        private AtrasoDto CalcularAtrasoAutomatico(CalculoNominaBase calculoSimulado, IList<Nomina> nominasOriginales, Nomina nominaOriginal, DatosAtrasoDto datosAtrasoDto, bool descontarAtrasosAnteriores, bool tratarImportesNegativos)
        {
            // The search covers other back-pay records of the same worker and year, excluding the
            // one being calculated by Id. Only back-pay lines whose start and end dates equal the
            // payslip's exactly are kept.
            var atrasosPendientesDeNominaModificada = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == datosAtrasoDto.Trabajador.Id && x.Ejercicio == datosAtrasoDto.Ejercicio && x.Id != datosAtrasoDto.Id)
                                                                       .SelectMany(x => x.Atrasos)
                                                                       .Where(x => x.FechaInicio == nominaOriginal.FechaInicio && x.FechaFin == nominaOriginal.FechaFin)
                                                                       .ToList();

            var tramosAtrasos = atrasosPendientesDeNominaModificada.SelectMany(x => x.Tramos).ToList();

            // Bonus records are matched by comparing the year of their accrual period with the
            // exercise, then filtered to the same exact period.
            var bonusAtrasoPendientesDeNominaModificada = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == datosAtrasoDto.Trabajador.Id && x.PeriodoDevengo.Year == datosAtrasoDto.Ejercicio)
                                                                           .SelectMany(x => x.Atrasos)
                                                                           .Where(x => x.FechaInicio == nominaOriginal.FechaInicio && x.FechaFin == nominaOriginal.FechaFin)
                                                                           .ToList();


            // The overlap test is inclusive, so a tranche ending on the payslip's first day still
            // counts. The ANT tranches among these feed the contributed bases below, and the whole
            // list is passed on at the end.
            var tramosOriginales = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == datosAtrasoDto.Trabajador.Id && x.FechaInicio <= nominaOriginal.FechaFin && x.FechaFin >= nominaOriginal.FechaInicio && (int)x.TipoLiquidacion == (int)TipoLiquidacionEnum.L00).ToList();

            var conceptosSalariales = GetConceptosSalarialNominaAtraso(calculoSimulado, nominaOriginal, tratarImportesNegativos);

            DescontarConceptosAtrasosAnteriores(descontarAtrasosAnteriores, atrasosPendientesDeNominaModificada, conceptosSalariales);


            // The devengo of concepts coded 131 to 137 is summed into one amount that both
            // gross-base helpers receive.
            var importeDevengadoCompl = conceptosSalariales.Where(x => x.Codigo == "131"
                                                                       || x.Codigo == "132"
                                                                       || x.Codigo == "133"
                                                                       || x.Codigo == "134"
                                                                       || x.Codigo == "135"
                                                                       || x.Codigo == "136"
                                                                       || x.Codigo == "137").Sum(x => x.Devengo);

            // Example: a simulated prorrata of 300, an original of 250 and earlier back pay of 20
            // give 30. With earlier back pay of 60 the result is -10, which the next line clamps
            // to 0.
            var importeProrrataDelta = calculoSimulado.CalculoPagasExtra.ImporteProrrata - nominaOriginal.ImporteProrrata - ((descontarAtrasosAnteriores && atrasosPendientesDeNominaModificada.Count > 0) ? atrasosPendientesDeNominaModificada.Sum(x => x.ImporteProrrataAtraso) : 0);
            importeProrrataDelta = importeProrrataDelta > 0 ? importeProrrataDelta : 0;
            // Both gross back-pay bases are computed from the clamped prorrata delta and are then
            // clamped themselves, so they are never negative.
            var brutoAtrasoCC = GetBrutoCotizableAtrasoCC(calculoSimulado, conceptosSalariales, importeDevengadoCompl, importeProrrataDelta);
            brutoAtrasoCC = brutoAtrasoCC > 0 ? brutoAtrasoCC : 0;
            var brutoAtrasoCP = GetBrutoCotizableAtrasoCP(calculoSimulado, conceptosSalariales, importeDevengadoCompl, importeProrrataDelta);
            brutoAtrasoCP = brutoAtrasoCP > 0 ? brutoAtrasoCP : 0;


            // The already-contributed common-risk base adds the original payslips, the bonus back
            // pay for the same period and the ANT tranches. Earlier back-pay records are added only
            // when they are being deducted. Back pay counts by what it stored as contributing, not by
            // its lines. The sum is clamped to 0 on the next line.
            var brutoCC = GetImporteBrutoContingenciasComunes(nominasOriginales) + GetImporteCotizadoContingenciasComunes(bonusAtrasoPendientesDeNominaModificada) + (descontarAtrasosAnteriores ? GetImporteCotizadoContingenciasComunes(atrasosPendientesDeNominaModificada) : 0) + tramosOriginales.Where(x => x.TipoTramo == TipoTramoEnum.ANT).Sum(x => x.BCC).Safe();
            brutoCC = brutoCC > 0 ? brutoCC : 0;
            // The same sum is made for professional contingencies, using BCP instead of BCC.
            var brutoCP = GetImporteBrutoContingenciasProfesionales(nominasOriginales) + GetImporteCotizadoContingenciasProfesionales(bonusAtrasoPendientesDeNominaModificada) + (descontarAtrasosAnteriores ? GetImporteCotizadoContingenciasProfesionales(atrasosPendientesDeNominaModificada) : 0) + tramosOriginales.Where(x => x.TipoTramo == TipoTramoEnum.ANT).Sum(x => x.BCP).Safe();
            brutoCP = brutoCP > 0 ? brutoCP : 0;


            // The cast requires the original payslip to be a Sueldo; any other Nomina type throws
            // InvalidCastException here. Normal and structural overtime bases are each reduced and
            // clamped the same way as the prorrata.
            var horasExtraNormalesDelta = calculoSimulado.BaseHorasExtraNormales - ((Sueldo)nominaOriginal).DatosCalculoNomina.BaseHorasExtraNormales - ((descontarAtrasosAnteriores && atrasosPendientesDeNominaModificada.Count > 0) ? atrasosPendientesDeNominaModificada.Sum(x => x.HorasExtraAtraso) : 0);
            horasExtraNormalesDelta = horasExtraNormalesDelta > 0 ? horasExtraNormalesDelta : 0;
            var horasExtraDelta = calculoSimulado.BaseHorasExtraEstructurales - ((Sueldo)nominaOriginal).DatosCalculoNomina.BaseHorasExtraEstructurales - ((descontarAtrasosAnteriores && atrasosPendientesDeNominaModificada.Count > 0) ? atrasosPendientesDeNominaModificada.Sum(x => x.HorasExtraEstructuralesAtraso) : 0);
            horasExtraDelta = horasExtraDelta > 0 ? horasExtraDelta : 0;

            // The CC and CP amounts stored here exclude the prorrata delta, which is passed
            // separately. For example, a base of 500 with a delta of 30 stores 470.
            var atrasoAutomatico = CreateAtrasoAutomaticoDto(nominaOriginal, datosAtrasoDto, importeProrrataDelta, brutoAtrasoCC - importeProrrataDelta, brutoAtrasoCP - importeProrrataDelta, horasExtraNormalesDelta, horasExtraDelta);
            // The last argument repeats the deduction condition used for the deltas, so the
            // calculation knows whether earlier back pay was netted.
            CrearCalculoAtrasoAutomatico(brutoAtrasoCC, brutoAtrasoCP, brutoCC, brutoCP, calculoSimulado, datosAtrasoDto, atrasoAutomatico, nominaOriginal, bonusAtrasoPendientesDeNominaModificada, tramosOriginales, tramosAtrasos, conceptosSalariales,
                descontarAtrasosAnteriores && atrasosPendientesDeNominaModificada.Count > 0);

            return atrasoAutomatico;
        }
    }
}
