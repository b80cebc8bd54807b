/*
 * Builds a payroll's social security lines by applying contribution percentages to contribution
 * bases: each line is either a worker deduction or an employer contribution.
 * OnAplicarPorcentajesDeCotizacion drives the flow. It starts with common contingencies, then IT
 * and IMS when the mutual accident centre applies, then unemployment, vocational training and
 * FOGASA when professional contingencies apply. It ends with the overtime surcharges, whose bases
 * are summed from lines already present on the Nomina. The regime flags test the runtime subclass
 * of the calculation. Several percentage properties keep their first computed value in nullable
 * fields, so later reads return that value even if the inputs change.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    using System;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Evolution.Laboral.Domain.Business.Interfaces;
    using Evolution.Laboral.Domain.Entities.Maestros;
    using Evolution.Laboral.Domain.Entities.Nominas;
    using Evolution.Laboral.Domain.Entities.Trabajadores;
    using Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Evolution.Laboral.Domain.Enums;
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Threshold for the "&gt; ZERO" checks below; a rate of zero or less skips adding the
        /// concept rather than adding a zero line.
        /// </summary>
        private const decimal ZERO = decimal.Zero;

        /// <summary>
        /// Returns null here, so the Cuota properties below return 0 unless a subclass overrides
        /// this with a value.
        /// </summary>
        public virtual CotizacionFormacion CotizacionFormacion
        {
            get { return null; }
        }

        /// <summary>
        /// Does nothing unless AplicaBasesCotizacion is true. Within that guard the overtime
        /// surcharges at the end run whether or not professional contingencies apply, while
        /// unemployment, training and FOGASA are nested under AplicaContingenciasProfesionales.
        /// </summary>
        protected virtual void OnAplicarPorcentajesDeCotizacion()
        {
            if (AplicaBasesCotizacion())
            {
                // Common contingencies are applied first, ahead of every other contribution line
                // this method adds.
                AplicarPorcentajesDeContigenciasComunes();

                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    // IT and IMS both use BCPTotal as their base and are added with no
                    // positive-percentage check, unlike the other blocks, so a zero rate still
                    // produces a line.
                    ConceptoSalarial conceptoAportacionIT = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    ConceptoSalarial conceptoAportacionIMS = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);
                    this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionIT.Codigo.ToString(), conceptoAportacionIT.Descripcion, this.PorcentajeIT, this.BCPTotal, conceptoAportacionIT.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                    this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionIMS.Codigo.ToString(), conceptoAportacionIMS.Descripcion, this.PorcentajeIMS, this.BCPTotal, conceptoAportacionIMS.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                }

                if (AplicaContingenciasProfesionales())
                {
                    if (AplicaCotizacionDesempleo())
                    {
                        // Both concepts are fetched before the Contrato check, so the lookups run
                        // even when the method then throws.
                        ConceptoSalarial conceptoDeduccionDesempleo = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        ConceptoSalarial conceptoAportacionDesempleo = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);

                        // The employer unemployment rate comes from the contract, so a calculation
                        // without one cannot continue; the message is a translated resource label.
                        if (Contrato == null)
                        {
                            throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                        }

                        // The contract gives the base rate from PorcentajesCotizacion and the
                        // Ficha, and AplicarPorcentajeDesempleoEmpresa may then adjust it before
                        // the positive check.
                        decimal porcentajeDesempleoEmpresa = Contrato.PorcentajeDesempleoEmpresa(PorcentajesCotizacion, Ficha);
                        porcentajeDesempleoEmpresa = AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleoEmpresa);

                        if (porcentajeDesempleoEmpresa > ZERO)
                        {
                            // The employer line uses BaseDesempleoTotal and always passes false
                            // for the overtime flag instead of the concept's EsHoraExtra.
                            this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionDesempleo.Codigo.ToString(), conceptoAportacionDesempleo.Descripcion, porcentajeDesempleoEmpresa, this.BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP);
                        }

                        // The worker deduction uses BaseDesempleo, not the total base. It is
                        // suppressed while AplicaMaternidadPaternidadRiesgoEmbarazoEre or
                        // AplicaITRegimenEmpleadosHogar holds, and the same guard is repeated for
                        // training and FOGASA.
                        if (PorcentajeDesempleoTrabajador > ZERO && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            this.AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionDesempleo.Descripcion, conceptoDeduccionDesempleo.Codigo.ToString(), this.PorcentajeDesempleoTrabajador, this.BaseDesempleo, conceptoDeduccionDesempleo.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                        }
                    }

                    if (AplicaCotizacionFormacionProfesional())
                    {
                        ConceptoSalarial conceptoDeduccionFormacion = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        ConceptoSalarial conceptoAportacionFormacionEmpresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);

                        // Here the worker deduction is added before the employer contribution, the
                        // reverse of the unemployment block.
                        if (PorcentajeFormacionTrabajador > ZERO && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            this.AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionFormacion.Descripcion, conceptoDeduccionFormacion.Codigo.ToString(), this.PorcentajeFormacionTrabajador, this.BaseFormacionProfesional, conceptoDeduccionFormacion.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                        }

                        // The employer training rate is read straight from PorcentajesCotizacion,
                        // with no contract or hook adjustment as unemployment has; its base is
                        // BaseFormacionProfesionalTotal.
                        decimal porcentajeFormacionEmpresa = PorcentajesCotizacion.FormacionProfesionalEmpresa;

                        if (porcentajeFormacionEmpresa > ZERO)
                        {
                            this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionFormacionEmpresa.Codigo.ToString(), conceptoAportacionFormacionEmpresa.Descripcion, porcentajeFormacionEmpresa, BaseFormacionProfesionalTotal, conceptoAportacionFormacionEmpresa.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                        }
                    }

                    if (AplicaCotizacionFondoGarantiaSocial())
                    {
                        ConceptoSalarial conceptoDeduccionFogasa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        ConceptoSalarial conceptoAportacionFogasa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);

                        // FOGASA follows the same pattern as training: the worker part on
                        // BaseFogasa under the situation guard, and the employer part on
                        // BaseFogasaTotal.
                        if (this.PorcentajeFogasaTrabajador > ZERO && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            this.AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionFogasa.Descripcion, conceptoDeduccionFogasa.Codigo.ToString(), this.PorcentajeFogasaTrabajador, this.BaseFogasa, conceptoDeduccionFogasa.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                        }

                        // Taken directly from the percentage table, with no adjustment step.
                        decimal porcentajeFogasaEmpresa = PorcentajesCotizacion.FondoGarantiaSalarialEmpresa;

                        if (porcentajeFogasaEmpresa > ZERO)
                        {
                            this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionFogasa.Codigo.ToString(), conceptoAportacionFogasa.Descripcion, porcentajeFogasaEmpresa, this.BaseFogasaTotal, conceptoAportacionFogasa.EsHoraExtra(), TipoConceptoEnum.PorcentajeBCP);
                        }
                    }
                }

                // Normal overtime is processed before structural overtime. Each parameterless
                // overload switches off both the worker and the employer part for the agrarian
                // regime.
                this.AnyadirAportacionAdicionalHorasExtraNormales();
                this.AnyadirAportacionAdicionalHorasExtraEstructurales();
            }
        }

        /// <summary>
        /// Overwrites the amounts of calculated concepts in the Sueldo with the amounts fixed by
        /// the worker's variations. It does nothing if the variations, the Sueldo or its concept
        /// list is null.
        /// </summary>
        private void AplicarVariacionesImporteConceptosCalculados(Sueldo sueldo)
        {
            if (VariacionesImporteConceptosCalculados != null && sueldo != null && sueldo.Conceptos != null)
            {
                foreach (VariacionConceptoSalarialTrabajador variacion in VariacionesImporteConceptosCalculados)
                {
                    // Only variations of type ConceptosCalculados that carry a Concepto are used;
                    // any others are ignored.
                    if (variacion.Tipo == TipoConceptoSalarialEnum.ConceptosCalculados && !(variacion.Concepto == null))
                    {
                        // Codes are matched as strings, and only the first line with that code is
                        // changed.
                        Concepto conceptoEncontrado = sueldo.Conceptos.FirstOrDefault(x => x.Codigo == variacion.Concepto.Codigo.ToString());

                        if (conceptoEncontrado != null)
                        {
                            // en este caso (conceptos calculados) la variación no puede afectar a la base de cotización
                            if (conceptoEncontrado.GetType() == typeof(ConceptoSalarialNomina))
                            {
                                ((ConceptoSalarialNomina)conceptoEncontrado).Deduccion = variacion.Importe;
                            }
                            else if (conceptoEncontrado.GetType() == typeof(ConceptoAportacionEmpresa))
                            {
                                ((ConceptoAportacionEmpresa)conceptoEncontrado).Aportacion = variacion.Importe;
                            }

                            // Actualizamos sueldo ya que hemos cambiado el importe de algunos conceptos
                            sueldo.Actualizar();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In the agrarian regime the base is still computed and stored, but no worker or employer
        /// structural overtime line is added.
        /// </summary>
        private void AnyadirAportacionAdicionalHorasExtraEstructurales()
        {
            AnyadirAportacionAdicionalHorasExtraEstructurales(!EsCalculoNominaRegimenAgrario, !EsCalculoNominaRegimenAgrario);
        }

        /// <summary>
        /// Sums the Devengo of structural overtime lines on the Nomina, stores the base, and then
        /// adds a worker deduction and an employer contribution when their rate is positive and
        /// their flag allows it.
        /// </summary>
        protected void AnyadirAportacionAdicionalHorasExtraEstructurales(bool trabajador, bool empresa)
        {
            decimal porcentajeHorasExtraEstructuralEmpresa = PorcentajesCotizacion.HorasExtraEstructuralesEmpresa;
            decimal baseHoraExtraEstructral = ZERO;

            // Each variation concept adds the Devengo of the Nomina line with its code. When no
            // such line exists the null-coalescing adds zero, so the condition does not change the
            // sum.
            foreach (ConceptoSalarial concepto in ConceptosHorasExtraEstructuralesVariaciones)
            {
                ConceptoSalarialNomina concepto1 = ObtenerConceptoNominaPorCodigo(concepto.Codigo.ToString());
                if (concepto1 != null || !this.ConceptosHorasExtraEstructuralesTrabajador.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo == concepto.Codigo))
                {
                    baseHoraExtraEstructral += concepto1?.Devengo ?? default(decimal);
                }
            }

            // Worker concepts with no master concept are skipped; the rest add the Devengo of the
            // Nomina line matching the master's code.
            foreach (ConceptoSalarialTrabajador concepto in ConceptosHorasExtraEstructuralesTrabajador)
            {
                if (concepto.ConceptoSalarialMaestro != null)
                {
                    ConceptoSalarialNomina concepto1 = ObtenerConceptoNominaPorCodigo(concepto.ConceptoSalarialMaestro.Codigo.ToString());
                    if (concepto1 != null)
                        baseHoraExtraEstructral += concepto1.Devengo;
                }
            }

            // The stored base includes HorasExtraAtraso, but the lines below are computed on the
            // sum without it. For example, with line amounts of 120 and arrears of 30,
            // BaseHorasExtraEstructurales is 150 while both percentages apply to 120.
            this.BaseHorasExtraEstructurales = baseHoraExtraEstructral + this.HorasExtraAtraso;

            // Both lines pass true as the overtime flag and use the PorcentajeHorasExtra concept
            // type instead of PorcentajeBCP.
            if (this.PorcentajeHorasExtraEstructuralTrabajador > ZERO && trabajador)
            {
                ConceptoSalarial conceptoDeduccionHorasExtraEstructuralTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador);
                this.AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionHorasExtraEstructuralTrabajador.Descripcion, conceptoDeduccionHorasExtraEstructuralTrabajador.Codigo.ToString(), this.PorcentajeHorasExtraEstructuralTrabajador, baseHoraExtraEstructral, true, TipoConceptoEnum.PorcentajeHorasExtra);
            }

            if (porcentajeHorasExtraEstructuralEmpresa > ZERO && empresa)
            {
                ConceptoSalarial conceptoAportacionHorasExtraEstructuralEmpresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa);
                this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionHorasExtraEstructuralEmpresa.Codigo.ToString(), conceptoAportacionHorasExtraEstructuralEmpresa.Descripcion, porcentajeHorasExtraEstructuralEmpresa, baseHoraExtraEstructral, true, TipoConceptoEnum.PorcentajeHorasExtra);
            }
        }

        private void AnyadirAportacionAdicionalHorasExtraNormales()
        {
            AnyadirAportacionAdicionalHorasExtraNormales(!EsCalculoNominaRegimenAgrario, !EsCalculoNominaRegimenAgrario);
        }

        /// <summary>
        /// Mirrors the structural overload with the normal-overtime lists, rates and concepts, and
        /// stores the result in BaseHorasExtraNormales.
        /// </summary>
        protected void AnyadirAportacionAdicionalHorasExtraNormales(bool trabajador, bool empresa)
        {
            decimal porcentajeHorasExtraNormalEmpresa = PorcentajesCotizacion.HorasExtraNormalesEmpresa;
            decimal baseHoraExtraNormal = ZERO;

            foreach (ConceptoSalarial concepto in ConceptosHorasExtraNormalesVariaciones)
            {
                ConceptoSalarialNomina concepto1 = ObtenerConceptoNominaPorCodigo(concepto.Codigo.ToString());
                if (concepto1 != null || !ConceptosHorasExtraNormalesTrabajador.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo == concepto.Codigo))
                {
                    baseHoraExtraNormal += concepto1?.Devengo ?? default(decimal);
                }
            }

            foreach (ConceptoSalarialTrabajador concepto in ConceptosHorasExtraNormalesTrabajador)
            {
                if (concepto.ConceptoSalarialMaestro != null)
                {
                    ConceptoSalarialNomina concepto1 = ObtenerConceptoNominaPorCodigo(concepto.ConceptoSalarialMaestro.Codigo.ToString());
                    if (concepto1 != null)
                        baseHoraExtraNormal += concepto1.Devengo;
                }
            }

            // As with structural overtime, the stored base adds HorasExtraAtraso while the
            // percentages below apply to baseHoraExtraNormal alone.
            this.BaseHorasExtraNormales = baseHoraExtraNormal + this.HorasExtraAtraso;

            if (this.PorcentajeHorasExtraNormalesTrabajador > ZERO && trabajador)
            {
                ConceptoSalarial conceptoDeduccionHorasExtraNormalTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador);
                this.AnyadirConceptoDeduccionSeguridadSocial(conceptoDeduccionHorasExtraNormalTrabajador.Descripcion, conceptoDeduccionHorasExtraNormalTrabajador.Codigo.ToString(), this.PorcentajeHorasExtraNormalesTrabajador, baseHoraExtraNormal, true, TipoConceptoEnum.PorcentajeHorasExtra);
            }

            if (porcentajeHorasExtraNormalEmpresa > ZERO && empresa)
            {
                ConceptoSalarial conceptoAportacionHorasExtraNormalEmpresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa);
                this.AnyadirAportacionSeguridadSocialEmpresa(conceptoAportacionHorasExtraNormalEmpresa.Codigo.ToString(), conceptoAportacionHorasExtraNormalEmpresa.Descripcion, porcentajeHorasExtraNormalEmpresa, baseHoraExtraNormal, true, TipoConceptoEnum.PorcentajeHorasExtra);
            }
        }

        /// <summary>
        /// Throws only when a lookup actually happens, so with empty overtime lists a missing
        /// Nomina raises nothing. Otherwise it returns the first line with that code, or null.
        /// </summary>
        private ConceptoSalarialNomina ObtenerConceptoNominaPorCodigo(string codigo)
        {
            if (Nomina == null)
            {
                throw new System.InvalidOperationException(ResourceProviderFactory.TranslateLabel("AunNoCreadaNomina"));
            }

            return Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == codigo);
        }

        /// <summary>
        /// These flags use "is", so a subclass of a regime calculation also counts as that regime.
        /// </summary>
        public bool EsCalculoNominaRegimenAgrario
        {
            get { return this is CalculoNominaRegimenAgrario; }
        }

        public bool EsCalculoCotizacionJornadasReales
        {
            // The short-circuit means the cast only runs when the type test has passed, so it is
            // never null.
            get { return this.EsCalculoNominaRegimenAgrario && (this as CalculoNominaRegimenAgrario).EsCotizacionPorJornadasReales; }
        }

        public bool EsCalculoRegimenGeneral
        {
            get { return this is CalculoNominaRegimenGeneral; }
        }

        public bool EsCalculoRegimenArtistas
        {
            get { return this is CalculoNominaRegimenArtistas; }
        }

        public bool EsCalculoRegimenMar
        {
            get { return this is CalculoNominaRegimenMar; }
        }

        public bool EsCalculoRegimenMarZonaGrupo
        {
            // As above: IsZonaGrupo is read only after the type test on CalculoNominaRegimenMar
            // succeeds.
            get { return this.EsCalculoRegimenMar && (this as CalculoNominaRegimenMar).IsZonaGrupo; }
        }

        public bool EsCalculoRegimenTaurino
        {
            get { return this is CalculoNominaRegimenTaurinos; }
        }

        internal bool EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales
        {
            // Unlike the regime flags, this one does not test the type; it delegates to
            // AplicaSistemaEspecialFrutasHortalizasConservasVegetales.
            get { return this.AplicaSistemaEspecialFrutasHortalizasConservasVegetales(); }
        }

        internal bool EsCalculoRegimenEmpleadosHogar
        {
            get { return this is CalculoNominaRegimenEmpleadosHogar; }
        }

        public decimal CuotaTrabajadorCC
        {
            get
            {
                // Returns the fixed amount held by CotizacionFormacion rather than a percentage of
                // a base. It returns 0 when CotizacionFormacion is null, when bases or common
                // contingencies do not apply, or during the suppressed situations.
                if (this.CotizacionFormacion != null && AplicaBasesCotizacion() && AplicaContingenciasComunes() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return CotizacionFormacion.ContingenciasComunesTrabajador;
                }

                return 0;
            }
        }

        public decimal CuotaDesempleoTrabajador
        {
            get
            {
                // Same pattern as CuotaTrabajadorCC, with AplicaCotizacionDesempleo in place of
                // the common contingencies check.
                if (this.CotizacionFormacion != null && AplicaBasesCotizacion() && AplicaCotizacionDesempleo() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return this.CotizacionFormacion.DesempleoTrabajador;
                }

                return 0;
            }
        }

        public decimal CuotaFormacionTrabajador
        {
            get
            {
                // Gated by AplicaCotizacionDesempleo, the same conditions as
                // CuotaDesempleoTrabajador, and not by AplicaCotizacionFormacionProfesional.
                if (this.CotizacionFormacion != null && AplicaBasesCotizacion() && AplicaCotizacionDesempleo() && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                {
                    return this.CotizacionFormacion.FormacionProfesionalTrabajador;
                }

                return 0;
            }
        }

        /// <summary>
        /// Computed once and cached in the nullable field, though an override can bypass this. From
        /// the table rate it subtracts the except-IT part when that applies, adds the solidarity
        /// rate when that applies, and then scales by the short-contract increment. For example, 20
        /// − 2 + 1 = 19, and with an increment of 36 the result is 19 × 1.36 = 25.84 before
        /// Redondear.
        /// </summary>
        public virtual decimal PorcentajeContingenciasComunesEmpresa
        {
            get
            {
                if (this.porcentajeContingenciasComunesEmpresa.HasValue)
                {
                    return this.porcentajeContingenciasComunesEmpresa.Value;
                }

                decimal porcentajeContingenciasComunesEmpresa = PorcentajesCotizacion.ContingenciasComunesEmpresa;

                if (AplicaContingenciasComunesExceptoIT())
                {
                    porcentajeContingenciasComunesEmpresa -= PorcentajesCotizacion.ContingenciasComunesExceptoItEmpresa;
                }

                if (AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                {
                    porcentajeContingenciasComunesEmpresa += PorcentajesCotizacion.EspecialSolidaridadEmpresa;
                }

                if (AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalHasta30122021())
                {
                    // The increment is in percentage points, so dividing by 100 turns 36 into a
                    // factor of 1.36.
                    porcentajeContingenciasComunesEmpresa = porcentajeContingenciasComunesEmpresa * (1 + (IncrementoCotizacionContingenciasComunesContratosMenos7o6Dias / 100));
                }

                // The cache keeps the rounded value, so every read returns the same rounded
                // figure.
                this.porcentajeContingenciasComunesEmpresa = porcentajeContingenciasComunesEmpresa.Redondear();
                return this.porcentajeContingenciasComunesEmpresa.Value;
            }
        }

        /// <summary>
        /// Cached on first read; the rate is zero whenever AplicaMEI is false, and otherwise the
        /// table's EquidadIntergeneracionalMEIEmpresa.
        /// </summary>
        public decimal PorcentajeContingenciasComunesEmpresaMEI
        {
            get
            {
                if (porcentajeContingenciasComunesEmpresaMEI.HasValue)
                {
                    return porcentajeContingenciasComunesEmpresaMEI.Value;
                }

                if (AplicaMEI)
                {
                    porcentajeContingenciasComunesEmpresaMEI = PorcentajesCotizacion.EquidadIntergeneracionalMEIEmpresa;
                }
                else
                {
                    porcentajeContingenciasComunesEmpresaMEI = 0;
                }

                return this.porcentajeContingenciasComunesEmpresaMEI.Value;
            }
        }

        /// <summary>
        /// Cached on first read. It is false when any of the four conditions holds (solidarity for
        /// retirement, a training programme participant, common contingencies except IT, or a
        /// work-experience worker) and true otherwise.
        /// </summary>
        public bool AplicaMEI
        {
            get
            {
                if (aplicaMEI.HasValue)
                {
                    return aplicaMEI.Value;
                }

                if (AplicaCotizacionAdicionalSolidaridadPorJubililacion() || AplicaTrabajadorParticipanteProgramaFormacion() || AplicaContingenciasComunesExceptoIT() || AplicaTrabajadorPracticas())
                {
                    aplicaMEI = false;
                }
                else
                {
                    aplicaMEI = true;
                }

                return aplicaMEI.Value;
            }
        }

        /// <summary>
        /// Returns the literal 36 when the Ficha has a contract start date before 2019 and the
        /// calculation is not the artists, domestic employees or agrarian regime. In every other
        /// case, including a null Ficha or start date, it uses the table value.
        /// </summary>
        private decimal IncrementoCotizacionContingenciasComunesContratosMenos7o6Dias
        {
            get
            {
                if (this.Ficha != null)
                {
                    // DatosContrato is read without a null check, so a Ficha reaching this line
                    // must carry contract data.
                    if (this.Ficha.DatosContrato.FechaAlta != null)
                    {
                        if (this.Ficha.DatosContrato.FechaAlta.Value.Year < 2019 && !this.EsCalculoRegimenArtistas && !this.EsCalculoRegimenEmpleadosHogar && !this.EsCalculoNominaRegimenAgrario)
                        {
                            return 36;
                        }
                    }
                }

                return this.PorcentajesCotizacion.IncrementoCotizacionContingeciasComunesContratosMenosSieteDias;
            }
        }
    }
}
