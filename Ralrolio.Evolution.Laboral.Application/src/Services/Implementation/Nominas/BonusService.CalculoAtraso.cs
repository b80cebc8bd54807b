/*
 * Works out the arrears that a bonus settlement adds to one earlier payslip period. CalcularAtraso
 * loads the worker's stretches that overlap that period and splits them into arrears and
 * complementary-settlement ones. It hands them to CrearCalculoAtraso, which simulates the original
 * payroll and totals the contribution bases already used in the period. It then fills the arrears
 * in order: its single salary concept, the IT and active bases net of earlier bonus revisions,
 * deductions, income tax, company cost and finally the stretches from GenerarTramos. The AtrasoDto
 * passed in is filled in place and returned.
 */
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        /// <summary>
        /// Fills atraso and its new Calculo for one original payslip. The simulated payroll in
        /// calculo feeds the base, deduction and stretch helpers, and the caps use the period's
        /// already contributed bases, so the steps below keep their order: bases, solidarity,
        /// deductions, tax, cost, data, stretches, rebate, then Actualizar.
        /// </summary>
        private void CrearCalculoAtraso(BonusDto bonus, AtrasoDto atraso, Nomina nominaOriginal, IList<Tramo> tramosAtrasos, IList<Tramo> tramosLiquidacionComplementaria, IList<Nomina> nominas)
        {
            // Rebuilds the original period's payroll with the three flags off, as a simulation for
            // the helpers below; nothing in this method saves it.
            var calculo = CalculoNominasService.CrearCalculoNomina(nominaOriginal.Trabajador, nominaOriginal.FechaInicio,
                                                                   nominaOriginal.FechaFin, nominaOriginal.Ficha, nominaOriginal.Ficha.DatosIdentificacion.CentroTrabajo, false, false, false);
            // Must be generated before GetBCCIT, GetBCPIT and the other helpers read calculo.
            calculo.GenerarNomina(false);
            // The worker's payslips of the original's own period: the monthly maximum base is compared with one month.
            var nominasEjercicioActual = nominas.Where(x => x.Trabajador.Id == bonus.Trabajador.Id && x.FechaInicio <= nominaOriginal.FechaFin && x.FechaFin >= nominaOriginal.FechaInicio).ToList();
            // Arrears already stored for this exact period, with both dates equal, in the exercise
            // of the compensation start year; a stretch that only overlaps the period is left out.
            var atrasosEjercicioActual = RepositoryFactory.GetAll<DatosAtraso>()
                                                  .Where(x => x.Trabajador.Id == bonus.Trabajador.Id && x.Ejercicio == bonus.FechaCompensacionDesde.Year)
                                                  .SelectMany(x => x.Atrasos)
                                                  .Where(x => x.FechaInicio == nominaOriginal.FechaInicio && x.FechaFin == nominaOriginal.FechaFin)
                                                  .ToList();
            // Arrears of every other bonus of the worker in that year for the same exact period,
            // later revisions included, since only this bonus's own Id is excluded; the revision
            // helpers below take only lower numbers.
            var atrasosNominaOriginal = RepositoryFactory.GetAll<Bonus>()
                                                  .Where(x => x.Trabajador.Id == bonus.Trabajador.Id && x.PeriodoDevengo.Year == bonus.FechaCompensacionDesde.Year && x.Id != bonus.Id)
                                                  .SelectMany(x => x.Atrasos)
                                                  .Where(x => x.FechaInicio == nominaOriginal.FechaInicio && x.FechaFin == nominaOriginal.FechaFin)
                                                  .ToList();
            // The period's common-contingency base already contributed: its payrolls, stored arrears, other
            // bonuses' arrears for this period (by what they stored as contributing, not by their lines) and this
            // settlement's arrears stretches. GetBCCAlta caps the new base against this figure.
            var importeContingenciasComunes = GetImporteBrutoContingenciasComunes(nominasEjercicioActual) + GetImporteCotizadoContingenciasComunes(atrasosEjercicioActual.Concat(atrasosNominaOriginal)) +
                                              tramosLiquidacionComplementaria.Where(x => x.TipoTramo == TipoTramoEnum.Atrasos).Sum(x => x.BCC).Safe();
            // A negative total, such as -50, is treated as 0 before it is used as the cap figure.
            importeContingenciasComunes = importeContingenciasComunes > 0 ? importeContingenciasComunes : 0;
            // Same build-up for the professional-contingency base, floored at zero
            // below.
            var importeContingenciasProfesionales = GetImporteBrutoContingenciasProfesionales(nominasEjercicioActual) + GetImporteCotizadoContingenciasProfesionales(atrasosEjercicioActual.Concat(atrasosNominaOriginal)) +
                                                     tramosLiquidacionComplementaria.Where(x => x.TipoTramo == TipoTramoEnum.Atrasos).Sum(x => x.BCP).Safe();
            importeContingenciasProfesionales = importeContingenciasProfesionales > 0 ? importeContingenciasProfesionales : 0;
            // A new Atraso replaces any earlier calculation on the DTO, so a rerun starts from an
            // empty concept list.
            atraso.Calculo = new Atraso();
            var bruto = atraso.BrutoCotizableAtraso;
            var concepto = (Concepto)null;
            // Without a bonus concept, the arrears is booked under the generic Bonus code, using
            // the enum's number as code and its name as description.
            if (bonus.Concepto == null)
                concepto = NominasFactory.CrearConceptoSalarialNomina(((int)ConceptosNominaEnum.Bonus).ToString(),
                                                                      ((ConceptosNominaEnum)ConceptosNominaEnum.Bonus).ToString(),
                                                                      1, bruto, 
                                                                      bruto, 0, false, false);
            else
            {
                // With a concept, the collective agreement on the original payslip's file is
                // searched by code. Its own code and description win, and the bonus concept is
                // used as given only when the agreement lacks that code.
                var conceptoConvenio = ((Convenio)((Sueldo)nominaOriginal).Ficha.DatosIdentificacion.ConvenioColectivo).ConceptosSalariales.FirstOrDefault(x => x.Codigo == bonus.Concepto.Codigo);
                if (conceptoConvenio != null)
                    concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoConvenio.Codigo.ToString(), conceptoConvenio.Descripcion,
                                                                          1, bruto, bruto, 0, false, false);
                else
                    concepto = NominasFactory.CrearConceptoSalarialNomina(bonus.Concepto.Codigo.ToString(), bonus.Concepto.Descripcion, 1, bruto, bruto, 0, false, false);
            }

            // The arrears carries exactly one concept, built from the whole taxable gross.
            atraso.Calculo.Conceptos = new List<Concepto>();
            atraso.Calculo.Conceptos.Add(concepto);


            if (nominaOriginal != null)
            {
                // Bases, solidarity and Social Security deductions are computed only when the
                // original payslip has stretches; otherwise those DTO fields are left as they
                // were, while tax, cost and stretches below still run.
                if (((Sueldo)nominaOriginal).Tramos != null && ((Sueldo)nominaOriginal).Tramos.Count() > 0)
                {
                    var aplicaCalculoBaseIT = AplicaCalculoBaseIT(bonus, nominaOriginal, tramosAtrasos, calculo);
                    var bccit = GetBCCIT(calculo, nominaOriginal, bonus);

                    // Outside these two cases the arrears gets no common IT base at all.
                    if (aplicaCalculoBaseIT || bccit == 0)
                    {
                        var bccitAtrasoRevisionAnterior = GetBCCITAtrasoRevisionAnterior(bonus, atraso);
                        // Only the part not already given to earlier revisions with the same
                        // period start counts: 300 simulated minus 120 earlier gives 180, while
                        // 350 earlier would give -50, floored to 0.
                        atraso.BCCIT = bccit - bccitAtrasoRevisionAnterior;
                        atraso.BCCIT = atraso.BCCIT < 0 ? 0 : atraso.BCCIT;
                    }
                    else
                        atraso.BCCIT = 0;

                    var bcpit = GetBCPIT(calculo, nominaOriginal, bonus);

                    // Same rule and floor as the common IT base, applied to the professional one.
                    if (aplicaCalculoBaseIT || bcpit == 0)
                    {
                        var bcpitAtrasoRevisionAnterior = GetBCPITAtrasoRevisionAnterior(bonus, atraso);
                        atraso.BCPIT = bcpit - bcpitAtrasoRevisionAnterior;
                        atraso.BCPIT = atraso.BCPIT < 0 ? 0 : atraso.BCPIT;

                    }
                    else
                        atraso.BCPIT = 0;

                    // The active bases receive the gross left after the IT share and are capped
                    // against the period's contributed total. For example, 1000 gross with 180 IT
                    // passes 820. Both IT bases must therefore be set first.
                    atraso.BCCAlta = GetBCCAlta(calculo, bruto - atraso.BCCIT, importeContingenciasComunes);
                    atraso.BCPAlta = GetBCPAlta(calculo, bruto - atraso.BCPIT, importeContingenciasProfesionales);
                    // Its part above the maximum base, for the solidarity lines GetDtoCC adds.
                    atraso.BrutoCotizableAtrasosAnterioresCC = importeContingenciasComunes;
                    // Sits after the bases and the previous-base figure are set and before either
                    // deduction is computed.
                    CalcularCotizacionAdicionalSolidaridad(atraso, calculo);
                    atraso.DtoCC = GetDtoCC(nominaOriginal, atraso, calculo);
                    atraso.DtoCP = GetDtoCP(nominaOriginal, atraso, calculo);
                }
                // The whole taxable gross counts as cash income for withholding, with no IT or cap
                // split.
                atraso.IRPFDinerario = atraso.BrutoCotizableAtraso;
                atraso.DtoIRPFDinerario = GetDtoIRPFDinerario(bonus, atraso);
                atraso.CosteEmpresaSegSocial = GetCosteEmpresaSegSocial(nominaOriginal, atraso);
                RellenarDatosCalculo(bonus, atraso, nominaOriginal);
                // Stretches are built from the finished calculation, after every base above; the
                // Social Security rebate is taken only after them.
                GenerarTramos(atraso.Calculo, bonus, nominaOriginal, calculo);
                atraso.BonificacionSegSocial = GetBonificacionSegSocial(nominaOriginal, atraso);
            }
            // Called on every path, including when there is no original payslip.
            atraso.Calculo.Actualizar();
        }

        /// <summary>
        /// Calcula el atraso del bonus sobre la nómina original del periodo, con los tramos ya
        /// liquidados en atrasos y en liquidaciones complementarias de ese periodo.
        /// </summary>
        private AtrasoDto CalcularAtraso(BonusDto bonus, AtrasoDto atraso, Nomina nominaOriginal, IList<Nomina> nominas)
        {
            // Any stretch of the worker that overlaps the arrears dates, even partly, is loaded;
            // the two filters below keep only the arrears and complementary kinds.
            var tramos = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == bonus.Trabajador.Id && x.FechaInicio <= atraso.FechaFin && x.FechaFin >= atraso.FechaInicio).ToList();
            var tramosAtrasos = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.Atrasos).ToList();
            var tramosLiquidacionComplementaria = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.Complementaria).ToList();
            CrearCalculoAtraso(bonus, atraso, nominaOriginal, tramosAtrasos, tramosLiquidacionComplementaria, nominas);
            return atraso;
        }

        /// <summary>
        /// Obtiene el valor del BCC IT de los bonus anteriores (de menor número) del mismo trabajador y ejercicio.
        /// </summary>
        private decimal GetBCCITAtrasoRevisionAnterior(BonusDto bonus, AtrasoDto atraso)
        {
            // Matches by period start date only and by PeriodoDevengo year, not by the
            // compensation year the totals above use. The nullable cast lets an empty match sum to
            // null, which Safe then handles.
            return RepositoryFactory.GetAll<Bonus>()
                                    .Where(x => x.Numero < bonus.Numero && x.PeriodoDevengo.Year == bonus.PeriodoDevengo.Year && x.Trabajador.Id == bonus.Trabajador.Id)
                                    .SelectMany(x => x.Atrasos)
                                    .Where(x => x.FechaInicio == atraso.FechaInicio)
                                    .Sum(x => (decimal?)x.BCCIncapacidadTemporal)
                                    .Safe();
        }

        /// <summary>
        /// Obtiene el valor del BCP IT de los bonus anteriores (de menor número) del mismo trabajador y ejercicio.
        /// </summary>
        private decimal GetBCPITAtrasoRevisionAnterior(BonusDto bonus, AtrasoDto atraso)
        {
            // Same query as the common IT helper, summing the professional IT base instead.
            return RepositoryFactory.GetAll<Bonus>()
                                    .Where(x => x.Numero < bonus.Numero && x.PeriodoDevengo.Year == bonus.PeriodoDevengo.Year && x.Trabajador.Id == bonus.Trabajador.Id)
                                    .SelectMany(x => x.Atrasos)
                                    .Where(x => x.FechaInicio == atraso.FechaInicio)
                                    .Sum(x => (decimal?)x.BCPIncapacidadTemporal)
                                    .Safe();
        }

        /// <summary>
        /// Genera los tramos del atraso: cada tramo de la nómina original se copia con su parte de
        /// las bases del atraso, repartidas por días cotizados (las de alta entre los tramos de alta,
        /// las de IT entre los demás tramos cotizados).
        /// </summary>
        private void GenerarTramos(Atraso calculo, BonusDto bonus, Nomina nomina, CalculoNominaBase calculoSimulado)
        {
            // Cleared first, so an arrears with no bases ends with null stretches rather than ones
            // left from an earlier run.
            calculo.Tramos = null;
            if (TieneBases(calculo))
            {
                calculo.Tramos = new List<Tramo>();
                // With bases but no original stretches, the list stays empty rather than null.
                if (nomina != null && nomina.Tramos != null)
                {
                    // Runs before the day totals are summed and the stretches copied, so whatever
                    // it changes in nomina.Tramos shows in both.
                    RomperTramoEnfermedadINSS(nomina, calculoSimulado);

                    // Days form two pools: Alta stretches share the active bases, and every other
                    // type shares the IT bases.
                    var diasAlta = nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.Alta).Sum(x => x.DiasCotizados).Safe();
                    var diasIT = nomina.Tramos.Where(x => x.TipoTramo != TipoTramoEnum.Alta).Sum(x => x.DiasCotizados).Safe();

                    foreach (var tramoNP in nomina.Tramos)
                    {
                        var tramo = Domain.Factories.Tramos.TramosFactory.CrearTramo();
                        tramo.TipoTramo = tramoNP.TipoTramo;
                        tramo.TipoLiquidacion = TipoLiquidacionEnum.Atrasos;
                        tramo.Dias = tramoNP.Dias;
                        tramo.DiasCotizados = tramoNP.DiasCotizados;
                        tramo.TipoTramoParcial = tramoNP.TipoTramoParcial;
                        tramo.DiasCotizadosParcial = tramoNP.DiasCotizadosParcial;
                        tramo.DiasCotizadosParcialTrabajado = tramoNP.DiasCotizadosParcialTrabajado;
                        tramo.FechaInicio = tramoNP.FechaInicio;
                        tramo.FechaFin = tramoNP.FechaFin;
                        // Each copy carries the bonus accrual month, from the start of
                        // PeriodoDevengo's day to the end of its month, while its own dates stay
                        // those of the original stretch.
                        tramo.InicioPeriodoDevengo = bonus.PeriodoDevengo.StartOfDay();
                        tramo.FinPeriodoDevengo = bonus.PeriodoDevengo.EndOfMonth();
                        tramo.Trabajador = tramoNP.Trabajador;
                        // Links the copy to the arrears calculation it belongs to.
                        tramo.WithSueldo(calculo);
                        tramo.Horas = tramoNP.Horas;
                        tramo.HorasTiempoParcial = tramoNP.HorasTiempoParcial;
                        tramo.PorcentajeTrabajado = tramoNP.PorcentajeTrabajado;
                        tramo.FechaControl = bonus.FechaControl;
                        tramo.Motivo = bonus.Motivo;

                        if (tramoNP.TipoTramo == TipoTramoEnum.Alta)
                        {
                            // Each share is proportional to cotized days: BCCEnAlta 900 over 30
                            // days gives 300 to a 10-day stretch. Each share is rounded on its
                            // own, so the shares may differ from the total by cents, and zero days
                            // give 0 instead of a division.
                            tramo.BCC = (diasAlta > 0 ? (calculo.BCCEnAlta / diasAlta * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                            tramo.BCP = (diasAlta > 0 ? (calculo.BCPEnAlta / diasAlta * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                        }
                        else
                        {
                            // Non-Alta stretches split the IT bases held in DatosCalculoNomina,
                            // not the active ones.
                            tramo.BCC = (diasIT > 0 ? (calculo.DatosCalculoNomina.BCCIncapacidadTemporal / diasIT * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                            tramo.BCP = (diasIT > 0 ? (calculo.DatosCalculoNomina.BCPIncapacidadTemporal / diasIT * tramoNP.DiasCotizados).Safe().Redondear() : 0);
                        }

                        // Copies that fail TieneSoloBases are dropped, so the list can end up
                        // shorter than the original stretches.
                        if (tramo.TieneSoloBases())
                            calculo.Tramos.Add(tramo);
                    }
                }
            }
        }
    }
}
