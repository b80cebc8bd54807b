using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
	/// <summary>
	/// DTO for a company's labour settings. It wraps EmpresaDto and adds letter texts, risk
	/// prevention data, tax form periods and work centres.
	/// </summary>
	[MapFrom(typeof(EmpresaLaboral))]
	public class EmpresaLaboralDto : BaseDto, IDtoWithEmpresa
	{
		#region Campos

		/// <summary>
		/// Objeto Empresa
		/// 
		/// Datos relativos a: nombre, calle, ciudad ...
		/// </summary>
		private EmpresaDto empresa;

        //WFI-182 - nuevo campo Número Mínimo de Trabajadores
        private int numeroMinimoTrabajadores;

		/// <summary>
		/// Texto de Notificación de Fin de Contrato
		/// </summary>
		private string textoNotificacionFinContrato;

		/// <summary>
		/// Texto de Carta de Finiquito
		/// </summary>
		private string textoCartaFiniquito;

		/// <summary>
		/// Modalidad de Prevención de Riesgos Laborales
		/// </summary>
	    private int? modalidadPrevencionRiesgosLaboralesId;

        /// <summary>
        /// Nullable equality. A null date is equal only to another null date.
        /// </summary>
        private DateTime? fechaVencimientoPlanRiesgosLaborales;

        private string companyiaPlanRiesgosLaborales;

		/// <summary>
		/// Centro seleccionado
		/// 
		/// El usuario puede seleccionar un centro, y modificar los datos del toolbar del mismo en la vista
		/// </summary>
        private CentroDto selectedCentro;

        /// <summary>
        /// Centros de la empresa
        /// </summary>
        private ObservableCollection<CentroListDto> centros;

        private ObservableCollection<CentroCosteDto> centrosCoste;

        /// <summary>
        /// Centro principal de la empresa por defecto
        /// </summary>
        private CentroListDto mainCentro;

        private bool modelo111Mensual;
        private bool modelo111Trimestral;

        private bool modelo216Mensual;
        private bool modelo216Trimestral;

        private bool modelo190Anual;
        private bool modelo296Anual;

        private bool modelo345Anual;

        private bool regularizacionRetencion;

        private AgenciaTributariaPresentacionIrpfDto agenciaTributariaPresentacionIrpf;

        //WFI-485 - Mostrar las fechas de alta y baja en las ficha de la Empresa
        private DateTime? fechaAltaAsesorDesk;
        private DateTime? fechaBajaAsesorDesk;
        private DateTime? fechaBaja;

		private bool flcCentros;

		#endregion


        public EmpresaLaboralDto()
            : base()
        {
            // Withholding regularisation is on by default for new instances.
            regularizacionRetencion = true;
            // As in the other DTOs, only this first collection gets the change handler.
            // Collections assigned through the Centros setter are not subscribed.
            Centros = new ObservableCollection<CentroListDto>();
            Centros.CollectionChanged += this.NotifyCollectionChanged;
        }

		#region Propiedades

		public string TextoNotificacionFinContrato
		{
			get { return textoNotificacionFinContrato; }
            set
            {
                if (value != textoNotificacionFinContrato)
                {
                    textoNotificacionFinContrato = value;
                    NotifyOfPropertyChange(() => TextoNotificacionFinContrato);
                }
            }
		}

		public string TextoCartaFiniquito
		{
			get { return textoCartaFiniquito; }
            set
            {
                if (value != textoCartaFiniquito)
                {
                    textoCartaFiniquito = value;
                    NotifyOfPropertyChange(() => TextoCartaFiniquito);
                }
            }
		}
		
		public EmpresaDto Empresa
		{
			get { return empresa; }
			set
			{
				// Empresa has no equality check, so it notifies on every set, even when the same
				// value is assigned again.
				empresa = value;
				NotifyOfPropertyChange(() => Empresa);
			}
		}

		public CentroDto SelectedCentro
		{
			get { return selectedCentro; }
			set
			{
				if (Equals(value, selectedCentro))
					return;

				// This setter raises no notification. Use SetselectedCentro when the view must
				// refresh.
				selectedCentro = value;
			}
		}

        [ExplicitExpansion]
        /// <summary>
        /// Centros de coste de la empresa
        /// </summary>
        public ObservableCollection<CentroCosteDto> CentrosCoste
        {
            get { return centrosCoste; }
            set
            {
                centrosCoste = value;
                NotifyOfPropertyChange(() => CentrosCoste);
            }
        }

        public ObservableCollection<CentroListDto> Centros
        {
            get { return centros; }
            set
            {
                centros = value;
                NotifyOfPropertyChange(() => Centros);
            }
        }

        public CentroListDto MainCentro
        {
            get { return mainCentro; }
            set { mainCentro = value; }
        }

        /// <summary>
        /// Número mínimo de trabajadores
        /// </summary>
        public int NumeroMinimoTrabajadores
        {
            get { return numeroMinimoTrabajadores; }
            set
            {
                if (value == numeroMinimoTrabajadores)
                    return;

                numeroMinimoTrabajadores = value;
                NotifyOfPropertyChange(() => NumeroMinimoTrabajadores);
            }
        }

		/// <summary>
		/// Modalidad de Prevención de Riesgos Laborales
		/// </summary>
	    public int? ModalidadPrevencionRiesgosLaboralesId
		{
			get { return modalidadPrevencionRiesgosLaboralesId; }
			set
			{
				if (value == modalidadPrevencionRiesgosLaboralesId)
					return;

				modalidadPrevencionRiesgosLaboralesId = value;
				NotifyOfPropertyChange(() => ModalidadPrevencionRiesgosLaboralesId);
			}
		}

        //WFI-156 - Plan de Prevención de Riesgos Laborales
        public DateTime? FechaVencimientoPlanRiesgosLaborales
        {
            get { return fechaVencimientoPlanRiesgosLaborales; }
            set
            {
                if (value.Equals(fechaVencimientoPlanRiesgosLaborales))
                    return;

                fechaVencimientoPlanRiesgosLaborales = value;
                NotifyOfPropertyChange(() => FechaVencimientoPlanRiesgosLaborales);
            }
        }

        public string CompanyiaPlanRiesgosLaborales
        {
            get { return companyiaPlanRiesgosLaborales; }
            set
            {
                if (value == companyiaPlanRiesgosLaborales)
                    return;

                companyiaPlanRiesgosLaborales = value;
                NotifyOfPropertyChange(() => CompanyiaPlanRiesgosLaborales);
            }
        }

        //WFI-158 - Datos para los diferentes modelos de impuestos
	    public bool Modelo111Mensual
        {
            get { return modelo111Mensual; }
            set
            {                
                // Setting Mensual to true clears Trimestral. Trimestral's setter then only sets
                // false, so the two setters do not call each other again. Setting false leaves the
                // other flag as it was, so both may end up false.
                modelo111Mensual = value;

                //Si el modelo 111 pasa a mensual, deja de ser trimestral
                if (modelo111Mensual)
                    Modelo111Trimestral = false;
                // Notifies on every set, even when the value did not change.
                NotifyOfPropertyChange(() => Modelo111Mensual);
            }
        }

        public bool Modelo111Trimestral
        {
            get { return modelo111Trimestral; }
            set
            {                
                // This mirrors Modelo111Mensual: true clears the monthly flag, and false changes
                // nothing else.
                modelo111Trimestral = value;

                //Si el modelo 111 pasa a trimestral, deja de ser mensual
                if (modelo111Trimestral)
                    Modelo111Mensual = false;
                NotifyOfPropertyChange(() => Modelo111Trimestral);
            }
        }

        public bool Modelo216Mensual
        {
            get { return modelo216Mensual; }
            set
            {
                // The same rule as form 111: at most one of monthly or quarterly is true, and both
                // may be false.
                modelo216Mensual = value;

                //Si el modelo 216 pasa a mensual, deja de ser trimestral
                if (modelo216Mensual)
                    Modelo216Trimestral = false;
                NotifyOfPropertyChange(() => Modelo216Mensual);
            }
        }

        public bool Modelo216Trimestral
        {
            get { return modelo216Trimestral; }
            set
            {                
                // True clears Modelo216Mensual.
                modelo216Trimestral = value;
                
                //Si el modelo 216 pasa a trimestral, deja de ser mensual
                if (modelo216Trimestral)
                    Modelo216Mensual = false;
                NotifyOfPropertyChange(() => Modelo216Trimestral);
            }
        }

        public bool Modelo190Anual
        {
            get
            {
                return modelo190Anual;
            }
            set
            {
                modelo190Anual = value;
                NotifyOfPropertyChange(() => Modelo190Anual);
            }
        }

        public bool Modelo296Anual
        {
            get
            {
                return modelo296Anual;
            }
            set
            {
                modelo296Anual = value;
                NotifyOfPropertyChange(() => Modelo296Anual);
            }
        }

	    public bool Modelo345Anual
	    {
	        get
	        {
	            return modelo345Anual;
	        }
	        set
	        {
	            modelo345Anual = value;
	            NotifyOfPropertyChange(() => Modelo345Anual);
	        }
	    }

	    public bool RegularizacionRetencion
        {
            get { return regularizacionRetencion; }
            set
            {
                if (value != regularizacionRetencion)
                {
                    regularizacionRetencion = value;
                    NotifyOfPropertyChange(() => RegularizacionRetencion);
                }
            }
        }

		public AgenciaTributariaPresentacionIrpfDto AgenciaTributariaPresentacionIrpf
        {
            get { return agenciaTributariaPresentacionIrpf; }
            set
            {
                if (Equals(value, agenciaTributariaPresentacionIrpf))
                    return;

                agenciaTributariaPresentacionIrpf = value;
                NotifyOfPropertyChange(() => AgenciaTributariaPresentacionIrpf);
            }
        }
        #endregion

        #region Propiedades calculadas

        //WFI-485 - Mostrar las fechas de alta y baja en las ficha de la Empresa
        public DateTime? FechaAltaAsesorDesk
        {
            get
            {
                return fechaAltaAsesorDesk;
            }            
            set
            {
                var fechaOld = fechaAltaAsesorDesk;

                if (value != fechaOld)
                {
                    fechaAltaAsesorDesk = value;
                    NotifyOfPropertyChange(() => FechaAltaAsesorDesk);
                }
            }
        }

        //WFI-485 - Mostrar las fechas de alta y baja en las ficha de la Empresa
        public DateTime? FechaBajaAsesorDesk
        {
            get
            {
                return fechaBajaAsesorDesk;
            }
            set
            {
                var fechaOld = fechaBajaAsesorDesk;

                if (value != fechaOld)
                {
                    fechaBajaAsesorDesk = value;
                    NotifyOfPropertyChange(() => FechaBajaAsesorDesk);
                }
            }
        }

        public DateTime? FechaBaja
        {
            get
            {
                return fechaBaja;
            }
            set
            {
                var fechaOld = fechaBaja;

                if (value != fechaOld)
                {
                    fechaBaja = value;
                    NotifyOfPropertyChange(() => FechaBaja);
                }
            }
        }

        #endregion


        public override string ToString()
		{
			// Throws if Empresa is null.
			return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Empresa.Codigo, Empresa.NombreEmpresa);
		}
		
		/// <summary>
		/// Sets the field directly and always notifies. Unlike SelectedCentro's setter, it does
		/// this even when the same centre is set again.
		/// </summary>
		public void SetselectedCentro(CentroDto centro)
		{
			selectedCentro = centro;
			NotifyOfPropertyChange<CentroDto>(() => SelectedCentro);
		}

		/// <summary>
		/// The CollectionChanged event already fires from the Add. The extra property notification
		/// makes bindings on Centros itself re-read the collection.
		/// </summary>
		public void AddCentro(CentroListDto centro)
		{
			Centros.Add(centro);
			NotifyOfPropertyChange<ObservableCollection<CentroListDto>>(() => Centros);
		}

		public override IList<BaseDtoWithTypeId<int>> ToValidate
		{
			get
			{
				// Starts from the base list and adds the company and the selected centre, so they
				// are validated together with this DTO. The selected centre is added only if it is
				// not already there.
				IList<BaseDtoWithTypeId<int>> toValidate = base.ToValidate;
				if (Empresa != null)
				{
					toValidate.Add(Empresa);
				}
                if (SelectedCentro != null)
                {
                    if (!toValidate.Contains(SelectedCentro))
                    {
                        toValidate.Add(SelectedCentro);
                    }
                }
				return toValidate;
			}
		}


		//WFI-182 El evento NotifyCollectionChanged está creado en la clase padre BaseDto
		//y lo que hace es comunicar dicho cambio hacia arriba para que pueda habilitar 
		//o inhabilitar el botón de guardar. Por ello no se puede usar directamente el método que propone
		//en el código.
		public override bool AggregatesHasChanges
		{
			get
			{
				// Unlike the other DTOs, the centres list is not checked. Throws if Empresa is
				// null. A null selected centre counts as no change.
				return Empresa.HasChangesWithAggregates || (SelectedCentro != null && SelectedCentro.HasChangesWithAggregates);
			}
		}


		public string IBAN_MainCentro { get; set; }
		public Representante Representante_MainCentro { get; set; }
		/// <summary>
		/// A plain flag with no change notification.
		/// </summary>
		public bool SetFLCCentros
		{
			get
			{
				return flcCentros;
			}
			set
			{
				flcCentros = value;
			}
		}


		public override string ToStringObject()
		{
			// The translated "LaEmpresa" label is used as a format string, with ToString() as its
			// {0} argument.
			return string.Format(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("LaEmpresa"), ToString());
		}
	}
}
