using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    using System;

    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Rates for the maritime scheme, mapped from CotizacionRegimenMar. Only one of the three group
    /// rates is meant to be shown, chosen by the contribution group of the inherited Regimen.
    /// </summary>
    [MapFrom(typeof(CotizacionRegimenMar))]
    public class CotizacionRegimenMarDto : CommonCotizacionDto
    {
        #region Private members

        private decimal cotizacionCeseActividadArmadoresEmpresa;
        private decimal cotizacionCeseActividadArmadoresTrabajador;

        private decimal grupoIIA;
        private decimal grupoIIB;
        private decimal grupoIII;

        #endregion

        #region Constructors
        public CotizacionRegimenMarDto()
        {

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// PORCENTAJE DE COTIZACIÓN POR CESE DE LA ACTIVIDAD RELATIVA A LA APORTACIÓN DE LOS ARMADORES A FAVOR DEL TRABAJADOR (Cecd)
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionCeseActividadArmadoresEmpresa
        {
            get
            {
                return cotizacionCeseActividadArmadoresEmpresa;
            }
            // Unlike the worker setter, this has no equality check, so both notifications are
            // raised on every assignment, even with an unchanged value.
            set
            {
                cotizacionCeseActividadArmadoresEmpresa = value;
                this.NotifyOfPropertyChange("CotizacionCeseActividadArmadoresEmpresa");
                // The total has no setter, so a bound view learns of its change only through this
                // extra notification. Both share setters must raise it.
                this.NotifyOfPropertyChange("CotizacionCeseActividadArmadoresTotal");
            }
        }

        /// <summary>
        /// PORCENTAJE DE COTIZACIÓN POR CESE DE LA ACTIVIDAD RELATIVA A LA APORTACIÓN DE LOS ARMADORES A FAVOR DEL TRABAJADOR (Cect)
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionCeseActividadArmadoresTrabajador
        {
            get
            {
                return cotizacionCeseActividadArmadoresTrabajador;
            }
            set
            {
                if (value != cotizacionCeseActividadArmadoresTrabajador)
                {
                    cotizacionCeseActividadArmadoresTrabajador = value;
                    this.NotifyOfPropertyChange("CotizacionCeseActividadArmadoresTrabajador");
                    this.NotifyOfPropertyChange("CotizacionCeseActividadArmadoresTotal");
                }
            }
        }


        /// <summary>
        /// COTIZACIÓN TOTAL POR CESE DE LA ACTIVIDAD
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionCeseActividadArmadoresTotal
        {
            get
            {
                // Worked out on each read and not stored. For example, 0.55 + 0.10 gives 0.65.
                return this.CotizacionCeseActividadArmadoresEmpresa + this.CotizacionCeseActividadArmadoresTrabajador;
            }
          
        }

        /// <summary>
        /// Gets or sets el porcentaje de cotización del Grupo I.A.
        /// </summary>
        public decimal GrupoIIA
        {
            get
            {
                return grupoIIA;
            }

            // Notifies only on a real change. The same applies to GrupoIIB and GrupoIII.
            set
            {
                if (value != grupoIIA)
                {
                    grupoIIA = value;
                    this.NotifyOfPropertyChange("GrupoIIA");
                }
            }
        }

        /// <summary>
        /// Gets or sets el porcentaje de cotización de los Grupos  I.B. y II
        /// </summary>
        public decimal GrupoIIB
        {
            get
            {
                return grupoIIB;
            }

            set
            {
                if (value != grupoIIB)
                {
                    grupoIIB = value;
                    this.NotifyOfPropertyChange("GrupoIIB");
                }
            }
        }

        /// <summary>
        /// Gets or sets el porcentaje de cotización del Grupo III 
        /// </summary>
        public decimal GrupoIII
        {
            get
            {
                return grupoIII;
            }

            set
            {
                if (value != grupoIII)
                {
                    grupoIII = value;
                    this.NotifyOfPropertyChange("GrupoIII");
                }
            }
        }

        /// <summary>
        /// Each visibility flag is false when Regimen is null or has no group. Groups A, B and C
        /// are distinct, so at most one of the three flags is true.
        /// </summary>
        public bool IsVisibleGrupoIIA
        {
            get
            {
                return (this.Regimen != null && this.Regimen.GrupoCotizacion.HasValue && this.Regimen.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
            }
        }

        public bool IsVisibleGrupoIIB
        {
            get
            {
                return (this.Regimen != null && this.Regimen.GrupoCotizacion.HasValue && this.Regimen.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
            }
        }

        public bool IsVisibleGrupoIII
        {
            get
            {
                return (this.Regimen != null && this.Regimen.GrupoCotizacion.HasValue && this.Regimen.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
            }
        }

        #endregion
    }

}
