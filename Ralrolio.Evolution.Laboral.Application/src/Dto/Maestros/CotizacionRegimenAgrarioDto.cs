/*
 * Holds the agrarian-regime contribution settings as decimals. These cover company and worker
 * rates, the same rates excluding IT, and reduction percentages split between group 1 and groups 2
 * to 11. They also cover unemployment and general reductions, a coefficient, a reduction for
 * workers over 60, and monthly and per-day bases with company quota limits. Most percentage
 * properties carry Range(0, 100) and the coefficient Range(0, 999999), but these bounds are
 * checked only by a DataAnnotations validator, not by the setters. Only four setters call
 * NotifyOfPropertyChange, and only when the value actually changes; the rest store silently.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Derives from BaseCotizacionDto, so NotifyOfPropertyChange and any shared members come from
    /// that base. MapFrom links the DTO to CotizacionRegimenAgrario.
    /// </summary>
    [MapFrom(typeof(CotizacionRegimenAgrario))]
    public class CotizacionRegimenAgrarioDto : BaseCotizacionDto
    {
        //CotizacionContingenciasEmpresa
        private decimal cotizacionContingenciasComunesEmpresa;

        /// <summary>
        /// Stored without change notification. A value such as 150 is kept by the setter and is
        /// rejected only if a validator reads the Range attribute.
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionContingenciasComunesEmpresa
        {
            get => cotizacionContingenciasComunesEmpresa;
            set => cotizacionContingenciasComunesEmpresa = value;
        }

        //CotizacionContingenciasTrabajador
        private decimal cotizacionContingenciasComunesTrabajador;

        [Range(0, 100)]
        public decimal CotizacionContingenciasComunesTrabajador
        {
            get => cotizacionContingenciasComunesTrabajador;
            set => cotizacionContingenciasComunesTrabajador = value;
        }

        //CotizacionContingenciasExceptoIT
        private decimal cotizacionContingenciasComunesExceptoITEmpresa;

        /// <summary>
        /// The "excepto IT" rates are held separately from the full rates above. Nothing here
        /// derives one from the other, so both must be set.
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionContingenciasComunesExceptoITEmpresa
        {
            get => cotizacionContingenciasComunesExceptoITEmpresa;
            set => cotizacionContingenciasComunesExceptoITEmpresa = value;
        }

        private decimal cotizacionContingenciasComunesExceptoITTrabajador;

        [Range(0, 100)]
        public decimal CotizacionContingenciasComunesExceptoITTrabajador
        {
            get => cotizacionContingenciasComunesExceptoITTrabajador;
            set => cotizacionContingenciasComunesExceptoITTrabajador = value;
        }

        /// <summary>
        /// The group 1 and group 2-to-11 reductions are held in separate fields, and nothing here
        /// chooses between them. The IT variants below follow the same split.
        /// </summary>
        private decimal porcentajeReduccionContingenciasComunesGrupo1;

        [Range(0, 100)]
        public decimal PorcentajeReduccionContingenciasComunesGrupo1
        {
            get => porcentajeReduccionContingenciasComunesGrupo1;
            set => porcentajeReduccionContingenciasComunesGrupo1 = value;
        }

        private decimal porcentajeReduccionContingenciasComunesGrupo2a11;

        [Range(0, 100)]
        public decimal PorcentajeReduccionContingenciasComunesGrupo2a11
        {
            get => porcentajeReduccionContingenciasComunesGrupo2a11;
            set => porcentajeReduccionContingenciasComunesGrupo2a11 = value;
        }

        private decimal porcentajeReduccionITContingenciasComunesGrupo1;

        [Range(0, 100)]
        public decimal PorcentajeReduccionITContingenciasComunesGrupo1
        {
            get => porcentajeReduccionITContingenciasComunesGrupo1;
            set => porcentajeReduccionITContingenciasComunesGrupo1 = value;
        }

        private decimal porcentajeReduccionITContingenciasComunesGrupo2a11;

        [Range(0, 100)]
        public decimal PorcentajeReduccionITContingenciasComunesGrupo2a11
        {
            get => porcentajeReduccionITContingenciasComunesGrupo2a11;
            set => porcentajeReduccionITContingenciasComunesGrupo2a11 = value;
        }

        private decimal reduccionDesempleo;

        /// <summary>
        /// The first property in this class whose setter checks for an unchanged value before
        /// calling NotifyOfPropertyChange. ReduccionGeneral, Coeficiente and
        /// PorcentajeReduccionBonificacionMayores60 repeat the pattern.
        /// </summary>
        [Range(0, 100)]
        public decimal ReduccionDesempleo
        {
            get { return reduccionDesempleo; }
            set
            {
                if (value == reduccionDesempleo) return;

                reduccionDesempleo = value;
                NotifyOfPropertyChange("ReduccionDesempleo");
            }
        }

        private decimal reduccionGeneral;

        [Range(0, 100)]
        public decimal ReduccionGeneral
        {
            get { return reduccionGeneral; }
            set
            {
                if (value == reduccionGeneral) return;

                reduccionGeneral = value;
                NotifyOfPropertyChange("ReduccionGeneral");
            }
        }
        
        private decimal coeficiente;

        /// <summary>
        /// A wider bound than the percentages: Range(0, 999999) accepts values such as 1.5 or 2500,
        /// while a percentage field would flag 2500.
        /// </summary>
        [Range(0, 999999)]
        public decimal Coeficiente
        {
            get { return coeficiente; }
            set
            {
                if (value == coeficiente) return;

                coeficiente = value;
                NotifyOfPropertyChange("Coeficiente");
            }
        }

        private decimal porcentajeReduccionBonificacionMayores60;

        /// <summary>
        /// Guarded and notified like ReduccionDesempleo, and bounded 0 to 100 only through
        /// validation.
        /// </summary>
        [Range(0, 100)]
        public decimal PorcentajeReduccionBonificacionMayores60
        {
            get { return porcentajeReduccionBonificacionMayores60; }
            set
            {
                if (value == porcentajeReduccionBonificacionMayores60) return;

                porcentajeReduccionBonificacionMayores60 = value;
                NotifyOfPropertyChange("PorcentajeReduccionBonificacionMayores60");
            }
        }

        private decimal baseMensual;

        /// <summary>
        /// From here to the end, the bases and company quota limits have neither Range attributes
        /// nor notification.
        /// </summary>
        public decimal BaseMensual
        {
         get => baseMensual;
         set => baseMensual = value;
        }

        private decimal baseDiaria;

        public decimal BaseDiaria
        {
            get => baseDiaria;
            set => baseDiaria = value;
        }

        /// <summary>
        /// The maximum and minimum quotas are independent fields, so a minimum above the maximum is
        /// stored as given.
        /// </summary>
        private decimal cuotaEmpresaMaximaMensual;

        public decimal CuotaEmpresaMaximaMensual
        {
            get => cuotaEmpresaMaximaMensual;
            set => cuotaEmpresaMaximaMensual = value;
        }

        private decimal cuotaEmpresaMaximaPorJornada;

        public decimal CuotaEmpresaMaximaPorJornada
        {
            get => cuotaEmpresaMaximaPorJornada;
            set => cuotaEmpresaMaximaPorJornada = value;
        }

        private decimal cuotaEmpresaMinimaMensual;

        public decimal CuotaEmpresaMinimaMensual
        {
            get => cuotaEmpresaMinimaMensual;
            set => cuotaEmpresaMinimaMensual = value;
        }

        private decimal cuotaEmpresaMinimaPorJornada;

        /// <summary>
        /// Per-day counterpart of CuotaEmpresaMinimaMensual. The two are not derived from each
        /// other or from BaseDiaria.
        /// </summary>
        public decimal CuotaEmpresaMinimaPorJornada
        {
            get => cuotaEmpresaMinimaPorJornada;
            set => cuotaEmpresaMinimaPorJornada = value;
        }
    }
}
