/*
 * Holds the data for a company certificate: representative, company and worker sub-DTOs, a date, a
 * day count, an initial and final period, a further period value and a base calculation mode that
 * starts as BasesMaximas. Each property setter stores the value and calls NotifyOfPropertyChange
 * only when the new value differs from the stored one, so assigning the same value again raises
 * nothing. WithDiasCertificado fills Dias from the certificate model type and returns the same
 * instance for chaining. ToValidate adds the non-null sub-DTOs to the base list, and Validation
 * runs CertificadoEmpresaValidator over the whole object.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Dto.Validation;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    /// <summary>
    /// Dto CertificadoEmpresaDto
    /// </summary>
    public class CertificadoEmpresaDto : BaseDto
    {
        #region Variables/propiedades/campos 

        /// <summary>
        /// Nested DTOs; ToValidate appends each one that is not null.
        /// </summary>
        private RepresentanteCertificadoEmpresaDto representante;                       
        private EmpresaCertificadoEmpresaDto empresa;
        private TrabajadorCertificadoEmpresaDto trabajador;
        private DateTime? fecha;
        private int? dias;
        /// <summary>
        /// A new certificate calculates bases with BasesMaximas until a caller changes it;
        /// assigning BasesMaximas again raises no notification.
        /// </summary>
        private TipoCalculoBasesCertificadoEmpresaEnum calculoBases = TipoCalculoBasesCertificadoEmpresaEnum.BasesMaximas;
        private DateTime? periodoInicial;
        private DateTime? periodoFinal;
        private DateTime? peridoViewModel;


        public RepresentanteCertificadoEmpresaDto Representante
        {
            get
            {
                return this.representante;
            }
            set
            {
                // The notification fires only when value != the stored one, so setting the same
                // representative again is silent.
                if (value != this.representante)
                {
                    this.representante = value; this.NotifyOfPropertyChange(() => Representante);
                }
            }
        }


        public EmpresaCertificadoEmpresaDto Empresa
        {
            get
            {
                return this.empresa;
            }
            set
            {
                if (value != this.empresa)
                {
                    this.empresa = value; this.NotifyOfPropertyChange(() => Empresa);
                }
            }
        }


        public TrabajadorCertificadoEmpresaDto Trabajador
        {
            get
            {
                return this.trabajador;
            }
            set
            {
                if (value != this.trabajador)
                {
                    this.trabajador = value; this.NotifyOfPropertyChange(() => Trabajador);
                }
            }
        }

        public DateTime? Fecha
        {
            // Returns the stored nullable value: the same date when set, null otherwise.
            get { return this.fecha.HasValue ? new DateTime?(this.fecha.Value) : this.fecha; }
            set { if (value != this.fecha) { this.fecha = value; this.NotifyOfPropertyChange(() => Fecha); } }
        }

        public int? Dias
        {
            get { return this.dias.HasValue ? new int?(this.dias.Value) : this.dias; }
            set { if (value != this.dias) { this.dias = value; this.NotifyOfPropertyChange(() => Dias); } }
        }

        public DateTime? PeriodoInicial
        {
            get { return this.periodoInicial.HasValue ? new DateTime?(this.periodoInicial.Value) : this.periodoInicial; }
            set { if (value != this.periodoInicial) { this.periodoInicial = value; this.NotifyOfPropertyChange(() => PeriodoInicial); } }
        }

        /// <summary>
        /// The period end is exposed as PeridoFinal while its field is periodoFinal; the
        /// notification is raised under the property name PeridoFinal.
        /// </summary>
        public DateTime? PeridoFinal
        {
            get { return this.periodoFinal.HasValue ? new DateTime?(this.periodoFinal.Value) : this.periodoFinal; }
            set { if (value != this.periodoFinal) { this.periodoFinal = value; this.NotifyOfPropertyChange(() => PeridoFinal); } }
        }

        public DateTime? PeridoViewModel
        {
            get { return this.peridoViewModel.HasValue ? new DateTime?(this.peridoViewModel.Value) : this.peridoViewModel; }
            set { if (value != this.peridoViewModel) { this.peridoViewModel = value; this.NotifyOfPropertyChange(() => PeridoViewModel); } }
        }

        public TipoCalculoBasesCertificadoEmpresaEnum CalculoBases
        {
            get { return calculoBases; }
            set { if (value != calculoBases) { calculoBases = value; NotifyOfPropertyChange(() => CalculoBases);  } }
        }


        #endregion

        #region Metodos 

        /// <summary>
        /// Validación
        /// </summary>
        public bool Validation()
        {
            var result = new CertificadoEmpresaValidator().Validate(this);
            // isValid is true only when a result exists and that result reports IsValid.
            var isValid = result != null && result.IsValid;
            // Failure is reported by throwing ValidationException with the validator's error text,
            // so the method either returns true or throws and never returns false.
            if (!isValid)
                throw new ValidationException(result.GetErrorsAsString());
            return isValid;
        }

        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Starts from whatever the base class collects, then appends the representative,
                // company and worker in that order, skipping nulls; with all three set, three
                // entries follow the base ones.
                var returnObject = base.ToValidate;
                if (Representante != null)
                {
                    returnObject.Add(Representante);
                }
                if (Empresa != null)
                {
                    returnObject.Add(Empresa);
                }
                if (Trabajador != null)
                {
                    returnObject.Add(Trabajador);
                }
                return returnObject;
            }
        }

        /// <summary>
        /// Picks the day count by model type; Dias is set through its property, so listeners are
        /// notified only when the count actually changes.
        /// </summary>
        public CertificadoEmpresaDto WithDiasCertificado(TipoModeloCertificadoEmpresaEnum tipoModeloCerticado)
        {
            switch (tipoModeloCerticado)
            {
                case TipoModeloCertificadoEmpresaEnum.FrancoArnistiaIngresoAntiguosEmpresario:
                case TipoModeloCertificadoEmpresaEnum.IngresoAntiguosEmpresario:
                case TipoModeloCertificadoEmpresaEnum.SalidaEmpresaVolunatiaEmpleado:
                case TipoModeloCertificadoEmpresaEnum.SalidaFinalizacionContratoObra:
                    // These four model types share 180 days, the same value the default branch
                    // uses.
                    this.Dias = 180;
                    break;
                case TipoModeloCertificadoEmpresaEnum.SalidaDespidoImprocedenteNulo:
                    // Example: SalidaDespidoImprocedenteNulo on a certificate whose Dias is null
                    // sets 90 and notifies; a second call finds 90 already stored and stays
                    // silent.
                    this.Dias = 90;
                    break;
                case TipoModeloCertificadoEmpresaEnum.SalidaPrejubiladosProcesosJuridico:
                    this.Dias = 360;
                    break;
                // Any other model type, including values with no named case, falls back to 180.
                default:
                    this.Dias = 180;
                    break;
            }
            return this;
        }
        #endregion
    }
}
