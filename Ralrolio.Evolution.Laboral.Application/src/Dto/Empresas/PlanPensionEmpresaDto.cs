/*
 * Links a company to a pension plan over a start date and an optional end date. It also holds the
 * CalcularReduccionPPESS flag, the company and sector codes for the plan, and the payment bank
 * account. Every setter writes only on change and notifies through BaseDto. IsEntidadGestoraGeroa
 * is derived from the plan's managing entity and turns on the validation that requires
 * CodigoEmpresaPlan and CodigoSector, so changing PlanPension re-announces it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(PlanPensionEmpresa))]
    public class PlanPensionEmpresaDto : BaseDto
    {
        #region CAMPOS

        [DataMember]
        private PlanPensionDto planPension;
        [DataMember]
        private DateTime periodoInicial;
        [DataMember]
        private DateTime? periodoFinal;
        [DataMember]
        private bool calcularReduccionPPESS;
        [DataMember]
        private string codigoEmpresaPlan;
        [DataMember]
        private string codigoSector;
        [DataMember]
        private CuentaBancoDto cuentaPago;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// PeriodoInicial defaults to the current local date and time, including the time of day
        /// rather than midnight.
        /// </summary>
        public PlanPensionEmpresaDto()
        {
            this.periodoInicial = DateTime.Now;
        }

        #endregion

        #region PROPIEDADES

        [IsRequired]
        public virtual PlanPensionDto PlanPension
        {
            get { return planPension; }
            set
            {
                // IsEntidadGestoraGeroa reads the plan, so it is re-announced whenever the plan
                // changes. Without that, validation bound to it would still reflect the previous
                // plan.
                if (planPension != value)
                {
                    planPension = value;
                    NotifyOfPropertyChange(() => IsEntidadGestoraGeroa);
                    NotifyOfPropertyChange(() => PlanPension);
                }
            }
        }

        /// <summary>
        /// True only when a plan is set and its EntidadGestora is T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE. False when
        /// there is no plan.
        /// </summary>
        public bool IsEntidadGestoraGeroa
        {
            get { return PlanPension != null && PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE; }
        }

        public DateTime PeriodoInicial
        {
            get { return periodoInicial; }
            set
            {
                if (periodoInicial != value)
                {
                    periodoInicial = value;
                    NotifyOfPropertyChange(() => PeriodoInicial);
                }
            }
        }

        /// <summary>
        /// Nullable, so a period can be stored without an end date; null-to-null assignments are
        /// skipped by the lifted comparison.
        /// </summary>
        public DateTime? PeriodoFinal
        {
            get { return periodoFinal; }
            set
            {
                if (periodoFinal != value)
                {
                    periodoFinal = value;
                    NotifyOfPropertyChange(() => PeriodoFinal);
                }
            }
        }

        public bool CalcularReduccionPPESS
        {
            get { return calcularReduccionPPESS; }
            set
            {
                if (calcularReduccionPPESS != value)
                {
                    calcularReduccionPPESS = value;
                    NotifyOfPropertyChange(() => CalcularReduccionPPESS);
                }
            }
        }

        /// <summary>
        /// At most three characters, and required only while IsEntidadGestoraGeroa is true.
        /// CodigoEntidadGestoraRequired is passed to the attribute for that case.
        /// </summary>
        [StringLength(3)]
        [RequiredIfPropertyEqualsTo("IsEntidadGestoraGeroa", true, "CodigoEntidadGestoraRequired")]
        public string CodigoEmpresaPlan
        {
            get { return codigoEmpresaPlan; }
            set
            {
                if (codigoEmpresaPlan != value)
                {
                    codigoEmpresaPlan = value;
                    NotifyOfPropertyChange(() => CodigoEmpresaPlan);
                }
            }
        }

        /// <summary>
        /// Same rule as CodigoEmpresaPlan: three characters at most, required only while
        /// IsEntidadGestoraGeroa is true, with SectorEntidadGestoraRequired passed to the
        /// attribute.
        /// </summary>
        [StringLength(3)]
        [RequiredIfPropertyEqualsTo("IsEntidadGestoraGeroa", true, "SectorEntidadGestoraRequired")]
        public string CodigoSector
        {
            get { return codigoSector; }
            set
            {
                if (codigoSector != value)
                {
                    codigoSector = value;
                    NotifyOfPropertyChange(() => CodigoSector);
                }
            }
        }

        /// <summary>
        /// The bank account is stored as a CuentaBancoDto and, unlike the codes, carries no
        /// validation attribute.
        /// </summary>
        public CuentaBancoDto CuentaPago
        {
            get { return cuentaPago; }
            set
            {
                if (cuentaPago != value)
                {
                    cuentaPago = value;
                    NotifyOfPropertyChange(() => CuentaPago);
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows the plan's own text when a plan is set, and falls back to BaseDto's representation
        /// otherwise.
        /// </summary>
        public override string ToString()
        {
            if (PlanPension != null)
            {
                return PlanPension.ToString();
            }
            return base.ToString();
        }
    }
}
