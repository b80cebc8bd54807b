namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Parametricos del trabajador.
    /// </summary>
    public class IndicadoresCalculo : Entity
    {
        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="IndicadoresCalculo"/> class.
        /// </summary>
        protected internal IndicadoresCalculo()
        {
            // Starting with an empty list avoids the lazy creation in AddCondicionCalculo for
            // newly built instances.
            this.CondicionesCalculoTrabajador = new List<CondicionCalculoTrabajador>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Tipo de contrato.
        /// </summary>
        public TipoContratoIndicadoresCalculo? TipoContrato { get; set; }

        /// <summary>
        /// Cotiza desempleo.
        /// </summary>
        public bool CotizaDesempleo { get; set; }

        /// <summary>
        /// Contrato formativo de Escuelas/Casas de Oficio y Talleres de Empleo.
        /// </summary>
        public bool ContratoFormativoEscuelaTallerCasaOficioTalleresEmpleo
        {
            get; set;
        }

        /// <summary>
        /// Horas formacion presencial.
        /// </summary>
        public decimal HorasFormacionPresencial { get; set; }

        /// <summary>
        /// Horas de formacion a distancia.
        /// </summary>
        public decimal HorasFormacionDistancia { get; set; }

        /// <summary>
        /// Hijo de Trabajador Autónomo.
        /// </summary>
        public HijoTrabajadorAutonomo? HijoTrabajadorAutonomo { get; set; }

        /// <summary>
        /// Condiciones calculo del trabajador.
        /// </summary>
        public virtual IList<CondicionCalculoTrabajador> CondicionesCalculoTrabajador { get; protected set; }

        /// <summary>
        /// Número de Horas de Tutoría
        /// </summary>
        public decimal NumeroHorasTutoria { get; set; }

        /// <summary>
        /// Coste de Horas de Tutoría
        /// </summary>
        public decimal CosteHorasTutoria { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Agrega una condición de cálculo a la colección de condiciones de cálculo relacionadas con 
        /// el trabajador
        /// </summary>
        /// <param name="condicionCalculo">Condición a agregar.</param>
        /// <returns>Devuelve los indicadores de cálculo.</returns>
        public IndicadoresCalculo AddCondicionCalculo(CondicionCalculoTrabajador condicionCalculo)
        {
            if (condicionCalculo == null)
            {
                throw new ArgumentNullException("condicionCalculo");
            }

            // The list is recreated here in case a derived class or mapper has set it to null.
            if (this.CondicionesCalculoTrabajador == null)
            {
                this.CondicionesCalculoTrabajador = new List<CondicionCalculoTrabajador>();    
            }

            // Contains uses the entity's equality, so adding an equal condition twice is a silent
            // no-op rather than an error. This differs from the plan and account collections,
            // which throw on duplicates.
            if (this.CondicionesCalculoTrabajador.Contains(condicionCalculo))
            {
                return this;
            }

            this.CondicionesCalculoTrabajador.Add(condicionCalculo);
            
            return this;
        }
        #endregion
    }
}
