/*
 * Gathers a payroll calculation's leave periods and turns them into per-period benefit amounts,
 * then reports those amounts as totals by leave type. Periods are registered through AddVariacion.
 * CalcularImportes then runs a factory-chosen calculator for each period and stores the resulting
 * ImporteVariacionIT entries. The amount, day and base properties filter the stored entries into
 * four groups (common illness, work accident, maternity/paternity, pregnancy risk) and sum them.
 * They read zero until the calculation has run, so periods must be added first, then calculated,
 * then read. The Has… flags and the DiasADescontar… methods work from the registered periods
 * rather than from the stored amounts.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoPrestacionEIndemnizacion
    {
        /// <summary>
        /// Payroll calculation this instance belongs to, set only by the constructor; used to check
        /// that periods belong to it and passed to every calculator.
        /// </summary>
        CalculoNominaBase CalculoNomina { get; set; }
        /// <summary>
        /// Becomes true at the end of CalcularImportes and is reset only by a call with a positive
        /// arrears base; while false, every amount, day and base property yields zero.
        /// </summary>
        public Boolean Calculada { get; private set; } = false;

        /// <summary>
        /// Sums PrestacionEmpresaNoCotizaEnAlta over the common-illness group; unlike most other
        /// amount properties, the total is not passed through Redondear.
        /// </summary>
        public decimal ImportePrestacionEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportesEnfermedadComun.Sum(x => x.PrestacionEmpresaNoCotizaEnAlta);
            }
        }
        /// <summary>
        /// Sums DiasBajaNatural of the common-illness group entries; no rounding is applied.
        /// </summary>
        public decimal CantidadDiasEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportesEnfermedadComun.Sum(x => x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Flattens the ImportePrestacionOGarantia lines of every common-illness entry, skipping
        /// entries whose list is null, and counts Garantia lines with a positive Importe. For
        /// example, lines [Garantia 10, Garantia 0] and [Garantia 5] give 2. The result is a line
        /// count returned as decimal.
        /// </summary>
        public decimal CantidadDiasGarantiaEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesEnfermedadComun)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia && x.Importe > decimal.Zero).Count();
            }
        }
        /// <summary>
        /// Same flattening as the garantía count, but counts only IndemnizacionINSS lines that have
        /// CotizaEnAlta false and a positive Importe.
        /// </summary>
        public decimal CantidadDiasIndemnizacionEnfermedadINSS
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesEnfermedadComun)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.CotizaEnAlta == false
                    && x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Importe > decimal.Zero).Count();
            }
        }

        /// <summary>
        /// Same flattening again, counting PrestacionEmpresa lines with CotizaEnAlta false and a
        /// positive Importe.
        /// </summary>
        public decimal CantidadDiasPrestacionEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesEnfermedadComun)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.CotizaEnAlta == false && x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa && x.Importe > decimal.Zero).Count();
            }
        }

        /// <summary>
        /// Adds both INSS indemnity components of each entry and rounds only the final total, so
        /// the per-entry fractions accumulate before rounding.
        /// </summary>
        public decimal ImporteIndemnizacionEnfermedadINSS
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportesEnfermedadComun.Sum(x => x.IndemnizacionINSSNoCotizaEnAlta + x.IndemnizacionINSS75NoCotizaEnAlta).Redondear();
            }

        }

        /// <summary>
        /// Checks the four groups in a fixed order and returns true at the first one whose rounded
        /// INSS indemnity for this period is positive. Entries are matched by Variacion.Id, not by
        /// the equality used in BuscarImportePrestacion. Each group sums a different field: both
        /// components for common illness, only NoCotizaEnAlta for work accident, and
        /// IndemnizacionINSS for the other two.
        /// </summary>
        public bool HasPrestacionINSS(VariacionBase variacion)
        {
            if (!Calculada)
                return false;
            if (ImportePrestaciones == null)
                return false;
            if(ImportesEnfermedadComun.Where(x=>x.Variacion.Id == variacion.Id).Sum(x => x.IndemnizacionINSSNoCotizaEnAlta + x.IndemnizacionINSS75NoCotizaEnAlta).Redondear() > decimal.Zero)
                return true;
            if (ImportesAccidenteLaboral.Where(x => x.Variacion.Id == variacion.Id).Sum(x => x.IndemnizacionINSSNoCotizaEnAlta).Redondear() > decimal.Zero)
                return true;
            if (ImportesMaternidadPaternidad.Where(x => x.Variacion.Id == variacion.Id).Sum(x => x.IndemnizacionINSS).Redondear() > decimal.Zero)
                return true;
            if (ImportesRiesgoEmbarazo.Where(x => x.Variacion.Id == variacion.Id).Sum(x => x.IndemnizacionINSS).Redondear() > decimal.Zero)
                return true;
            return false;
        }
        /// <summary>
        /// The Garantia summed here may already have been reduced on the last calculated entry by
        /// CalcularImportes.
        /// </summary>
        public decimal ImporteGarantiaEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportesEnfermedadComun.Sum(x => x.Garantia).Redondear();
            }
        }
        /// <summary>
        /// Has no Calculada check of its own; ImportesAccidenteLaboral already yields an empty
        /// sequence before calculation, so this reads zero.
        /// </summary>
        public decimal ImporteIndemnizacionAccidenteLaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.IndemnizacionINSSNoCotizaEnAlta).Redondear();
            }
        }
        /// <summary>
        /// Decimal sum of DiasBajaNatural; zero before calculation through the same empty filter.
        /// </summary>
        public decimal CantidadDiasAccidentelaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Counts positive Garantia lines across the work-accident entries, flattening as the
        /// common-illness counters do.
        /// </summary>
        public decimal CantidadDiasGarantiaAccidentelaboral
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesAccidenteLaboral)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia && x.Importe > decimal.Zero).Count();
            }
        }
        /// <summary>
        /// Counts the work-accident IndemnizacionINSS lines with CotizaEnAlta false and a positive
        /// Importe.
        /// </summary>
        public decimal CantidadDiasIndemnizacionAccidentelaboral
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesAccidenteLaboral)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.CotizaEnAlta == false
                    && x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Importe > decimal.Zero).Count();
            }
        }

        /// <summary>
        /// Rounded sum of Garantia for the work-accident group.
        /// </summary>
        public decimal ImporteGarantiasAccidenteLaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.Garantia).Redondear();
            }
        }
        /// <summary>
        /// Uses the NoCotizaEnAlta company benefit, like the common-illness group.
        /// </summary>
        public decimal ImportePrestacionAccidenteLaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.PrestacionEmpresaNoCotizaEnAlta).Redondear();
            }
        }

        /// <summary>
        /// Rounded sum of Garantia for the pregnancy-risk group.
        /// </summary>
        public decimal ImporteGarantiasRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.Garantia).Redondear();
            }
        }
        /// <summary>
        /// Sums DiasBajaNatural for the pregnancy-risk entries.
        /// </summary>
        public decimal CantidadDiasRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Counts positive Garantia lines across the pregnancy-risk entries.
        /// </summary>
        public decimal CantidadDiasGarantiaRiesgoEmbarazo
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesRiesgoEmbarazo)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia && x.Importe > decimal.Zero).Count();
            }
        }

        /// <summary>
        /// Rounded sum of Garantia for the maternity/paternity group.
        /// </summary>
        public decimal  ImporteGarantiasMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.Garantia).Redondear();
            }
        }
        /// <summary>
        /// Sums DiasBajaNatural for the maternity/paternity entries.
        /// </summary>
        public decimal CantidadDiasMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Counts positive Garantia lines across the maternity/paternity entries.
        /// </summary>
        public decimal CantidadDiasGarantiaMaternidadPaternidad
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                IList<ImportePrestacionOGarantia> importesTipoPrestacion = new List<ImportePrestacionOGarantia>();
                foreach (ImporteVariacionIT importe in ImportesMaternidadPaternidad)
                {
                    if (importe.ImportesPrestacionesYGarantias != null)
                    {
                        foreach (ImportePrestacionOGarantia importePrestacion in importe.ImportesPrestacionesYGarantias)
                            importesTipoPrestacion.Add(importePrestacion);
                    }
                }
                return importesTipoPrestacion.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia && x.Importe > decimal.Zero).Count();
            }
        }

        /// <summary>
        /// Reads IndemnizacionINSS itself, not a NoCotizaEnAlta variant as the common-illness and
        /// work-accident groups do.
        /// </summary>
        public decimal ImporteIndemnizacionRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.IndemnizacionINSS).Redondear();
            }

        }
        /// <summary>
        /// Reads PrestacionEmpresa directly, with no NoCotizaEnAlta split.
        /// </summary>
        public decimal ImportePrestacionRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.PrestacionEmpresa).Redondear();
            }
        }
        /// <summary>
        /// Rounded sum of IndemnizacionINSS for maternity/paternity.
        /// </summary>
        public decimal ImporteIndemnizacionMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.IndemnizacionINSS).Redondear();
            }
        }
        /// <summary>
        /// Rounded sum of PrestacionEmpresa for maternity/paternity.
        /// </summary>
        public decimal ImportePrestacionMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.PrestacionEmpresa).Redondear();
            }
        }
        /// <summary>
        /// Groups four situation types as common illness. Entries with a null Variacion belong to
        /// no group, yet the ungrouped BCP/BCC totals below still count them. The result is a
        /// deferred query over the live list, so each read re-filters it.
        /// </summary>
        internal IEnumerable<ImporteVariacionIT> ImportesEnfermedadComun
        {
            get
            {
                if (!Calculada)
                    return new List<ImporteVariacionIT>();
                if (ImportePrestaciones == null)
                    return new List<ImporteVariacionIT>();
                return ImportePrestaciones.Where(x => x.Variacion != null && (x.Variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral
                    || x.Variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante
                    || x.Variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo
                    || x.Variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39));
            }
        }
        /// <summary>
        /// Single-type filter over the stored entries; empty before calculation.
        /// </summary>
        internal IEnumerable<ImporteVariacionIT> ImportesMaternidadPaternidad
        {
            get
            {
                if (!Calculada)
                    return new List<ImporteVariacionIT>();
                if (ImportePrestaciones == null)
                    return new List<ImporteVariacionIT>();
                return ImportePrestaciones.Where(x => x.Variacion != null && x.Variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad);
            }
        }
        /// <summary>
        /// Single-type filter for pregnancy risk; empty before calculation.
        /// </summary>
        internal IEnumerable<ImporteVariacionIT> ImportesRiesgoEmbarazo
        {
            get
            {
                if (!Calculada)
                    return new List<ImporteVariacionIT>();
                if (ImportePrestaciones == null)
                    return new List<ImporteVariacionIT>();
                return ImportePrestaciones.Where(x => x.Variacion != null && x.Variacion.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo);
            }
        }
        /// <summary>
        /// Single-type filter for work accident; empty before calculation.
        /// </summary>
        internal IEnumerable<ImporteVariacionIT> ImportesAccidenteLaboral
        {
            get
            {
                if (!Calculada)
                    return new List<ImporteVariacionIT>();
                if (ImportePrestaciones == null)
                    return new List<ImporteVariacionIT>();
                return ImportePrestaciones.Where(x => x.Variacion != null && x.Variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral);
            }
        }

        //BASES CONTINGENCIAS COMUNES, AT/EP
        //----------------    INCAPACIDAD TEMPORAL   --------------
        public decimal BCCEnfermedadComunAccidenteNoLaboral
        {
            // Sums each entry's base as stored, whereas the other three groups prorate the base by
            // days.
            get
            {
                return ImportesEnfermedadComun.Sum(x => x.BCCIncapacidadTemporal);
            }
        }
        public decimal BCPEnfermedadComunAccidenteNoLaboral
        {
            get
            {
                return ImportesEnfermedadComun.Sum(x => x.BCPIncapacidadTemporal);
            }
        }
        /// <summary>
        /// Prorates each base as BCC / DiasBaja * DiasBajaNatural, so 900 with DiasBaja 30 and
        /// DiasBajaNatural 10 gives 300. A zero DiasBaja is replaced by 1 to avoid
        /// DivideByZeroException, which makes the result base * DiasBajaNatural. Dividing before
        /// multiplying carries the quotient's decimal rounding into the product.
        /// </summary>
        public decimal BCCAccidenteLaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.BCCIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Same proration as BCCAccidenteLaboral, applied to the BCP base.
        /// </summary>
        public decimal BCPAccidenteLaboral
        {
            get
            {
                return ImportesAccidenteLaboral.Sum(x => x.BCPIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Same proration, for maternity/paternity.
        /// </summary>
        public decimal BCCMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.BCCIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Same proration, for the maternity/paternity BCP base.
        /// </summary>
        public decimal BCPMaternidadPaternidad
        {
            get
            {
                return ImportesMaternidadPaternidad.Sum(x => x.BCPIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Same proration, for pregnancy risk.
        /// </summary>
        public decimal BCCRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.BCCIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        /// <summary>
        /// Same proration, for the pregnancy-risk BCP base.
        /// </summary>
        public decimal BCPRiesgoEmbarazo
        {
            get
            {
                return ImportesRiesgoEmbarazo.Sum(x => x.BCPIncapacidadTemporal / (x.DiasBaja == decimal.Zero ? decimal.One : x.DiasBaja) * x.DiasBajaNatural);
            }
        }
        //  BCP  
        public decimal BCPIncapacidadTemporal
        {
            // Totals over every stored entry, with no type filter and no proration.
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCPIncapacidadTemporal);
            }
        }
        /// <summary>
        /// Sums the CotizaEnAlta share of the BCP base over all entries.
        /// </summary>
        public decimal BCPIncapacidadTemporalPorDiasEnAlta
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCPIncapacidadTemporalCotizaEnAlta);
            }
        }
        // Sin contabilizar prorrateo
        public decimal BCPIncapacidadTemporalPorTodosLosDias
        {
            // Sums the NoCotizaEnAlta share of the BCP base over all entries.
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCPIncapacidadTemporalNoCotizaEnAlta);
            }
        }
        //  BCC  
        public decimal BCCIncapacidadTemporal
        {
            // Unfiltered total of the BCC base.
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCCIncapacidadTemporal);
            }
        }
        /// <summary>
        /// Sums the CotizaEnAlta share of the BCC base over all entries.
        /// </summary>
        public decimal BCCIncapacidadTemporalPorDiasEnAlta
        {
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCCIncapacidadTemporalCotizaEnAlta);
            }
        }
        // Sin contabilizar prorrateo
        public decimal BCCIncapacidadTemporalPorTodosLosDias
        {
            // Sums the NoCotizaEnAlta share of the BCC base over all entries.
            get
            {
                if (!Calculada)
                    return decimal.Zero;
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestaciones.Sum(x => x.BCCIncapacidadTemporalNoCotizaEnAlta);
            }
        }
        /// <summary>
        /// Null until the first non-null entry is added during CalcularImportes, and set back to
        /// null when an arrears base is passed.
        /// </summary>
        internal IList<ImporteVariacionIT> ImportePrestaciones { get; set; }

        /// <summary>
        /// Adds the twelve rounded group amounts (company benefit, INSS indemnity and garantía for
        /// each of the four groups), so garantías count both here and in TotalGarantias.
        /// </summary>
        internal decimal TotalPrestaciones
        {
            get
            {
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImportePrestacionEnfermedadComun + ImporteIndemnizacionEnfermedadINSS + ImporteGarantiaEnfermedadComun +
                        ImporteGarantiasAccidenteLaboral + ImporteIndemnizacionAccidenteLaboral + ImportePrestacionAccidenteLaboral +
                        ImporteIndemnizacionRiesgoEmbarazo + ImporteGarantiasRiesgoEmbarazo + ImportePrestacionRiesgoEmbarazo +
                        ImporteGarantiasMaternidadPaternidad + ImporteIndemnizacionMaternidadPaternidad + ImportePrestacionMaternidadPaternidad;
            }
        }
        /// <summary>
        /// Adds the four rounded garantía totals only.
        /// </summary>
        internal decimal TotalGarantias
        {
            get
            {
                if (ImportePrestaciones == null)
                    return decimal.Zero;
                return ImporteGarantiaEnfermedadComun + ImporteGarantiasAccidenteLaboral +
                    ImporteGarantiasRiesgoEmbarazo + ImporteGarantiasMaternidadPaternidad;
            }
        }

        /// <summary>
        /// Same four types as ImportesEnfermedadComun but over the registered periods, so it has
        /// values before any calculation.
        /// </summary>
        IEnumerable<VariacionPeriodoIT> VariacionesEnfermedadComun
        {
            get
            {
                if (Variaciones == null)
                    return new List<VariacionPeriodoIT>();
                return Variaciones.Where(x => x.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral
                    || x.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante
                    || x.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo
                    || x.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39);
            }
        }

        IEnumerable<VariacionPeriodoIT> VariacionesAccidenteLaboral
        {
            get
            {
                if (Variaciones == null)
                    return new List<VariacionPeriodoIT>();
                return Variaciones.Where(x => x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral);
            }
        }

        IEnumerable<VariacionPeriodoIT> VariacionesMaternidadPaternidad
        {
            get
            {
                if (Variaciones == null)
                    return new List<VariacionPeriodoIT>();
                return Variaciones.Where(x => x.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad);
            }
        }
        IEnumerable<VariacionPeriodoIT> VariacionesRiesgoEmbarazo
        {
            get
            {
                if (Variaciones == null)
                    return new List<VariacionPeriodoIT>();
                return Variaciones.Where(x => x.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo);
            }
        }

        /// <summary>
        /// Registered periods in insertion order, without duplicates; CalcularImportes depends on
        /// that order to single out the last period.
        /// </summary>
        IList<VariacionPeriodoIT> Variaciones { get; set; }
        /// <summary>
        /// Derived from registered periods, not from amounts, so it can be true before
        /// CalcularImportes runs.
        /// </summary>
        public bool HasEnFermedadComun
        {
            get
            {
                return VariacionesEnfermedadComun.Count() > 0;
            }
        }
        /// <summary>
        /// True as soon as a maternity/paternity period is registered.
        /// </summary>
        public bool HasMaternidaPaternidad
        {
            get
            {
                return VariacionesMaternidadPaternidad.Count() > 0;
            }
        }
        /// <summary>
        /// True as soon as a pregnancy-risk period is registered.
        /// </summary>
        public bool HasRiesgoEmbarazo
        {
            get
            {
                return VariacionesRiesgoEmbarazo.Count() > 0;
            }
        }
        /// <summary>
        /// True as soon as a work-accident period is registered.
        /// </summary>
        public bool HasAccidenteLaboral
        {
            get
            {
                return VariacionesAccidenteLaboral.Count() > 0;
            }
        }
        /// <summary>
        /// Only the payroll reference is set; periods and amounts stay null until AddVariacion and
        /// CalcularImportes fill them.
        /// </summary>
        protected internal CalculoPrestacionEIndemnizacion(CalculoNominaBase calculo)
        {
            this.CalculoNomina = calculo;
        }

        /// <summary>
        /// Returns zero when no period of any type is registered; otherwise sums the days over the
        /// common-illness group.
        /// </summary>
        public decimal DiasADescontarPorEnfermedad(PagaExtra pagaExtra)
        {
            if (Variaciones == null)
                return decimal.Zero;
            return DiasADescontarEnPagasExtra(VariacionesEnfermedadComun, pagaExtra);
        }
        /// <summary>
        /// Same pattern, over the work-accident periods.
        /// </summary>
        internal decimal DiasADescontarPorAccidenteLaboral(PagaExtra pagaExtra)
        {
            if (Variaciones == null)
                return decimal.Zero;
            return DiasADescontarEnPagasExtra(VariacionesAccidenteLaboral, pagaExtra);
        }
        /// <summary>
        /// Same pattern, over the maternity/paternity periods.
        /// </summary>
        internal decimal DiasADescontarPorMaternidadPaternidad(PagaExtra pagaExtra)
        {
            if (Variaciones == null)
                return decimal.Zero;
            return DiasADescontarEnPagasExtra(VariacionesMaternidadPaternidad, pagaExtra);
        }
        /// <summary>
        /// Same pattern, over the pregnancy-risk periods.
        /// </summary>
        internal decimal DiasADescontarPorRiesgoEmbarazo(PagaExtra pagaExtra)
        {
            if (Variaciones == null)
                return decimal.Zero;
            return DiasADescontarEnPagasExtra(VariacionesRiesgoEmbarazo, pagaExtra);
        }
        /// <summary>
        /// Preconditions are checked in this order: a non-null period, membership in this payroll,
        /// then a completed calculation. It returns null when no entry was produced. The match uses
        /// ==, while HasPrestacionINSS compares Id.
        /// </summary>
        internal ImporteVariacionIT BuscarImportePrestacion(VariacionPeriodoIT variacion)
        {
            if (variacion == null)
                throw new ArgumentNullException("variacion");
            if (!variacion.PerteneceAlCalculo(CalculoNomina))
                throw new InvalidOperationException(
                    ResourceProviders.ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina")
                );
            if (!Calculada)
                throw new InvalidOperationException(
                    ResourceProviders.ResourceProviderFactory.TranslateLabel("NoBuscarPrestacionXNoCalculadoImportes")
                );
            if (ImportePrestaciones == null)
                return null;
            return ImportePrestaciones.FirstOrDefault(x => x.Variacion == variacion);
        }
        /// <summary>
        /// Either positive arrears base clears previous results and forces a recalculation. Because
        /// &amp;&amp; binds tighter than ||, the condition reads as (CC set and positive) or (CP
        /// set and positive). After such a run, Calculada is true, so a later call without arrears
        /// returns at the early exit and keeps those results.
        /// </summary>
        public void CalcularImportes(decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            //Si es un calculo de diferencias no se puede guardar
            if(baseRegDiariaAtrasoCC != null && baseRegDiariaAtrasoCC > 0 || baseRegDiariaAtrasoCP != null && baseRegDiariaAtrasoCP > 0)
            {
                ImportePrestaciones = null;
                Calculada = false;
            }
            // Results are computed only once per instance unless cleared by the arrears branch.
            if (Calculada)
                return;
            // A missing payroll throws. Missing periods return without setting Calculada, so a
            // later call runs again.
            if (CalculoNomina == null)
                throw new NoSePuedeCalcularLaPrestacionEIndemnizacionExceptionException(
                    ResourceProviders.ResourceProviderFactory
                        .TranslateLabel("NoCalcularSiCalculoNominaNull"));
            if (Variaciones == null)
                return;
            // For the last registered period only, restarGarantia is the sum of DiferenciaGarantia
            // over the entries already stored, and it is subtracted from that period's Garantia.
            // For example, stored differences 5 and 3 turn a Garantia of 100 into 92. IndexOf
            // identifies the last period reliably because AddVariacion rejects duplicates.
            foreach (VariacionPeriodoIT variacion in Variaciones)
            {
                decimal restarGarantia = new decimal();
                if(Variaciones.IndexOf(variacion) == Variaciones.Count - 1 && ImportePrestaciones != null && ImportePrestaciones.Count > 0)
                {
                    restarGarantia = ImportePrestaciones.Sum(x => x.DiferenciaGarantia);
                }

                // The calculator is chosen per period by the factory; a null result adds nothing
                // and, for the last period, drops the garantía deduction.
                IImporteVariacionITCalculator calculador = ImporteVariacionITCalculatorFactory.ObtenerCalculator(variacion);
                ImporteVariacionIT importe = calculador.Calcular(CalculoNomina, baseRegDiariaAtrasoCC, baseRegDiariaAtrasoCP);
                if (importe != null)
                {
                    importe.Garantia -= restarGarantia;
                    AddImportePrestacion(importe);
                }
            }
            // Set only after every period has been processed; an exception inside the loop leaves
            // it false with partial entries stored.
            Calculada = true;
        }
        /// <summary>
        /// Rejects periods of another payroll and ignores duplicates. A period added after
        /// calculation is not priced until the calculation is cleared, because Calculada stays
        /// true.
        /// </summary>
        internal void AddVariacion(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(CalculoNomina))
                throw new InvalidOperationException(
                    ResourceProviders.ResourceProviderFactory.TranslateLabel("NoAnyadirVariacionXNoPerteneceCalculoNomina")
                );
            if (Variaciones == null)
                Variaciones = new List<VariacionPeriodoIT>();
            if (!Variaciones.Contains(variacion))
                Variaciones.Add(variacion);
        }

        /// <summary>
        /// Before asking each calculator for the days, it makes sure the payroll's
        /// CalculoPrestacionesIT has calculated its amounts. An empty sequence returns 0 without
        /// triggering that calculation.
        /// </summary>
        decimal DiasADescontarEnPagasExtra(IEnumerable<VariacionPeriodoIT> variaciones, PagaExtra pagaExtra)
        {
            decimal diasADescontar = 0;
            foreach (VariacionPeriodoIT variacion in variaciones)
            {
                IImporteVariacionITCalculator calculador = ImporteVariacionITCalculatorFactory.ObtenerCalculator(variacion);
                if (CalculoNomina.CalculoPrestacionesIT != null && !CalculoNomina.CalculoPrestacionesIT.Calculada)
                    // Se calcula todo, para prever futuros cálculos a 31 de diciembre
                    CalculoNomina.CalculoPrestacionesIT.CalcularImportes();
                decimal dias = calculador.CalcularDiasADescontar(pagaExtra, CalculoNomina);
                diasADescontar += dias;
            }
            return diasADescontar;
        }
        /// <summary>
        /// Throws on null and skips an entry already present in the list, so an entry is not stored
        /// twice.
        /// </summary>
        void AddImportePrestacion(ImporteVariacionIT importe)
        {
            if (importe == null)
                throw new ArgumentNullException("importe");
            if (ImportePrestaciones == null)
                ImportePrestaciones = new List<ImporteVariacionIT>();
            if (!ImportePrestaciones.Contains(importe))
                ImportePrestaciones.Add(importe);
        }


    }
}
