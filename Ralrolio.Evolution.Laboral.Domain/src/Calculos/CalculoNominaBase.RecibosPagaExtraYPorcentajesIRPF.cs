/*
 * Builds extra-pay receipts, computes IRPF withholding and serves the worker's contribution
 * percentages for the payroll calculation held in this partial class. CrearReciboPagaExtra adds
 * the pay concept, an optional discount concept and an IRPF deduction to a new receipt, then
 * applies stored amount variations to it. AplicarIRPF does the same for the main payroll: it adds
 * up the taxable amount and adds one deduction line, or two when there is an in-kind amount.
 * AplicarPorcentajesDeCotizacion can only run once bases and percentages are set. Percentage
 * properties compute their value on first read, keep it in nullable fields and return the kept
 * value afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Recibos de paga extra

        /// <summary>
        /// Genera un recibo de paga extra y sus conceptos asociados
        /// </summary>
        /// <param name="codigo">Codigo interno de idntificación del tipo de paga extra</param>
        /// <param name="nombre">Nombre de la paga extra</param>
        /// <param name="importe">Importe correspondiente a la paga (descontando dto IRPF si así se ha especificado)</param>
        /// <param name="importeDto">Descuento IRPF (en caso de que se aplique)</param>
        /// <param name="dias">Días correspondientes</param>
        private ReciboPagaExtra CrearReciboPagaExtra(string codigo, string nombre, decimal importe, decimal importeDto, decimal dias, DistribucionPagasExtra tipoDistribucion, TipoImpresionPagaExtraEnum reciboSeparado, decimal porcentajeIRPF, DateTime? fechaCobro, IList<Concepto> conceptosAsociados)
        {
            ReciboPagaExtra reciboPagaExtra = NominasFactory.CrearReciboPagaExtra(this, nombre, codigo, dias, fechaCobro);
            // Only the two separate-print options mark the receipt as separate; every other print
            // type leaves it on the main payroll.
            reciboPagaExtra.ReciboSeparado = (reciboSeparado == TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparada || reciboSeparado == TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados);
            var conceptoPagaExtra = CrearConceptoPagaExtra(codigo, nombre, importe, tipoDistribucion, false);

            //Establecer los conceptos asociados 
            if (conceptosAsociados != null && conceptosAsociados.Count > 0)
                conceptoPagaExtra.ConceptosAsociados = conceptosAsociados;

            reciboPagaExtra.AnyadirConcepto(conceptoPagaExtra);

            // A discount line is added only for a positive amount. Its description is taken from
            // the special salary concept whose code matches the receipt's discount code.
            if (importeDto > 0)
            {                
                var variacionPagaExtra = ConceptosSalarialesEspeciales.Where(x => ((VariacionConceptoSalarialTrabajador)x).Concepto.Codigo.ToString() == reciboPagaExtra.GetCodigoConceptoDtoPagaExtra()).ToList().FirstOrDefault();
                var conceptoDtoPagaExtra = CrearConceptoPagaExtra(reciboPagaExtra.GetCodigoConceptoDtoPagaExtra(), variacionPagaExtra.Concepto.Descripcion, importeDto, tipoDistribucion, true);
                reciboPagaExtra.AnyadirConcepto(conceptoDtoPagaExtra);
            }

            string codigoConceptoDtoIRPF; 

            // The base must be computed after the pay concept is added, because it reads that
            // concept's associated concepts.
            reciboPagaExtra.BaseIrpf = GetBaseIrpfConceptoPaga(reciboPagaExtra, conceptoPagaExtra, importe);
            codigoConceptoDtoIRPF = reciboPagaExtra.GetCodigoConceptoDtoIRPF();

            // The IRPF line is built from the receipt's own base and the percentage passed in, not
            // from the main payroll's IRPF amount.
            AnyadirConceptoDeduccionSeguridadSocial(string.Format("DCTO IRPF {0}", nombre), codigoConceptoDtoIRPF, porcentajeIRPF, reciboPagaExtra.BaseIrpf, false, TipoConceptoEnum.PorcentajeIRPF, reciboPagaExtra, true);

            // Fixed IRPF variations run last, so an overriding deduction amount replaces the one
            // just computed rather than being recalculated over.
            AplicarVariacionesImporteConceptosCalculados(reciboPagaExtra);
            AplicarVariacionesConceptoIRPF(reciboPagaExtra);

            return reciboPagaExtra;
        }

        /// <summary>
        /// Gets the IRPF base for a pay concept. With no associated concepts the base is the given
        /// amount. Otherwise it is the net (Devengo minus Deduccion) of each associated
        /// ConceptoSalarialNomina that the receipt says is taxed. For example, 500 earned on one
        /// and 100 deducted on another gives 400.
        /// </summary>
        private decimal GetBaseIrpfConceptoPaga(ReciboPagaExtra reciboPagaExtra, Concepto conceptoPaga, decimal importe)
        {
            var baseIrpf = importe;

            if (conceptoPaga.ConceptosAsociados != null && conceptoPaga.ConceptosAsociados.Count > 0)
            {
                baseIrpf = 0;
                foreach (var conceptoAsociado in conceptoPaga.ConceptosAsociados)
                {
                    // Associated concepts of any other type are skipped and add nothing to the
                    // base.
                    var conceptoAsociadoAplicable = conceptoAsociado as ConceptoSalarialNomina;

                    if (conceptoAsociadoAplicable != null && reciboPagaExtra.TributaIRPF(conceptoAsociadoAplicable))
                    {
                        baseIrpf += conceptoAsociadoAplicable.Devengo + -1 * (conceptoAsociadoAplicable.Deduccion);
                    }
                }
            }
            return baseIrpf;
        }

        #endregion

        /// <summary>
        /// Adds the worker's IRPF deduction to the payroll. A worker file (Ficha) is required,
        /// otherwise generation fails with an exception.
        /// </summary>
        private void AplicarIRPF()
        {
            if (Ficha == null)
            {
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoAplicarIRPFXNoFichaAsignada"));
            }

            // Taxable RoI concepts add their payroll amount to ImporteIrpf. The total is added to,
            // not reset, so a second call would count them again. RoI concepts with no matching
            // payroll line add nothing.
            if (TieneConceptosRoI)
            {
                var conceptosNomina = Nomina.ConceptosSalariales;

                foreach (var concepto in ConceptosRoI.Where(x => x.TributaIRPFTrabajadorOrCentro))
                {
                    var itemNomina = conceptosNomina.FirstOrDefault(x => x.Codigo == concepto.ConceptoSalarialMaestro.Codigo.ToString());

                    if (itemNomina != null)
                    {
                        ImporteIrpf += itemNomina.Importe;
                    }
                }
            }

            //Aplicar retencion de IRPF al importe total de la nómina.
            var conceptoIRPF = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFTrabajador);

            // The percentage comes from GetPorcentajeIRPF, which uses a calculated IRPF for this
            // code when there is one and otherwise the worker's general percentage.
            AnyadirConceptoDeduccionIRPF(conceptoIRPF.Descripcion, conceptoIRPF.Codigo.ToString(),
                GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()),
                ImporteIrpf, conceptoIRPF.EsHoraExtra(), TipoConceptoEnum.PorcentajeIRPF);

            // The in-kind deduction is added only when there is a non-zero in-kind amount. It is
            // looked up with the general worker deduction code, so both lines use the same rate.
            if (ImporteIrpfEspecie != decimal.Zero)
            {
                var conceptoIRPFEspecie = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador);

                AnyadirConceptoDeduccionIRPF(conceptoIRPFEspecie.Descripcion, conceptoIRPFEspecie.Codigo.ToString(),
                    GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()),
                    ImporteIrpfEspecie, conceptoIRPFEspecie.EsHoraExtra(), TipoConceptoEnum.PorcentajeIRPF);
            }

            // Runs after the deduction lines exist, so fixed variations can overwrite their
            // amounts.
            AplicarVariacionesConceptoIRPF(Nomina);
        }



        /// <summary>
        /// Overwrites the Deduccion of matching concepts in the given payroll or receipt with
        /// amounts fixed as variations of calculated concepts. Only the listed codes are taken into
        /// account.
        /// </summary>
        private void AplicarVariacionesConceptoIRPF(Sueldo sueldo)
        {
            //aplicar conceptos calculados diferidos
            if (VariacionesImporteConceptosCalculados != null && sueldo != null && sueldo.Conceptos != null)
            {
                var listadoConceptosCalculados = VariacionesImporteConceptosCalculados.Where(x =>
                    x.Tipo == TipoConceptoSalarialEnum.ConceptosCalculados
                    && x.Concepto != null &&
                   (x.Concepto.Codigo == 420
                    || x.Concepto.Codigo == 428
                    || x.Concepto.Codigo == 429
                    || x.Concepto.Codigo == 421
                    || x.Concepto.Codigo == 422
                    || x.Concepto.Codigo == 425
                    || x.Concepto.Codigo == 426
                    || x.Concepto.Codigo == 427
                    || x.Concepto.Codigo == 424
                    || x.Concepto.Codigo == 423
                    )).ToList();

                if (listadoConceptosCalculados.Any())
                {
                    foreach (var variacion in listadoConceptosCalculados)
                    {
                        // If several variations share a code, each writes in turn and the last one
                        // remains. A code with no line in the payroll is ignored.
                        var itemSueldo = sueldo.Conceptos.FirstOrDefault(x => x.Codigo == variacion.Concepto.Codigo.ToString());

                        // The exact-type check leaves out subclasses of ConceptoSalarialNomina.
                        // Actualizar is called after each change so the payroll totals reflect it.
                        if (itemSueldo != null && itemSueldo.GetType() == typeof(ConceptoSalarialNomina))
                        {
                            ((ConceptoSalarialNomina)itemSueldo).Deduccion = variacion.Importe;
                            sueldo.Actualizar();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Preconditions: bases must already be calculated and contribution percentages loaded,
        /// otherwise generation stops with an exception before any rate is applied.
        /// </summary>
        private void AplicarPorcentajesDeCotizacion()
        {
            if (!BasesCalculadas)
            {
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoGenerarNominaSiNoCalculadoBases"));
            }

            if (PorcentajesCotizacion == null)
            {
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoPorcentajesCotizacionAplicarBases"));
            }

            // The subclass hook applies the rates first; the variations then overwrite the
            // resulting amounts.
            OnAplicarPorcentajesDeCotizacion();
            AplicarVariacionesImporteConceptosCalculados(Nomina);
        }

        #region Propiedades IRPF/Cotización

        /// <summary>
        /// Resolves the IRPF rate in priority order: an arrears rate, then the kept value, then the
        /// worker file's applied percentage. A missing file or missing IRPF data gives 0 and is not
        /// kept, so a later read can still load it.
        /// </summary>
        private decimal PorcentajeIRPF
        {
            get
            {

                if (PorcentajeIRPFAtraso.HasValue)
                {
                    return PorcentajeIRPFAtraso.Value;
                }

                if (_porcentajeIRPF.HasValue)
                {
                    return _porcentajeIRPF.Value;
                }
                else if (Ficha == null)
                {
                    // el caso del finiquito que no se puede recuperar la ficha
                    return 0;
                }
                else if (Ficha.DatosIrpf == null)
                {
                    return 0;
                }

                _porcentajeIRPF = Ficha.DatosIrpf.PorcentajeAplicado;

                return _porcentajeIRPF.Value;
            }
        }

        /// <summary>
        /// Looks up a calculated IRPF first for the requested code, then for the general worker
        /// deduction code, and finally falls back to PorcentajeIRPF. A null code skips the lookup
        /// table entirely.
        /// </summary>
        public decimal GetPorcentajeIRPF(int? codigoConceptoDeduccion)
        {

            if (IRPFsCalculados != null && codigoConceptoDeduccion.HasValue)
            {
                if (IRPFsCalculados.ContainsKey(codigoConceptoDeduccion.Value))
                {
                    return IRPFsCalculados[codigoConceptoDeduccion.Value];
                }
                else if (IRPFsCalculados.ContainsKey(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()))
                {
                    return IRPFsCalculados[ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()];
                }
                return PorcentajeIRPF;
            }

            return PorcentajeIRPF;
        }

        /// <summary>
        /// Reads the rate from the latest payroll in the window that runs from the start of the
        /// month of the day before FechaInicio to the end of that day. A start on the first of a
        /// month looks at the whole previous month; a start on the 16th looks at days 1 to 15.
        /// </summary>
        public decimal GetPorcentajeIRPFNominaAnterior(int? codigoConceptoDeduccion)
        {
            decimal res;
            res = 0;

            var nominasResult = RepositoryFactory.GetAllMatching<Nomina>(
                    NominaSpecification.GetNominasByDateAndTrabajador(Trabajador,
                    FechaInicio.AddDays(-1).StartOfMonth(),
                    FechaInicio.AddDays(-1).EndOfDay())
                    ).ToList();

            if (nominasResult != null && nominasResult.Count > 0)
            {
                // Among payrolls in the window, the one with the latest start is used. Its concept
                // 420 supplies the value through Cantidad; without that concept the current rate
                // is used.
                var nominaAnterior = nominasResult.OrderByDescending(x => x.FechaInicio).FirstOrDefault();

                var conceptoSalarial = nominaAnterior != null ? nominaAnterior.ConceptosSalariales.Where(x => x.Codigo == 420.ToString()).FirstOrDefault() : null;
                res = conceptoSalarial != null ? conceptoSalarial.Cantidad : GetPorcentajeIRPF(codigoConceptoDeduccion);
            }
            else
            {
                res = GetPorcentajeIRPF(codigoConceptoDeduccion);
            }

            return res;
        }

        /// <summary>
        /// Common contingencies (CC) rate plus the MEI rate. It is 0 when bases do not apply,
        /// contingencies do not apply, or the maternity/paternity/risk/ERE or domestic-worker
        /// sick-leave cases apply.
        /// </summary>
        public decimal TotalPorcentajeCCTrabajador
        {
            get
            {
                if (AplicaBasesCotizacion() && AplicaContingenciasComunes() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return PorcentajeContigenciasComunesTrabajador + PorcentajeContingenciasComunesTrabajadorMEI;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Worker's vocational training rate, gated by the same exclusions as the other totals and
        /// by whether training contributions apply.
        /// </summary>
        public decimal TotalPorcentajeFormacionProfesionalTrabajador
        {
            get
            {
                if (AplicaBasesCotizacion() && AplicaCotizacionFormacionProfesional() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return PorcentajeFormacionTrabajador;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Worker's unemployment rate, or 0 when unemployment contributions do not apply or one of
        /// the excluded situations does.
        /// </summary>
        public decimal TotalPorcentajeDesempleoTrabajador
        {
            get
            {
                if (AplicaBasesCotizacion() && AplicaCotizacionDesempleo() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return PorcentajeDesempleoTrabajador;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Worker's FOGASA rate, or 0 under the same exclusions or when that contribution does not
        /// apply.
        /// </summary>
        public decimal TotalPorcentajeFogasaTrabajador
        {
            get
            {
                if (AplicaBasesCotizacion() && AplicaCotizacionFondoGarantiaSocial() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return PorcentajeFogasaTrabajador;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Adds up whichever of unemployment, training and FOGASA apply. For example, rates of 1.5,
        /// 0.1 and 0.2 with all three applying give 1.8; without unemployment the total is 0.3.
        /// </summary>
        public decimal TotalPorcentajesCPTrabajador
        {
            get
            {
                decimal res;
                if (AplicaBasesCotizacion() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    res = 0;

                    if (AplicaCotizacionDesempleo())
                    {
                        res = PorcentajeDesempleoTrabajador;
                    }
                    if (AplicaCotizacionFormacionProfesional())
                    {
                        res += PorcentajeFormacionTrabajador;
                    }
                    if (AplicaCotizacionFondoGarantiaSocial())
                    {
                        res += PorcentajeFogasaTrabajador;
                    }
                }
                else
                {
                    res = 0;
                }
                return res;
            }
        }

        #endregion

        #region Cálculo de Porcentajes de Cotización por Trabajado

        /// <summary>
        /// Porcentaje CD
        /// </summary>
        public decimal PorcentajeDesempleoTrabajador
        {
            get
            {
                if (porcentajeDesempleoTrabajador.HasValue)
                {
                    return porcentajeDesempleoTrabajador.Value;
                }
                // The contract supplies the base unemployment rate from the loaded percentages and
                // the worker file. AplicarPorcentajeDesempleoTrabajador then adjusts it before it
                // is kept.
                porcentajeDesempleoTrabajador = Contrato.PorcentajeDesempleoTrabajador(PorcentajesCotizacion, Ficha);


                porcentajeDesempleoTrabajador = AplicarPorcentajeDesempleoTrabajador(porcentajeDesempleoTrabajador.Value);

                // The first read returns the rounded value. Later reads return the kept value as
                // stored.
                return porcentajeDesempleoTrabajador.Value.Redondear();
            }
        }

        /// <summary>
        /// Porcentaje CP
        /// </summary>
        public decimal PorcentajeFormacionTrabajador
        {
            get
            {
                if (porcentajeFormacionTrabajador.HasValue)
                {
                    return porcentajeFormacionTrabajador.Value;
                }
                // Taken straight from the loaded contribution percentages, which must be loaded
                // before the first read.
                porcentajeFormacionTrabajador = PorcentajesCotizacion.FormacionProfesionalTrabajador;
                return porcentajeFormacionTrabajador.Value.Redondear();
            }
        }

        /// <summary>
        /// Porcentaje FOGASA
        /// </summary>
        public decimal PorcentajeFogasaTrabajador
        {
            get
            {
                if (porcentajeFogasaTrabajador.HasValue)
                {
                    return porcentajeFogasaTrabajador.Value;
                }
                // Taken from the loaded percentages and kept for later reads.
                porcentajeFogasaTrabajador = PorcentajesCotizacion.FondoGarantiaSalarialTrabajador;
                return porcentajeFogasaTrabajador.Value.Redondear();
            }
        }

        /// <summary>
        /// Porcentaje horas extra estructurales
        /// </summary>
        public decimal PorcentajeHorasExtraEstructuralTrabajador
        {
            get
            {
                if (porcentajeHorasExtraEstructuralTrabajador.HasValue)
                {
                    return porcentajeHorasExtraEstructuralTrabajador.Value;
                }
                // Structural overtime rate, read once from the loaded percentages and kept.
                porcentajeHorasExtraEstructuralTrabajador = PorcentajesCotizacion.HorasExtraEstructuralesTrabajador;
                return porcentajeHorasExtraEstructuralTrabajador.Value.Redondear();
            }
        }

        /// <summary>
        /// Porcentaje horas extra normales
        /// </summary>
        public decimal PorcentajeHorasExtraNormalesTrabajador
        {
            get
            {
                if (porcentajeHorasExtraNormalesTrabajador.HasValue)
                {
                    return porcentajeHorasExtraNormalesTrabajador.Value;
                }
                // Ordinary overtime rate, read once from the loaded percentages and kept.
                porcentajeHorasExtraNormalesTrabajador = PorcentajesCotizacion.HorasExtraNormalesTrabajador;
                return porcentajeHorasExtraNormalesTrabajador.Value.Redondear();
            }
        }
        #endregion
    }
}
