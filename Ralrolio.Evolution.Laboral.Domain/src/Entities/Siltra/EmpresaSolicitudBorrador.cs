/*
 * Draft request that adds a Regimen, a period range, a control date and the AceptarBasesAnteriores
 * flag to the base company request. The flag and the control date have protected setters, so
 * outside code changes them only through the constructor or the fluent With methods, each of which
 * returns the same instance for chaining.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class EmpresaSolicitudBorrador : EmpresaSolicitud
    {
        public EmpresaSolicitudBorrador() { }

        /// <summary>
        /// Passes the company and account code to the base; FechaControl stays at default(DateTime)
        /// until WithFechaControl sets it.
        /// </summary>
        public EmpresaSolicitudBorrador(EmpresaLaboral empresaLaboral, bool aceptarBases, string codigoCuentaCotizacion)
            : base(empresaLaboral, codigoCuentaCotizacion)
        {
            this.AceptarBasesAnteriores = aceptarBases;
        }

        public bool AceptarBasesAnteriores { get; protected set; }

        public DateTime FechaControl { get; protected set; }

        #region Métodos Fluent

        public EmpresaSolicitudBorrador WithAceptarBasesAnteriores(bool aceptarBasesAnteriores)
        {
            this.AceptarBasesAnteriores = aceptarBasesAnteriores;

            return this;
        }

        public EmpresaSolicitudBorrador WithFechaControl(DateTime fechaControl)
        {
            this.FechaControl = fechaControl;

            return this;
        }

        public EmpresaSolicitudBorrador WithPeriodoDesde(DateTime periodoDesde)
        {
            this.PeriodoDesde = periodoDesde;

            return this;
        }

        public EmpresaSolicitudBorrador WithPeriodoHasta(DateTime periodoHasta)
        {
            this.PeriodoHasta = periodoHasta;

            return this;
        }
        #endregion

        /// <summary>
        /// Regimen has no fluent setter and is assigned directly.
        /// </summary>
        public string Regimen { get; set; }

        public DateTime PeriodoDesde { get; set; }

        public DateTime PeriodoHasta { get; set; }
    }
}
