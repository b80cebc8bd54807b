/*
 * Private helpers that work out a salary arrear's deductions, employer Social Security cost and
 * bonuses. Most of them read a rate from the paid payslip (nomina) or the worker file, apply it to
 * an amount carried on the AtrasoDto, round the result, and append a matching line to the arrear's
 * Sueldo calculation. Each returns its amount so the caller can add it up. They share one piece of
 * state: the lists on ((Sueldo)atraso.Calculo). Each helper writes to them, so atraso.Calculo must
 * be a Sueldo, or the casts throw. The employer-cost helper handles automatic arrears, which come
 * with a recalculated payslip, differently from manual ones. The bonus helper can rewrite the
 * calculation object's worker concepts before it recomputes the bonuses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Implementación del servicio de Datos de Atraso
    /// </summary>
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
#region Métodos privados

        /// <summary>
        /// Obtiene las Horas Extra Estructurales
        /// </summary>
        /// <param name="nomina">Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina</param>
        /// <param name="atraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.AtrasoDto</param>
        /// <returns>System.Decimal</returns>
        private decimal GetDtoHorasExtraEstructurales(Nomina nomina, AtrasoDto atraso)
        {
            // Stays 0 when the payslip has no structural overtime deduction concept; in that case
            // nothing is appended to the arrear and 0 is returned.
            decimal dtoHorasExtraEstructurales = 0;
            // Payslip codes are strings, so the enum value is turned into invariant-culture text
            // before comparing; if the code appears more than once, only the first match is used.
            ConceptoSalarialNomina conceptoHorasExtraEstructurales = nomina.ConceptosSalariales.Where(x => x.Codigo == ((int) ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (conceptoHorasExtraEstructurales != null)
            {
                // The concept's Cantidad is used as a percentage of the arrear's structural
                // overtime amount. For example, 200.00 at 4.70 gives 200 * 4.70 / 100 = 9.40 after
                // rounding.
                dtoHorasExtraEstructurales = DecimalExtensions.Redondear(atraso.HorasExtraEstructuralesAtraso * conceptoHorasExtraEstructurales.Cantidad / 100);

                // The line keeps the payslip concept's code, description and percentage, uses the
                // arrear amount as its base and the computed deduction as its amount, so the
                // arrear shows the same rate as the paid payslip.
                var concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoHorasExtraEstructurales.Codigo, conceptoHorasExtraEstructurales.Descripcion, conceptoHorasExtraEstructurales.Cantidad, atraso.HorasExtraEstructuralesAtraso, 0, dtoHorasExtraEstructurales, true, true);
                var conceptoDto = concepto.ProjectedAs<ConceptoSalarialNominaDto>(TypeAdapter);

                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);
            }

            // Only the amount is returned; the line has already been appended to the arrear's
            // concepts.
            return dtoHorasExtraEstructurales;
        }

        /// <summary>
        /// Obtiene la retención de IRPF sobre el importe dinerario del atraso
        /// </summary>
        /// <param name="datosAtraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.DatosAtrasoDto</param>
        /// <param name="atraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.AtrasoDto</param>
        /// <returns>System.Decimal</returns>
        private decimal GetDtoIRPFDinerario(DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
            decimal dtoIrpfDinerario = 0;

            // Stays 0 when the current-year option is chosen but no Ficha is set. The deduction is
            // then 0, yet the IRPF line is still appended with a 0 rate.
            decimal porcentaje = 0;
            // Any option other than the current-year one falls into the else branch and uses the
            // fixed 15.
            if (datosAtraso.PorcentajeIRPFAplicar == PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual)
            {
                if (datosAtraso.Ficha != null)
                {
                    // Loads the worker file through the repository by its id, so the applied rate
                    // is read from the stored entity rather than from the DTO.
                    var ficha = RepositoryFactory.GetById<Ficha>(datosAtraso.Ficha.Id);
                    porcentaje = ficha.DatosIrpf.PorcentajeAplicado;
                }
            }
            else
            {
                porcentaje = 15;
            }
            // For example, IRPFDinerario 1,000.00 at 15 gives 150.00.
            dtoIrpfDinerario = DecimalExtensions.Redondear(atraso.IRPFDinerario * porcentaje / 100);

            // Code and description come from the calculated-concepts master rather than from the
            // payslip, so the line is built even when the payslip carries no IRPF concept.
            var conceptoSalarial = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFTrabajador);

            // The recorded rate is the one actually applied: the file's rate, 15, or 0 when the
            // file is missing. The last flag is false, unlike the structural overtime line.
            var concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, porcentaje, atraso.IRPFDinerario, 0, dtoIrpfDinerario, true, false);
            var conceptoDto = concepto.ProjectedAs<ConceptoSalarialNominaDto>(TypeAdapter);

            ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

            return dtoIrpfDinerario;
        }

        /// <summary>
        /// Obtiene la retención de IRPF sobre la retribución en especie del atraso
        /// </summary>
        /// <param name="nomina">Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina</param>
        /// <param name="datosAtraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.DatosAtrasoDto</param>
        /// <param name="atraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.AtrasoDto</param>
        /// <returns>System.Decimal</returns>
        private decimal GetDtoIRPFEspecie(Nomina nomina, DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
            // Stays 0 when the payslip lacks the IRPF concept under the current-year option.
            decimal dtoIrpfEspecie = 0;
            decimal porcentaje = 0;

            // Unlike the cash method, the current-year rate comes from the payslip's own IRPF
            // concept Cantidad, not from the worker file.
            if (datosAtraso.PorcentajeIRPFAplicar == PorcentajeIRPFAtrasoEnum.PorcentajeIRPFEjercicioActual)
            {
                var conceptoIRPF = nomina.ConceptosSalariales.Where(x => x.Codigo == ((int) ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
                if (conceptoIRPF != null)
                {
                    porcentaje = conceptoIRPF.Cantidad;
                }
            }
            else
            {
                porcentaje = 15;
            }
            // For example, RetribucionEspecieAtraso 300.00 at 12 gives 36.00.
            dtoIrpfEspecie = DecimalExtensions.Redondear(atraso.RetribucionEspecieAtraso * porcentaje / 100);

            // The line uses the in-kind IRPF code, even though the rate was read from the cash
            // IRPF concept on the payslip.
            var conceptoSalarial = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador);

            var concepto = NominasFactory.CrearConceptoSalarialNomina(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, porcentaje, atraso.RetribucionEspecieAtraso, 0, dtoIrpfEspecie, true, false);

            ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

            return dtoIrpfEspecie;
        }

        /// <summary>
        /// Obtiene el coste de Seguridad Social a cargo de la empresa para el atraso
        /// </summary>
        /// <param name="nomina">Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina</param>
        /// <param name="atraso">Ralrolio.Evolution.Laboral.Application.Dto.Nominas.AtrasoDto</param>
        /// <param name="calculoSimulado">The recalculated payslip of an automatic arrear, whose part above the maximum base the arrear pays.</param>
        /// <returns>System.Decimal</returns>
        private decimal GetCosteEmpresaSegSocial(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado = null)
        {
            // dtoEmpresa adds up every employer line built below. baseAportacion and
            // importeEmpresa are overwritten in each block, so only dtoEmpresa carries values
            // between blocks.
            decimal dtoEmpresa = 0;
            decimal baseAportacion = 0;
            decimal importeEmpresa = 0;

            // Each block applies only if the payslip has that employer contribution, and it reuses
            // the payslip's percentage on the arrear's own bases.
            var importeCCEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionBCCEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeCCEmpresa != null)
            {
                // The common-contingency base is BCCAlta + BCCIT. For example, 500.00 + 100.00 =
                // 600.00 at 23.60 gives 141.60.
                baseAportacion = atraso.BCCAlta + atraso.BCCIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeCCEmpresa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeCCEmpresa.Codigo, importeCCEmpresa.Descripcion, baseAportacion, importeCCEmpresa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCC);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            var importeDAEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionDesempleoEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeDAEmpresa != null)
            {
                // Unemployment, vocational training, Fogasa, the AportacionITEmpresa block and IMS
                // all use the professional-contingency base BCPAlta + BCPIT, each with its own
                // payslip percentage.
                baseAportacion = atraso.BCPAlta + atraso.BCPIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeDAEmpresa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeDAEmpresa.Codigo, importeDAEmpresa.Descripcion, baseAportacion, importeDAEmpresa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCP);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            var importeFPEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeFPEmpresa != null)
            {
                baseAportacion = atraso.BCPAlta + atraso.BCPIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeFPEmpresa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeFPEmpresa.Codigo, importeFPEmpresa.Descripcion, baseAportacion, importeFPEmpresa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCP);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            var importeFogasa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionFogasaEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeFogasa != null)
            {
                baseAportacion = atraso.BCPAlta + atraso.BCPIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeFogasa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeFogasa.Codigo, importeFogasa.Descripcion, baseAportacion, importeFogasa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCP);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            var importeAtep = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionITEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeAtep != null)
            {
                // The code looked up for this block is AportacionITEmpresa; the base is the same
                // BCP sum as the blocks before it.
                baseAportacion = atraso.BCPAlta + atraso.BCPIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeAtep.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeAtep.Codigo, importeAtep.Descripcion, baseAportacion, importeAtep.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCP);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            // Disability and death (IMS), on the professional-contingency bases as the payslip takes it.
            var importeOtrosEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionIMSEmpresa).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeOtrosEmpresa != null)
            {
                baseAportacion = atraso.BCPAlta + atraso.BCPIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeOtrosEmpresa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeOtrosEmpresa.Codigo, importeOtrosEmpresa.Descripcion, baseAportacion, importeOtrosEmpresa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCP);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            // The employer's intergenerational equity (MEI), on the common-contingency bases as the payslip takes it.
            var importeMEIEmpresa = nomina.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionEmpresaMEI).ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            if (importeMEIEmpresa != null)
            {
                // Like common contingencies, this block uses BCCAlta + BCCIT and is tagged
                // PorcentajeBCC.
                baseAportacion = atraso.BCCAlta + atraso.BCCIT;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * importeMEIEmpresa.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(importeMEIEmpresa.Codigo, importeMEIEmpresa.Descripcion, baseAportacion, importeMEIEmpresa.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCC);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            // The employer's solidarity share (617-619) on the arrear's part above the maximum base: the
            // recalculated payslip's excess in each band less the paid payslip's, as the worker's 432-434 are taken.
            var aportacionesSolidaridad = calculoSimulado == null ? new List<ConceptoAportacionEmpresa>() : calculoSimulado.Nomina.AportacionesEmpresa.Where(x =>
                new[] { ConceptosNominaEnum.AportacionEmpresaCAST1, ConceptosNominaEnum.AportacionEmpresaCAST2, ConceptosNominaEnum.AportacionEmpresaCAST3 }
                .Any(c => x.Codigo == ((int) c).ToString(CultureInfo.InvariantCulture))).ToList();
            // The list is empty when no recalculated payslip is given, so for manual arrears this
            // loop does nothing.
            foreach (var aportacionSolidaridad in aportacionesSolidaridad)
            {
                // The paid payslip's bases with the same code are summed (0 if there are none) and
                // subtracted from the recalculated excess. For example, 1,200.00 - 800.00 =
                // 400.00; at 0.92 that gives 3.68.
                baseAportacion = aportacionSolidaridad.Base - nomina.AportacionesEmpresa.Where(x => x.Codigo == aportacionSolidaridad.Codigo).Sum(x => x.Base);
                // Skips bands where the recalculated excess is not above the paid one, so no zero
                // or negative lines are added.
                if (baseAportacion <= 0)
                    continue;
                importeEmpresa = DecimalExtensions.Redondear(baseAportacion * aportacionSolidaridad.Porcentaje / 100);

                var concepto = NominasFactory.CrearAportacionEmpresa(aportacionSolidaridad.Codigo, aportacionSolidaridad.Descripcion, baseAportacion, aportacionSolidaridad.Porcentaje, importeEmpresa, true, false, TipoConceptoEnum.PorcentajeBCC);
                ((Sueldo)atraso.Calculo).Conceptos.Add(concepto);

                dtoEmpresa += importeEmpresa;
            }

            // A manual arrear's employer solidarity (617-619) is the line GetDtoCC built on its excess.
            if (calculoSimulado == null)
                dtoEmpresa += atraso.Calculo.AportacionesEmpresa.Where(x => x.Codigo == ((int) ConceptosNominaEnum.AportacionEmpresaCAST1).ToString(CultureInfo.InvariantCulture) ||
                    x.Codigo == ((int) ConceptosNominaEnum.AportacionEmpresaCAST2).ToString(CultureInfo.InvariantCulture) || x.Codigo == ((int) ConceptosNominaEnum.AportacionEmpresaCAST3).ToString(CultureInfo.InvariantCulture)).Sum(x => x.Aportacion);

            // The total covers every line appended in this method. For manual arrears it also adds
            // the solidarity lines already on atraso.Calculo; those are summed but not appended
            // again.
            return dtoEmpresa;
        }
        /// <summary>  
        /// Calcula las bonificaciones y las añade a un DTO de atraso para los trabajadores.
        /// e inserta los conceptos de bonificación en ella.
        /// </summary>
        /// <example>
        /// decimal dtoBonificaciones = GetBonificacionSegSocial(calculoNominaEmpleado, nomina, atraso);
        /// </example>
        /// <param name="calculoNominaBase">Conceptos que se calculan para el trabajador y que poseen una Nomina y un AtrasoDto.</param>
        /// <param name="nomina">Nómina del trabajador.</param>
        /// <param name="atraso">Datos del importe en atraso.</param>
        /// <param name="esCalculoManual">Indica si se actualizan los conceptos salariales del trabajador con los de la nómina.</param>
        /// <returns>Devuelve el importe de las bonificaciones.</returns>
        private decimal GetBonificacionSegSocial(CalculoNominaBase calculoNominaBase, Nomina nomina, AtrasoDto atraso, bool esCalculoManual = true)
        {
            decimal dtoBonifiaciones = 0;

            ((Sueldo)atraso.Calculo).Bonificaciones = new List<BonificacionNomina>();

            // The arrear's bonus list has just been reset. With no payslip bonuses, the arrear
            // therefore ends with an empty list and the method returns 0.
            if (nomina.Bonificaciones.Count > 0)
            {
                // Manual mode copies the arrear amounts into the calculation object and aligns the
                // worker's salary concepts with the payslip before the bonuses are recomputed.
                if (esCalculoManual)
                {
                    calculoNominaBase.BrutoCotizableAtraso = atraso.BrutoCotizableAtraso;
                    calculoNominaBase.HorasExtraAtraso = atraso.HorasExtraAtraso;
                    calculoNominaBase.HorasExtraEstructuralesAtraso = atraso.HorasExtraEstructuralesAtraso;
                    calculoNominaBase.RetribucionEspecieAtraso = atraso.RetribucionEspecieAtraso;
                    calculoNominaBase.BrutoNoCotizableAtraso = atraso.BrutoNoCotizableAtraso;

                    var conceptosSalarialesTrabajadorAEliminar = new List<ConceptoSalarialTrabajador>();

                    // Each worker concept is matched to the payslip by its master code. Concepts
                    // that are not on the payslip are collected here and removed only after the
                    // loop, because removing them while enumerating would break the foreach.
                    foreach (ConceptoSalarialTrabajador cstCalculo in calculoNominaBase.ConceptosSalarialesTrabajador)
                    {
                        ConceptoSalarialNomina cstNomina = nomina.ConceptosSalariales.Where(x => x.Codigo == cstCalculo.ConceptoSalarialMaestro.Codigo.ToString()).FirstOrDefault();
                        if (cstNomina != null)
                        {
                            // Without a salary reduction percentage, the payslip amount simply
                            // becomes the informed amount.
                            if (nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios == null)
                            {
                                if (cstCalculo.ImporteInformado != cstNomina.Importe)
                                {
                                    cstCalculo.ImporteInformado = cstNomina.Importe;
                                }
                            }
                            else
                            {
                                // With a reduction, the concept is left alone if its amount
                                // already equals the reduced payslip amount, or if it is excluded
                                // from reduction for the worker or the centre. For example, a
                                // payslip amount of 1,000.00 at 80 gives 800.00; a concept already
                                // at 800.00 is skipped.
                                if (cstCalculo.Importe == (cstNomina.Importe * nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios / 100)
                                     || cstCalculo.ExcluidoReduccionSalarialTrabajador == true
                                    || cstCalculo.ExcluidoReduccionSalarialTrabajadorOrCentro == true)
                                    continue;

                                cstCalculo.ImporteInformado = cstNomina.Importe;
                                // Otherwise, the informed amount takes the payslip value and the
                                // reduced amount takes that value times the percentage over 100,
                                // so 1,000.00 at 80 gives 800.00.
                                cstCalculo.ImporteReducido = (cstNomina.Importe * nomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios) / 100;
                            }
                        }
                        else
                        {
                            conceptosSalarialesTrabajadorAEliminar.Add(cstCalculo);
                        }
                    }
                    // Removal happens here, after the enumeration, so the concept list is not
                    // changed while it is being iterated.
                    foreach (ConceptoSalarialTrabajador cst in conceptosSalarialesTrabajadorAEliminar)
                        calculoNominaBase.ConceptosSalarialesTrabajador.Remove(cst);
                }

                if (calculoNominaBase.Bonificaciones != null)
                {
                    // Bonuses without an expiry date are dropped before recalculating, and dated
                    // ones are kept. ToList copies the selection first, so removing from the
                    // source list is allowed.
                    var bonificacionesAEliminar = calculoNominaBase.Bonificaciones.Where(d => !d.FechaVencimiento.HasValue).ToList();
                    foreach (BonificacionTrabajador b in bonificacionesAEliminar)
                        calculoNominaBase.Bonificaciones.Remove(b);
                }

                // The recalculation writes its bonus lines into the arrear's Sueldo, in the list
                // that was reset at the start.
                calculoNominaBase.CalcularBonificaciones((Sueldo)atraso.Calculo);

                // The result is the sum of Importe over the bonuses the recalculation left on the
                // arrear, or 0 if it set the list to null.
                dtoBonifiaciones
                    = ((Sueldo)atraso.Calculo).Bonificaciones != null
                        ? ((Sueldo)atraso.Calculo).Bonificaciones.ToList().Sum(x => x.Importe)
                        : 0;
            }

            return dtoBonifiaciones;
        }
#endregion
    }
}
