/*
 * Works out the partial percentages and prorated day counts for partial workforce-adjustment (ERE)
 * days and partial maternity/paternity leave, and validates and registers absence and leave
 * variations on the payroll calculation. The ERE helpers read the day entries of
 * VariacionDiasExpedienteRegulacion, or of the variation passed in when that property is null, and
 * count only entries dated in the range with a quantity strictly between 0 and 100. The
 * maternity/paternity helpers take the first VariacionPeriodoIT of that type with a positive
 * partial percentage and compare dates against the leave bounds that variation evaluates for this
 * calculation. The With methods throw NoSePuedeGenerarNominaException before changing any state,
 * then add salary concepts through BuscarYAnyadirConceptoSalarialPorVariacion.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Written only by WithDiasAbsentismo, after its checks pass.
        /// </summary>
        private VariacionDiaYHora VariacionAbsentismo { get; set; }

        /// <summary>
        /// Read by every ERE helper in this file and given precedence over their optional
        /// variacionERE argument, so the argument is used only while this is null.
        /// </summary>
        public VariacionDiaYHora VariacionDiasExpedienteRegulacion { get; set; }

        /// <summary>
        ///     de eventuales por dias o por mes, se aplica el procentaje del ExpedienteRegulacion o bien de la variacion
        /// </summary>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <param name="variacionERE"></param>
        /// <returns></returns>
        internal decimal GetPorcentajeEreParcial(DateTime desde, DateTime hasta, VariacionDiaYHora variacionERE = null)
        {
            // Stays 1 when there is no variation or no partial day in range, so callers
            // multiplying by it leave amounts unchanged.
            decimal porcentajeEreParcial = decimal.One; //100%
            var variacion = VariacionDiasExpedienteRegulacion ?? variacionERE;
            if (variacion != null)
            {
                // Days at 0 or 100 are excluded, so only partial days count; a full 100 day never
                // lowers the average.
                var diasERE = (decimal)variacion.Dias.ToList().Count(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero); //dias
                if (diasERE > decimal.Zero)
                {
                    // Average partial percentage as a fraction: entries of 50 and 25 in range give
                    // diasERE 2, sum 75, and 75 / 2 / 100 = 0.375.
                    porcentajeEreParcial = variacion.Dias.Where(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero).Sum(x => x.Cantidad) / diasERE / 100.0m; //Porcentaje
                }
            }
            return porcentajeEreParcial;
        }

        /// <summary>
        ///     de eventuales por dias o por mes, se aplica el procentaje del trabajado: 100% - EreParcial
        /// </summary>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <param name="variacionERE"></param>
        /// <returns></returns>
        internal decimal GetPorcentajeEreParcialTrabajado(DateTime desde, DateTime hasta, VariacionDiaYHora variacionERE = null)
        {
            // Same filter and default as GetPorcentajeEreParcial, but the average is taken over
            // the complement of each day's quantity.
            decimal porcentajeEreParcialTrabajado = decimal.One; //100%
            var variacion = VariacionDiasExpedienteRegulacion ?? variacionERE;
            if (variacion != null)
            {
                var diasERE = (decimal)variacion.Dias.ToList().Count(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero); //dias
                if (diasERE > decimal.Zero)
                {
                    // For the entries 50 and 25 this sums 50 + 75 = 125, and 125 / 2 / 100 =
                    // 0.625, which is 1 minus GetPorcentajeEreParcial for the same range.
                    porcentajeEreParcialTrabajado = variacion.Dias.Where(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero).Sum(x => 100.0m - x.Cantidad) / diasERE / 100.0m; //Porcentaje
                }
            }
            return porcentajeEreParcialTrabajado;
        }

        /// <summary>
        ///     de eventuales por dias o por mes, se aplica el procentaje del trabajado: 100% - EreParcial
        /// </summary>
        /// <param name="dias"></param>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <param name="variacionERE"></param>
        /// <returns></returns>
        internal decimal GetDiasEreParcialTrabajado(decimal dias, DateTime desde, DateTime hasta, VariacionDiaYHora variacionERE = null)
        {
            // When no partial ERE day falls in range, dias is returned as given and this default
            // is never applied.
            decimal porcentajeEreParcialTrabajado = decimal.One; //100%
            var variacion = VariacionDiasExpedienteRegulacion ?? variacionERE;
            if (variacion != null)
            {
                var diasERE = (decimal)variacion.Dias.ToList().Count(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero); //dias
                if (diasERE > decimal.Zero)
                {
                    // Same worked fraction as GetPorcentajeEreParcialTrabajado.
                    porcentajeEreParcialTrabajado = variacion.Dias.Where(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero).Sum(x => 100.0m - x.Cantidad) / diasERE / 100.0m; //Porcentaje
                    // Aplico los decimales dependiendo de si es un mes completo o no.
                    if (dias <= diasERE || diasERE == desde.TotalDays(desde.EndOfMonth()))
                    {
                        // With dias 30 and the 0.625 fraction this gives 18.750; the result passes
                        // through Redondear(3).
                        dias = (dias * porcentajeEreParcialTrabajado).Redondear(3); //No aplicar a efectos deducciones.
                    }
                    else if (dias > diasERE)
                    {
                        // diasERE + (dias - diasERE) equals dias, so this branch yields the same
                        // product as the first one.
                        dias = ((diasERE + (dias - diasERE)) * porcentajeEreParcialTrabajado).Redondear(3); //No aplicar a efectos deducciones.
                    }
                }
            }
            return dias;
        }

        /// <summary>
        ///     de eventuales por dias o por mes, se aplica el procentaje del trabajado: 100% - EreParcial
        /// </summary>
        /// <param name="dias"></param>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <param name="variacionERE"></param>
        /// <returns></returns>
        internal decimal GetDiasEreParcialNoTrabajado(decimal dias, DateTime desde, DateTime hasta, VariacionDiaYHora variacionERE = null)
        {
            // Mirrors GetDiasEreParcialTrabajado but scales dias by the ERE fraction itself rather
            // than its complement.
            decimal porcentajeEreParcialNoTrabajado = decimal.One; //100%
            var variacion = VariacionDiasExpedienteRegulacion ?? variacionERE;
            if (variacion != null)
            {
                var diasERE = (decimal)variacion.Dias.ToList().Count(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero); //dias
                if (diasERE > decimal.Zero)
                {
                    // With entries 50 and 25 the fraction is 0.375, so dias 30 becomes 11.250
                    // below.
                    porcentajeEreParcialNoTrabajado = variacion.Dias.Where(x => x.Fecha.Between(desde, hasta) && x.Cantidad < 100.0m && x.Cantidad > decimal.Zero).Sum(x => x.Cantidad) / diasERE / 100.0m; //Porcentaje
                    // Aplico los decimales dependiendo de si es un mes completo o no.
                    if (dias <= diasERE || diasERE == desde.TotalDays(desde.EndOfMonth()))
                    {
                        dias = (dias * porcentajeEreParcialNoTrabajado).Redondear(3); //No aplicar a efectos deducciones.
                    }
                    else if (dias > diasERE)
                    {
                        dias = ((diasERE + (dias - diasERE)) * porcentajeEreParcialNoTrabajado).Redondear(3); //No aplicar a efectos deducciones.
                    }
                }
            }
            return dias;
        }

        /// <summary>
        /// Returns a percentage on a 0–100 scale, not a fraction, for a single date.
        /// </summary>
        internal decimal GetPorcentajeDiaEreParcialTrabajado(DateTime fecha)
        {
            decimal porcentajeEreDiaParcialTrabajado = 100.0m; //100%
            if (VariacionDiasExpedienteRegulacion != null && VariacionDiasExpedienteRegulacion.Dias != null)
            {
                // Matches the date with ==, so a fecha carrying a time of day will not match an
                // entry stored at midnight; the first partial entry wins if several share the
                // date.
                var diaEre = VariacionDiasExpedienteRegulacion.Dias.Where(x => x.Fecha == fecha && x.Cantidad > decimal.Zero && x.Cantidad < 100.0m).FirstOrDefault();
                if (diaEre != null)
                {
                    // An entry of 40 gives 60; dates with no partial entry keep 100.
                    porcentajeEreDiaParcialTrabajado = 100.0m - diaEre.Cantidad;
                }
            }
            return porcentajeEreDiaParcialTrabajado;
        }

        /// <summary>
        /// Returns decimal.One when periodo.Variacion is null or no partial maternity/paternity
        /// leave exists, and 100 minus PorcentajeITParcial otherwise.
        /// </summary>
        internal decimal GetPorcentajeMaternidadPaternidadParcialTrabajado(PeriodoCalculoNomina periodo)
        {
            decimal porcentajeMaternidadPaternidadParcialTrabajado = decimal.One; //100%
            if (periodo.Variacion != null)
            {
                // The leave is searched in this.Variaciones, not in periodo.Variacion; periodo
                // only decides whether the lookup runs.
                var bajaMatPat = this.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && x.PorcentajeITParcial > decimal.Zero).FirstOrDefault();
                if (bajaMatPat != null)
                {
                    porcentajeMaternidadPaternidadParcialTrabajado = 100.0m - bajaMatPat.PorcentajeITParcial;
                }
            }
            return porcentajeMaternidadPaternidadParcialTrabajado;
        }

        /// <summary>
        /// Percentage on a 0–100 scale; dates outside the leave bounds, or having no partial leave
        /// at all, keep 100.
        /// </summary>
        internal decimal GetPorcentajeDiaMaternidadPaternidadParcialTrabajado(DateTime fecha)
        {
            decimal porcentajeDiaMaternidadPaternidadParcialTrabajado = 100.0m; //100%
            var bajaMatPat = this.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && x.PorcentajeITParcial > decimal.Zero).FirstOrDefault();
            if (bajaMatPat != null)
            {
                // Leave bounds are evaluated by the variation against this calculation rather than
                // read from stored fields.
                DateTime fechaDesde = bajaMatPat.EvaluarInicioDeLaBaja(this);
                DateTime fechaHasta = bajaMatPat.EvaluarFinDeLaBaja(this);
                if (fecha.Between(fechaDesde, fechaHasta))
                {
                    porcentajeDiaMaternidadPaternidadParcialTrabajado = 100.0m - bajaMatPat.PorcentajeITParcial;
                }
            }
            return porcentajeDiaMaternidadPaternidadParcialTrabajado;
        }

        /// <summary>
        /// Counterpart of GetPorcentajeDiaMaternidadPaternidadParcialTrabajado that returns the
        /// leave's own partial percentage inside its bounds.
        /// </summary>
        internal decimal GetPorcentajeDiaMaternidadPaternidadParcialNoTrabajado(DateTime fecha)
        {
            decimal porcentajeDiaMaternidadPaternidadParcialTrabajado = 100.0m; //100%
            var bajaMatPat = this.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && x.PorcentajeITParcial > decimal.Zero).FirstOrDefault();
            if (bajaMatPat != null)
            {
                DateTime fechaDesde = bajaMatPat.EvaluarInicioDeLaBaja(this);
                DateTime fechaHasta = bajaMatPat.EvaluarFinDeLaBaja(this);
                if (fecha.Between(fechaDesde, fechaHasta))
                {
                    porcentajeDiaMaternidadPaternidadParcialTrabajado = bajaMatPat.PorcentajeITParcial;
                }
            }
            return porcentajeDiaMaternidadPaternidadParcialTrabajado;
        }

        /// <summary>
        /// Without a partial maternity/paternity leave, dias is returned unchanged and the date
        /// range is never examined.
        /// </summary>
        internal decimal GetDiasMatPatParcialTrabajado(decimal dias, DateTime desde, DateTime hasta)
        {
            var varMatPat = this.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && x.PorcentajeITParcial > decimal.Zero).FirstOrDefault();
            if (varMatPat != null)
            {
                var fechaDesde = varMatPat.EvaluarInicioDeLaBaja(this);
                var fechaHasta = varMatPat.EvaluarFinDeLaBaja(this);
                // Worked fraction: a PorcentajeITParcial of 40 gives 0.6 counted for each day
                // under leave.
                var pct = (100.0m - varMatPat.PorcentajeITParcial) / 100.0m;

                // Needed because the do-while body below always runs once, which would count a day
                // even for an empty range.
                if (desde > hasta) return decimal.Zero;

                // Drops the time of day from desde so the day-by-day walk steps through whole
                // dates up to hasta.
                var currDate = new DateTime(desde.Year, desde.Month, desde.Day, 0, 0, 0);
                decimal calc = decimal.Zero;
                do
                {
                    if (currDate.Between(fechaDesde, fechaHasta))
                    {
                        // With two days outside the leave and three inside at 0.6, the total is 2
                        // + 3 × 0.6 = 3.8, ignoring the incoming dias value.
                        calc = calc + (decimal.One * (pct).Redondear(3));
                    }
                    else
                    {
                        calc += decimal.One;
                    }
                    currDate = currDate.AddDays(1);
                } while (currDate <= hasta);
                dias = calc;
            }
            return dias;
        }

        /// <summary>
        /// Same day-by-day walk as GetDiasMatPatParcialTrabajado, but leave days count the partial
        /// percentage itself.
        /// </summary>
        internal decimal GetDiasMatPatParcialNoTrabajado(decimal dias, DateTime desde, DateTime hasta, VariacionDiaYHora variacionERE = null)
        {
            var varMatPat = this.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad && x.PorcentajeITParcial > decimal.Zero).FirstOrDefault();
            if (varMatPat != null)
            {
                var fechaDesde = varMatPat.EvaluarInicioDeLaBaja(this);
                var fechaHasta = varMatPat.EvaluarFinDeLaBaja(this);
                // A PorcentajeITParcial of 40 makes each leave day count 0.4, so two days outside
                // and three inside total 3.2.
                var pct = varMatPat.PorcentajeITParcial / 100.0m;

                if (desde > hasta) return decimal.Zero;

                var currDate = new DateTime(desde.Year, desde.Month, desde.Day, 0, 0, 0);
                decimal calc = decimal.Zero;
                do
                {
                    if (currDate.Between(fechaDesde, fechaHasta))
                    {
                        calc = calc + (decimal.One * (pct).Redondear(3));
                    }
                    else
                    {
                        calc += decimal.One;
                    }
                    currDate = currDate.AddDays(1);
                } while (currDate <= hasta);
                dias = calc;
            }
            return dias;
        }

        /// <summary>
        /// NO PUEDE APLICARSE CUANDO ES PLURIEMPLEDO SE MULTIPLICA MAL PORQUE UTILIZA LOS DIAS DEVENGADOS!!!!
        /// </summary>
        /// <param name="variacion"></param>
        internal void WithDiasAbsentismo(VariacionDiaYHora variacion)
        {
            // The ownership check comes first, so a variation belonging to another calculation is
            // rejected whatever its type.
            if (!variacion.PerteneceAlCalculo(this)) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));
            if (variacion.Tipo != TipoDiaYHoraEnum.DiasAbstencion) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasDevengados"));
            // The absence concept is added only when the worker's record carries an absence day
            // value; the variation is stored either way.
            if (this.Ficha.DatosConceptosSalariales.TieneValorDiaAbsentismo)
            {
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.Absentismo);
            }
            this.VariacionAbsentismo = variacion;
        }

        internal void WithEnfermedadComunOAccidenteDeTrabajoNoLaboral(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(this)) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));
            // Four situation types are accepted here; any other type, including
            // maternity/paternity, must go through its own With method.
            if (!(variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoAplicarVariacionXNoTipoEnfermedadAccidenteNoLaboral"));
            // Registers the period for benefit calculation before any salary concept is added.
            AnyadirVariacionITAlCalculoDePrestaciones(variacion);
            // The INSS indemnity is skipped for agrarian, artists, sea zone/group, integrated
            // civil servant and household employee calculations, even when the variation requests
            // it.
            if (variacion.AnyadirIndemnizacionINSS && !this.EsCalculoNominaRegimenAgrario && !this.EsCalculoRegimenArtistas && !this.EsCalculoRegimenMarZonaGrupo && !this.AplicaFuncionariosIntegradosAyuntamientos() && !this.EsCalculoRegimenEmpleadosHogar)
            {
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS);
            }
            if (variacion.AnyadirPrestacionEmpresa && !this.AplicaFuncionariosIntegradosAyuntamientos())
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.PrestacionITEmpresa);
            // The sickness guarantee concept is added whenever both validations pass, independent
            // of the flags above.
            BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.GarantiaEnfermedad);
        }

        internal void WithMaternidadPaternidad(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(this)) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));
            // Only MaternidadPaternidad variations are allowed, which is the type the partial
            // helpers in this file look up in Variaciones.
            if (variacion.Tipo != TipoSituacionPeriodoEnum.MaternidadPaternidad) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoAplicarVariacionXNoTipoMaternidadPaternidad"));
            AnyadirVariacionITAlCalculoDePrestaciones(variacion);
            BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.GarantiaMaternidad);
            // Unlike the sickness case, integrated civil servant and household employee
            // calculations are not excluded from this indemnity.
            if (variacion.AnyadirIndemnizacionINSS && !this.EsCalculoNominaRegimenAgrario && !this.EsCalculoRegimenArtistas && !this.EsCalculoRegimenMarZonaGrupo)
            {
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.IndemnizacionMaternidadINSS);
            }
        }

        internal void WithRiesgoDuranteElEmbarazo(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(this)) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));
            // Follows the same sequence as WithMaternidadPaternidad: validate, register for
            // benefits, add the guarantee, then the conditional INSS indemnity.
            if (variacion.Tipo != TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo) throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoAplicarVariacionXNoRiesgoEmbarazo"));
            AnyadirVariacionITAlCalculoDePrestaciones(variacion);
            BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.GarantiaRiesgoEmbarazo);
            // The INSS indemnity needs the variation flag and a calculation outside the agrarian,
            // artists and sea zone/group regimes.
            if (variacion.AnyadirIndemnizacionINSS && !this.EsCalculoNominaRegimenAgrario && !this.EsCalculoRegimenArtistas && !this.EsCalculoRegimenMarZonaGrupo)
            {
                BuscarYAnyadirConceptoSalarialPorVariacion((int)ConceptosNominaEnum.IndemnizacionRiesgoEmbarazoINSS);
            }

        }
    }
}
