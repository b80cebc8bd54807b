/*
 * Builds a manual arrears calculation for one payroll. It creates a payroll calculation with the
 * AtrasoManual criterion and loads the arrears data into a new Atraso. It records a single arrears
 * concept, then derives the IT and active-period contribution bases and deductions when the
 * payroll has segments. Tax, overtime, employer cost, segments and the social security bonus are
 * filled afterwards. Two helpers return the earlier-salaries regulatory base for CC and CP, or
 * zero when no IT variation is given.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        private void CrearCalculoAtrasoManual(decimal brutoCotizableAtrasosAnterioresCC, decimal brutoCotizableAtrasosAnterioresCP, DatosAtrasoDto datosAtraso, AtrasoDto atraso, Nomina nomina,
            IList<Tramo> tramosBonus, IList<Tramo> tramosLiquidacionComplementaria, IList<Tramo> tramosAtrasosAnteriores)
        {
            // The many false and null arguments plus CriterioDeCalculoEnum.AtrasoManual shape this
            // calculation, whose day counts DiasBajaCotizadosIT and DiasCotizadosAlta are read
            // later.
            CalculoNominaBase calculo = CalculoNominasService.CrearCalculoNomina(
                nomina.Trabajador, nomina.FechaInicio, nomina.FechaFin, nomina.Ficha, nomina.Ficha.DatosIdentificacion.CentroTrabajo, false, false, false, null, false,
                false, false, null, null, null, CriterioDeCalculoEnum.AtrasoManual);
            calculo.GenerarNomina(false);

            // rellenamos el calculo
            atraso.Calculo = new Atraso();
            // Filled here to populate the arrears amounts used below, and again further down once
            // the derived bases and deductions are set.
            RellenarDatosCalculo(datosAtraso, atraso, nomina);

            // Sums the five arrears components; for example 100 + 20 + 10 + 5 + 15 gives 150, used
            // as both amount arguments of the concept with quantity 1.
            decimal importe = atraso.BrutoCotizableAtraso + atraso.HorasExtraAtraso + atraso.HorasExtraEstructuralesAtraso + atraso.BrutoNoCotizableAtraso + atraso.RetribucionEspecieAtraso;

            Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Concepto codigo8000 = NominasFactory.CrearConceptoSalarialNomina(((int)ConceptosNominaEnum.Atrasos).ToString(),
                ConceptosNominaEnum.Atrasos.ToString(), 1, importe, importe, 0, false, false);
            // Replaces any concept list with one holding only this arrears concept.
            atraso.Calculo.Conceptos = new List<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Concepto>();
            atraso.Calculo.Conceptos.Add(codigo8000);

            if (nomina != null)
            {
                if (nomina.Tramos != null &&
                    nomina.Tramos.Count > 0)
                {
                    // The IT base is kept only when this returns true or the computed base is
                    // zero; otherwise BCCIT and BCPIT are forced to 0.
                    bool existenAtrasosAnteriores = AplicaCalculoBaseIT(datosAtraso, nomina, tramosAtrasosAnteriores, calculo);
                    decimal bcc = GetBCCIT(calculo, nomina, datosAtraso);

                    if (existenAtrasosAnteriores || bcc == 0)
                    {
                        decimal bccItAtrasoRevisionAnterior = GetBCCITAtrasoRevisionAnterior(datosAtraso, atraso);
                        // Subtracts what an earlier revision already counted and clamps at zero,
                        // so 300 minus 350 gives 0, not -50.
                        atraso.BCCIT = bcc - bccItAtrasoRevisionAnterior;
                        atraso.BCCIT = atraso.BCCIT < 0 ? 0 : atraso.BCCIT;
                    }
                    else
                        atraso.BCCIT = 0;

                    decimal bcp = GetBCPIT(calculo, nomina, datosAtraso);

                    if (existenAtrasosAnteriores || bcp == 0)
                    {
                        decimal bcpItAtrasoRevisionAnterior = GetBCPITAtrasoRevisionAnterior(datosAtraso, atraso);
                        // Same subtraction and zero clamp as for BCCIT, on the CP base.
                        atraso.BCPIT = bcp - bcpItAtrasoRevisionAnterior;
                        atraso.BCPIT = atraso.BCPIT < 0 ? 0 : atraso.BCPIT;
                    }
                    else
                        atraso.BCPIT = 0;

                    decimal bccAlta = atraso.BrutoCotizableAtraso;

                    // The split applies only when both day counts are positive; otherwise the
                    // whole BrutoCotizableAtraso is the active base.
                    if (calculo.DiasBajaCotizadosIT > 0 &&
                        calculo.DiasCotizadosAlta > 0)
                    {
                        // Prorates by active days. For example 900 with 20 active and 10 IT days
                        // gives 900 × 20 / 30 = 600, rounded; it gives 0 when BCCIT is at least
                        // the arrears amount.
                        if (atraso.BrutoCotizableAtraso - atraso.BCCIT > 0)
                            bccAlta = (atraso.BrutoCotizableAtraso * calculo.DiasCotizadosAlta / (calculo.DiasCotizadosAlta + calculo.DiasBajaCotizadosIT)).Redondear();
                        else
                            bccAlta = 0;
                    }

                    // The CC base adds the prorrata amount, and the CP base also adds both
                    // overtime amounts, each capped with the earlier arrears for its contingency.
                    atraso.BCCAlta = GetBCCAlta(calculo, bccAlta + atraso.ImporteProrrataAtraso, brutoCotizableAtrasosAnterioresCC);
                    atraso.BCPAlta = GetBCPAlta(calculo, bccAlta + atraso.ImporteProrrataAtraso +
                        atraso.HorasExtraAtraso + atraso.HorasExtraEstructuralesAtraso, brutoCotizableAtrasosAnterioresCP);

                    // Its part above the maximum base, for the solidarity lines GetDtoCC adds.
                    atraso.BrutoCotizableAtrasosAnterioresCC = brutoCotizableAtrasosAnterioresCC;
                    // Runs after the earlier CC arrears are stored and before GetDtoCC, which
                    // reads the solidarity figures.
                    CalcularCotizacionAdicionalSolidaridad(atraso, calculo);
                    atraso.DtoCC = GetDtoCC(nomina, atraso, calculo);
                    atraso.DtoCP = GetDtoCP(nomina, atraso, calculo);
                }

                // These run whether or not the payroll has segments, so the IT and active bases
                // may keep whatever values they already held.
                atraso.IRPFDinerario = GetIRPFDinerario(nomina, atraso);
                atraso.DtoHorasExtra = GetDtoHorasExtra(nomina, atraso);
                atraso.DtoHorasExtraEstructurales = GetDtoHorasExtraEstructurales(nomina, atraso);
                atraso.DtoIRPFDinerario = GetDtoIRPFDinerario(datosAtraso, atraso);
                atraso.DtoIRPFEspecie = GetDtoIRPFEspecie(nomina, datosAtraso, atraso);

                atraso.CosteEmpresaSegSocial = GetCosteEmpresaSegSocial(nomina, atraso);
                RellenarDatosCalculo(datosAtraso, atraso, nomina);
                GenerarTramos(atraso.Calculo, datosAtraso, nomina, calculo);

                // Computed last, after segments are generated from the finished arrears data.
                atraso.BonificacionSegSocial = GetBonificacionSegSocial(calculo, nomina, atraso, true);
            }

            // Runs once the concepts and segments are in place.
            atraso.Calculo.Actualizar();
        }

        /// <summary>
        /// Returns 0 when there is no IT variation; otherwise it uses the leave start date and the
        /// month count from GetNumMesesAnterioresIT to get the CC base from earlier salaries.
        /// </summary>
        private decimal GetBaseReguladoraAtrasosAnterioresCCIT(CalculoNominaBase calculo, DatosAtrasoDto datosAtraso, VariacionPeriodoIT variacion)
        {
            decimal baseReguladoraSueldosAnteriores = 0;

            if (variacion != null)
            {
                int numMesesAnteriores = GetNumMesesAnterioresIT(calculo);
                baseReguladoraSueldosAnteriores = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(variacion.FechaBaja, numMesesAnteriores, calculo.Ficha, calculo.Trabajador, datosAtraso);
            }

            return baseReguladoraSueldosAnteriores;
        }

        /// <summary>
        /// Mirrors the CC helper but returns the CP base from earlier salaries, again 0 without a
        /// variation.
        /// </summary>
        private decimal GetBaseReguladoraAtrasosAnterioresCPIT(CalculoNominaBase calculo, DatosAtrasoDto datosAtraso, VariacionPeriodoIT variacion)
        {
            decimal baseReguladoraSueldosAnteriores = 0;

            if (variacion != null)
            {
                int numMesesAnteriores = GetNumMesesAnterioresIT(calculo);
                baseReguladoraSueldosAnteriores = ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(variacion.FechaBaja, numMesesAnteriores, calculo.Ficha, calculo.Trabajador, datosAtraso);
            }

            return baseReguladoraSueldosAnteriores;
        }
    }
}
