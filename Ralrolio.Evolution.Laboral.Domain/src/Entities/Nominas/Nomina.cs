using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class Nomina : Sueldo
    {
        #region Properties

        /// <summary>
        /// Días de cotización del trabajador
        /// </summary>
        public decimal DiasCotizados { get; set; }
        /// <summary>
        /// Días de cotizacion del mes
        /// </summary>        
        public decimal DiasCotizadosAlta { get; set; }
        public decimal? ImporteExcentoIrpfRD349 { get; set; }
        /// <summary>
        /// IT
        /// </summary>
        public decimal DiasCotizadosIT { get; set; }
        /// <summary>
        /// Días devengados del trabajador
        /// </summary>        
        public decimal DiasDevengados { get; set; }
        /// <summary>
        /// Días de vacaciones del trabajador
        /// </summary>
        public decimal DiasVacaciones { get; set; }
        /// <summary>
        /// BASE COTIZACION en la nomina (Deducciones)
        /// </summary>
        public decimal BC { get; set; }
        /// <summary>
        /// BASE COTIZACIÓN CONTINGENCIAS COMUNES DEL PROPIO MES
        /// </summary>
        public decimal BCC { get; set; }
        /// <summary>
        /// BASE COTIZACIÓN POR CONTINGENCIAS PROFESIONALES DEL PROPIO MES
        /// </summary>
        public decimal BCP { get; set; }

        /// <summary>
        /// Ejercicio (año) de la nómina: el de su fecha de inicio
        /// </summary>
        public int Ejercicio
        {
            get { return FechaInicio.Year; }
        }

        public decimal ImporteMensualCC { get; set; }
        public decimal ImportePagasDistribuidas { get; set; }
        public decimal ImporteProrrata { get; set; }
        /// <summary>
        /// Cantidad para poder usar en HORAS-EXTRA
        /// </summary>
         [Obsolete]   
        public decimal BaseHorasExtra { get; set; }

        public decimal ImporteCotizadoBaseMinimaCC { get; set; }
        public decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC { get; set; }
        public decimal ImporteCotizadoBaseMinimaAbsentismoCC { get; set; }
        public decimal ImporteCotizadoBaseMinimaCP { get; set; }
        public decimal ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP { get; set; }
        public decimal ImporteCotizadoBaseMinimaAbsentismoCP { get; set; }

        public decimal ImporteIndemnizacionRiesgoEmbarazo { get; set; }
        public decimal IndemnizacionMaternidadPaternidad { get; set; }
        #endregion

        #region Overrides
        public override decimal? BCPEnAlta
        {
            get
            {
                // The getter writes zero back into the base when the value is null. After the
                // first read the value is never null, and readers can treat it as non-nullable.
                if (base.BCPEnAlta == null)
                {
                    base.BCPEnAlta = decimal.Zero;
                }
                return base.BCPEnAlta;
            }
            set
            {
                base.BCPEnAlta = value;
            }
        }
        /// <summary>
        /// Null is turned into zero on read and stored, the same way as BCPEnAlta.
        /// </summary>
        public override decimal? BCCIncapacidadTemporal
        {
            get
            {
                if (base.BCCIncapacidadTemporal == null)
                {
                    base.BCCIncapacidadTemporal = decimal.Zero;
                }
                return base.BCCIncapacidadTemporal;
            }
            set
            {
                base.BCCIncapacidadTemporal = value;
            }
        }
        /// <summary>
        /// Null is turned into zero on read and stored, the same way as BCPEnAlta.
        /// </summary>
        public override decimal? BCPIncapacidadTemporal
        {
            get
            {
                if (base.BCPIncapacidadTemporal == null)
                {
                    base.BCPIncapacidadTemporal = decimal.Zero;
                }
                return base.BCPIncapacidadTemporal;
            }
            set
            {
                base.BCPIncapacidadTemporal = value;
            }
        }
        /// <summary>
        /// Null is turned into zero on read and stored, the same way as BCPEnAlta.
        /// </summary>
        public override decimal? BCCEnAlta
        {
            get
            {
                if (base.BCCEnAlta == null)
                {
                    base.BCCEnAlta = decimal.Zero;
                }
                return base.BCCEnAlta;
            }
            set
            {
                base.BCCEnAlta = value;
            }
        }
        #endregion

        #region Pagas Extras
        /// <summary>
        /// Coleccion de recibos de pagas extraordinarias imputables a la actual nomina
        /// </summary>
        public virtual IList<ReciboPagaExtra> RecibosPagaExtra { get; set; }

        /// <summary>
        /// Indica si existen pagas extraordinarias incluidas en un recibo 
        /// diferente al actual.
        /// </summary>
        public bool HasPagasExtraEnReciboAparte
        {
            get
            {
                // A null collection and an empty collection both mean there are no separate
                // receipts.
                if (this.RecibosPagaExtra == null)
                    return false;

                if (this.RecibosPagaExtra.Count > 0)
                {
                    return this.RecibosPagaExtra.Any(r => r.ReciboSeparado);
                }
                return false;
            }
        }
        #endregion

        #region Finiquito

        /// <summary>
        /// Añade un recibo de finiquito al recibo de nómina actual
        /// </summary>
        /// <param name="finiquito"></param>
        public void WithReciboFiniquito(ReciboFiniquito finiquito)
        {
            if (finiquito == null) throw new ArgumentNullException("finiquito");
            this.ReciboFiniquito = finiquito;
        }

        public bool HasReciboFiniquito
        {
            get
            {
                return this.ReciboFiniquito != null;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Permite agregar un recibo de paga extraordinaria de manera segura, en caso de ya existe el recibo para el pago la operacion no hace nada, por lo cual 
        ///no peude existir dos pagas extraordinarias iguales en los recibos de una misma nomina.
        /// </summary>
        /// <param name="recibo"></param>
        public void AnyadirReciboPagaExtra(ReciboPagaExtra recibo)
        {
            if (recibo == null) throw new ArgumentNullException("recibo");
            if (this.RecibosPagaExtra == null) this.RecibosPagaExtra = new List<ReciboPagaExtra>();

            // Receipts are unique per CodigoPagaExtra. A duplicate code is silently ignored, and
            // the duplicate is not linked back to this payslip either.
            bool isthere = this.RecibosPagaExtra.Any(x => x.CodigoPagaExtra == recibo.CodigoPagaExtra);
            if (!isthere)
            {
                this.RecibosPagaExtra.Add(recibo);
                // Linking happens only after the Add, so only receipts held in the collection
                // point back to this payslip.
                recibo.WithNomina(this);
            }
        }

        /// <summary>
        /// Actualiza los totales del recibo.
        /// </summary> 
        public override void Actualizar()
        {
            // Concepts flagged EsDeduccion never count here, even when they carry a Devengo
            // amount. They are summed separately below.
            var conceptosDevengo = ConceptosSalariales.Where(x => (x.Devengo != decimal.Zero
                                                                   || x.Deduccion != decimal.Zero)
                                                                   && !x.EsDeduccion);

            // Each accrual line adds its Devengo and subtracts its Deducción, so a line with
            // Devengo 100 and Deducción 20 adds 80 to TotalDevengos. Lines where both amounts are
            // zero are left out of the filter.
            this.TotalDevengos = conceptosDevengo.Sum(x => (decimal.MinusOne * x.Deduccion + x.Devengo));

            var conceptosDeduccion = ConceptosSalariales.Where(x => x.EsDeduccion);

            // The sign is mirrored for deductions: Deducción 50 with Devengo 10 adds 40 to
            // TotalDeducciones.
            this.TotalDeducciones = conceptosDeduccion.Sum(x => x.Deduccion - x.Devengo);

            // The net amount depends on both totals above, so both must be computed before this
            // line. With 1000 accrued and 150 deducted, LiquidoPercibir is 850.
            this.LiquidoPercibir = TotalDevengos - TotalDeducciones;
        }

        /// <summary>
        /// Conceptos salariales que aparecen en la nomina
        /// </summary>
        public IList<ConceptoSalarialNomina> ConceptosSalariales
        {
            // A new list is built on every call, so adding to it does not change Conceptos.
            // Returns an empty list when Conceptos is null.
            get
            {
                var result = new List<ConceptoSalarialNomina>();
                if (Conceptos == null) return result;

                foreach (var c in Conceptos)
                {
                    if (c is ConceptoSalarialNomina) result.Add(c as ConceptoSalarialNomina);
                }

                return result;
            }
        }

        /// <summary>
        /// Conceptos salariales que aparecen en el TC2 del trabajador adscritos al informe
        /// </summary>
        public IList<ConceptoAportacionEmpresa> AportacionesEmpresa
        {
            // A new filtered list is built on every call. Changes made to it are not kept.
            get
            {
                var result = new List<ConceptoAportacionEmpresa>();
                if (Conceptos == null) return result;

                foreach (var c in Conceptos)
                {
                    if (c is ConceptoAportacionEmpresa)
                        result.Add(c as ConceptoAportacionEmpresa);
                }

                return result;
            }
        }

        internal Nomina WithHistorico(DatosCalculoNomina historico)
        {
            if (historico == null) throw new ArgumentNullException("historico");
            this.DatosCalculoNomina = historico;
            return this;
        }

        #endregion

        public override decimal GetBCCTotal()
        {
            // Training workers use the base class calculation. Everyone else uses the stored BCC
            // as it stands.
            return this.EsTrabajadorFormacion.Safe() ? base.GetBCCTotal() : this.BCC;
        }
        
        public override decimal GetBCPTotal()
        {
            return this.EsTrabajadorFormacion.Safe() ? base.GetBCPTotal() : this.BCP;
        }

        public override decimal GetImporteCotizadoBaseMinima()
        {
            // Only the CC absence and unpaid-leave amounts are summed here. The CP amounts and
            // ImporteCotizadoBaseMinimaCC are not included.
            return ImporteCotizadoBaseMinimaAbsentismoCC + ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;
        }

        #region Finiquito

        public bool HasFiniquito { get; set; }
        public virtual ReciboFiniquito ReciboFiniquito { get; set; }
        public decimal ImporteFiniquito { get; set; }
        public decimal Indeminizacion { get; set; }
        public decimal DiasAlta { get; set; }

        internal bool AnyadirDescuentoEnPagaExtraFiniquito(DescuentoDeuda descuento, Sueldo recibo, Ralrolio.Evolution.Laboral.Domain.Calculos.CalculoNominaBase calculo)
        {
            // A null receipt returns false without applying the discount.
            if (recibo == null) return false;

            recibo.AnyadirDescuento(descuento, calculo);

            // Returns true only when the receipt still has a positive net amount after the
            // discount is applied.
            return (recibo.LiquidoPercibir > decimal.Zero);
        }

        /// <summary>
        /// Gives the same result as HasReciboFiniquito. Both depend only on ReciboFiniquito and not
        /// on the HasFiniquito flag.
        /// </summary>
        public bool HasCartaDeFiniquitos
        {
            get
            {
                return this.ReciboFiniquito != null;
            }
        }

        #endregion
    }
}
