using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Datos de antigüedad.
    /// </summary>
    [DataContract]
    public class DatosAntiguedad : Entity
    {
        #region Constructors

        protected internal DatosAntiguedad()
        {
            // Starts with automatic application on and a month-of-expiry change period, so
            // ConvenioChanged keeps MesVencimiento unless the value has been cleared to null.
            this.Lineas = new List<LineaAntiguedadCategoria>();
            this.AplicarDeFormaAutomatica = true;
            this.PeriodoCambioAntiguedad = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.PeriodoCambioAntiguedad.MesVencimiento;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Período de cambio de antigüedad.
        /// </summary>
        [DataMember]
        public PeriodoCambioAntiguedad? PeriodoCambioAntiguedad { get; set; }

        /// <summary>
        /// Si esta a S, asume el cálculo automático de los importes de antigüedad en función del número de años.
        /// Si esta a N, asume que los importes de antigüedad no pueden calcularse de forma automática pues, en convenios
        /// como el de la industria química, se añade el sexenio que requiere de la fecha de entrada a la empresa
        /// y de la categoría.
        /// </summary>
        [DataMember]
        public bool? AplicarDeFormaAutomatica { get; set; }

        /// <summary>
        /// Obtiene o establece los conceptos asociados a la antigüedad
        /// </summary>
        [DataMember]
        public virtual IList<LineaAntiguedadCategoria> Lineas
        {
            get;
            set;
        }


        #endregion

        #region "With" methods

        /// <summary>
        /// Metodo para agregar una nueva linea de antigüedad a la lista de antigüedad
        /// </summary>
        /// <param name="linea">Linea de antigüedad que se añade</param>
        /// <returns>Antigüedad</returns>
        public DatosAntiguedad AddLineaAntiguedad(LineaAntiguedadCategoria linea)
        {
            if (linea == null)
            {
                throw new ArgumentNullException("linea");
            }

            this.Lineas.Add(linea);

            return this;
        }

        #endregion
    }
}
