using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Datos del trabajador del FDI (según R.D. 297/19)
    /// </summary>
    public class DatosTrabajadorFDI : Entity
    {
        /// <summary>
        /// Constructor de clase.
        /// </summary>
        public DatosTrabajadorFDI()
        { }

        /// <summary>
        /// Trabajador 
        /// </summary>
        public virtual TRA Trabajador { get; set; }

        /// <summary>
        /// Otros datos
        /// </summary>
        public virtual ODT OtrosDatosTrabajador { get; set; }

        /// <summary>
        /// Funciones del Trabajador
        /// </summary>
        public virtual IList<FUN> DescripcionFunciones { get; set; }

        /// <summary>
        /// Domicilio del Trabajador
        /// </summary>
        public virtual DOM Domicilio { get; set; }

        /// <summary>
        /// Localidad del Domicilio
        /// </summary>
        public virtual LDD LocalidadDomicilio { get; set; }

        /// <summary>
        /// Datos I.T
        /// </summary>
        public virtual DIT DatosIncapacidadTemporal { get; set; }

        /// <summary>
        /// Datos Economicos
        /// </summary>
        public virtual DEC DatosEconomicos { get; set; }

        /// <summary>
        /// Datos de Partes
        /// </summary>
        public virtual ODP OtrosDatosParte { get; set; }

        /// <summary>
        /// Otros Datos I.T
        /// </summary>
        public virtual ODI OtrosDatosIT { get; set; }

        /// <summary>
        /// Datos Cuidado Menor
        /// </summary>
        public virtual DMP DatosMaternidadPaternidad { get; set; }

        /// <summary>
        /// Otros Datos Cuidado Menor
        /// </summary>
        public virtual OMP OtrosDatosMaternidadPaternidadCuidadoMenor { get; set; }

        /// <summary>
        /// Datos de Riesgos y Cuidado de Menor
        /// </summary>
        public virtual DRC DatosRiegosCuidadoMenorEnfermedadGrave { get; set; }

        /// <summary>
        /// Bases de Cotización Maternidad/Paternidad
        /// </summary>
        public virtual IList<BMP> BasesCotizacionMaternidadPaternidad { get; set; }

        /// <summary>
        /// Datos texto
        /// </summary>
        public virtual TXT Texto { get; set; }
    }
}
