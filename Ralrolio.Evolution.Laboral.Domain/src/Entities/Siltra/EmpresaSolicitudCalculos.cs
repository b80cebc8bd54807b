/*
 * Calculation request that adds a presentation period and a breakdown flag to the base company
 * request; with only the implicit constructor, Empresa and CodigoCuentaCotizacion are assigned
 * through their inherited properties.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class EmpresaSolicitudCalculos : EmpresaSolicitud
    {
        public DateTime PeriodoPresentacion { get; set; }

        public bool IndicadorCalculosDesglosados { get; set; }

        #region Métodos Fluent

        /// <summary>
        /// Stores the date as given and returns this instance, with no check on its value.
        /// </summary>
        public EmpresaSolicitudCalculos WithPeriodoPresentacion(DateTime periodoPresentacion)
        {
            this.PeriodoPresentacion = periodoPresentacion;

            return this;
        }

        public EmpresaSolicitudCalculos WithIndicadorCalculosDesglosados(bool indicadorCalculosDesglosados)
        {
            this.IndicadorCalculosDesglosados = indicadorCalculosDesglosados;

            return this;
        }
        #endregion
    }
}
