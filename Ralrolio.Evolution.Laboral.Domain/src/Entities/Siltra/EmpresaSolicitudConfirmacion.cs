/*
 * Confirmation request that adds a period range, liquidation type, control date, liquidation
 * number, CCC and Regimen to the base company request. Most fluent methods return the typed
 * instance for chaining, but both WithTipoLiquidacion overloads return object, so a chain that
 * continues after them needs a cast back to EmpresaSolicitudConfirmacion.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class EmpresaSolicitudConfirmacion : EmpresaSolicitud
    {
        public DateTime PeriodoDesde { get; set; }

        public DateTime PeriodoHasta { get; set; }

        public TipoLiquidacion Tipo { get; set; }

        public DateTime FechaControl { get; set; }

        public string NumeroLiquidacion { get; set; }

        /// <summary>
        /// Set independently of the inherited CodigoCuentaCotizacion; nothing here keeps the two in
        /// step.
        /// </summary>
        public string CCC { get; set; }

        public string Regimen { get; set; }

        #region Métodos Fluent
        public EmpresaSolicitudConfirmacion WithPeriodoDesde(DateTime periodoDesde)
        {
            this.PeriodoDesde = periodoDesde;

            return this;
        }

        public EmpresaSolicitudConfirmacion WithPeriodoHasta(DateTime periodoHasta)
        {
            this.PeriodoHasta = periodoHasta;

            return this;
        }

        /// <summary>
        /// Virtual, and wraps the enum value in a new TipoLiquidacion on each call.
        /// </summary>
        public virtual object WithTipoLiquidacion(TipoLiquidacionEnum tipo)
        {
            this.Tipo = new TipoLiquidacion(tipo);

            return this;
        }
        
        public object WithTipoLiquidacion(TipoLiquidacion tipo)
        {
            // Only null is rejected here; the enum overload always assigns a newly constructed
            // TipoLiquidacion.
            if(tipo == null)
                throw new ArgumentNullException("tipo");

            this.Tipo = tipo;

            return this;
        }

        public EmpresaSolicitudConfirmacion WithFechaControl(DateTime fechaControl)
        {
            this.FechaControl = fechaControl;

            return this;
        }

        public EmpresaSolicitudConfirmacion WithCCC(string ccc)
        {
            // WithCCC and WithRegimen reject null but accept an empty string;
            // WithNumeroLiquidacion accepts null as well.
            if (ccc == null)
                throw new ArgumentNullException("CCC");

            this.CCC = ccc;

            return this;
        }

        public EmpresaSolicitudConfirmacion WithRegimen(string regimen)
        {
            if (regimen == null)
                throw new ArgumentNullException("Regimen");

            this.Regimen = regimen;

            return this;
        }

        public EmpresaSolicitudConfirmacion WithNumeroLiquidacion(string numeroLiquidacion)
        {
            this.NumeroLiquidacion = numeroLiquidacion;

            return this;
        }
        #endregion
    }
}
