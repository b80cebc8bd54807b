/*
 * Holds one day-or-hour variation of a worker for a month and year, with its amount kept as either
 * a day count or an hour count depending on Tipo. The full constructor sets Tipo first.
 * SetTotalDiasOrTotalHoras then uses that type to choose which total gets the value and whether a
 * DiaVariacionDto is recorded for the given date, and ActualizarDescripcion builds the text from
 * those totals. AplicarEntreLosDias checks the recorded days before deferring to the base class.
 * Clone returns a copy with its own day list, extra-pay tariff sets and concept collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Caliburn.Micro;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
	/// <summary>
	/// The mapping attribute names the VariacionDiaYHora domain entity as the source type.
	/// </summary>
	[MapFrom(typeof(VariacionDiaYHora))]
	public class VariacionDiaYHoraDto : VariacionBaseDto
	{        
		/// <summary>
		/// Of these fields, coeficienteDescanso, fechaInicioExpedienteRegulacion, numeroERE,
		/// noExonerado and the five base amounts back properties that raise change notifications;
		/// the rest back plain properties, so setting them raises none.
		/// </summary>
		private decimal coeficienteDescanso;
		private decimal totalDias;
		private decimal totalHoras;
		private DateTime fecha;
		private DateTime? fechaInicioExpedienteRegulacion;
		private string numeroERE;
		private bool noExonerado;
		/// <summary>
		/// Backs BaseCotizacionContigenciasComunes, despite the field name.
		/// </summary>
		private decimal baseContingenciasComunes;
		private decimal baseCotizacionContigenciasGenerales; 
		private decimal baseReguladoraDiariaEnfermedad;
		private decimal baseReguladoraDiariaAccidenteTrabajo;
		private decimal baseReguladoraDiariaHoraExtra;
		private TipoDiaYHoraEnum tipo;
		private IList<DiaVariacionDto> dias;
		private PagaExtraDto pagaExtra;
		private string texto;

		/// <summary>
		/// Leaves Dias null and both totals at zero; Clone uses it for its copy targets, and AddDia
		/// creates the list on first use.
		/// </summary>
		public VariacionDiaYHoraDto()
		{ }


        /// <summary>
        /// The fecha argument goes only to the recorded day, and for BajaExpedienteRegulacion also
        /// to FechaInicioExpedienteRegulacion; the Fecha property is set to the current time
        /// instead.
        /// </summary>
        public VariacionDiaYHoraDto(int anyo, int mes, TipoDiaYHoraEnum tipo, DateTime fecha, decimal valor, PagaExtraDto pagaExtra) : base(anyo, mes)
        {
            // Tipo must be assigned before SetTotalDiasOrTotalHoras, whose switch reads it, and
            // the description comes last because it reads the totals that call fills.
            Tipo = tipo;
            Fecha = DateTime.Now;
            PagaExtra = pagaExtra;

            SetTotalDiasOrTotalHoras(valor, fecha);
            ActualizarDescripcion();
        }


        /// <summary>
        /// Hours win whenever TotalHoras is above zero; otherwise the days wording is used, even
        /// when TotalDias is also zero. TotalHoras 7.5 gives "7.5 horas de " plus the label, while
        /// TotalHoras 0 with TotalDias 3 gives "3 días de " plus the label; decimals are formatted
        /// with the current culture.
        /// </summary>
        public void ActualizarDescripcion()
        {
            // The enum member name serves as the resource key for the translated label.
            string tipoTraducido = ResourceProviderFactory.TranslateLabel(Tipo.ToString());

            if (TotalHoras > 0) Descripcion = String.Format("{0} horas de {1}", TotalHoras, tipoTraducido);
            else Descripcion = String.Format("{0} días de {1}", TotalDias, tipoTraducido);
        }

        /// <summary>
        /// Replaces Dias with a new list on every call, so any earlier days are dropped; each
        /// listed case fills only one of the two totals and adds at most one day.
        /// </summary>
        private void SetTotalDiasOrTotalHoras(decimal valor, DateTime fecha)
        {
            this.Dias = new List<DiaVariacionDto>();
            DiaVariacionDto diaVariacion = new DiaVariacionDto();


            diaVariacion.Fecha = fecha;

            switch (this.Tipo)
            {
                // These types count days and record the day without setting Cantidad: SMI with
                // valor 3 gives one day at fecha with Cantidad left at its default, and TotalDias
                // 3.
                case TipoDiaYHoraEnum.ResolucionExpedienteRegulacion:
                case TipoDiaYHoraEnum.PagoDelegado:
                case TipoDiaYHoraEnum.SMI:
				case TipoDiaYHoraEnum.Festivos:
				case TipoDiaYHoraEnum.ResolucionExpedienteRegulacionSalidaTrabajador:
				case TipoDiaYHoraEnum.DiasLibresCompensatoriosInterrupcionJornada:
				case TipoDiaYHoraEnum.DiasPermisoRetribuido:
				case TipoDiaYHoraEnum.PermisoRetribuidoEstatuto:
				case TipoDiaYHoraEnum.DescanzoVacaciones:
				case TipoDiaYHoraEnum.BajaIncapacidadTemporal:
                    this.Dias.Add(diaVariacion);
                    this.TotalDias = valor;
                    break;

                // Here the day is recorded with Cantidad 100: valor 5 gives one day with Cantidad
                // 100 and TotalDias 5.
                case TipoDiaYHoraEnum.IncapacidadTemporalInvalidez:
                case TipoDiaYHoraEnum.BajaAccidenteTrabajo:
                case TipoDiaYHoraEnum.MaternidadPaternidad:
                case TipoDiaYHoraEnum.BajaEnfermedadProfesional:
                    diaVariacion.Cantidad = 100;
                    this.Dias.Add(diaVariacion);
                    this.TotalDias = valor;
                    break;

                // Also stores fecha as the regulation start date, which raises a change
                // notification for FechaInicioExpedienteRegulacion.
                case TipoDiaYHoraEnum.BajaExpedienteRegulacion:
                    this.FechaInicioExpedienteRegulacion = fecha;
                    this.TotalDias = valor;
                    diaVariacion.Fecha = fecha;
                    diaVariacion.Cantidad = 100;
                    this.Dias.Add(diaVariacion);
                    this.TotalDias = valor;
                    break;

                // Counted in days with no day entry, so Dias stays an empty list.
                case TipoDiaYHoraEnum.Vacaciones:
                case TipoDiaYHoraEnum.PagoVacaciones:
                    this.TotalDias = valor;
                    break;

                // Counted in hours, with the day's Cantidad carrying the same value: valor 7.5
                // gives one day with Cantidad 7.5 and TotalHoras 7.5, so the description uses the
                // hours wording. BajaPorEnfermedad and BajaMaternidad fall in this hours group.
                case TipoDiaYHoraEnum.BajaPorEnfermedad:
                case TipoDiaYHoraEnum.TotalHorasMesConvenio:
                case TipoDiaYHoraEnum.HorasAusentismo:
                case TipoDiaYHoraEnum.RealEstudios:
                case TipoDiaYHoraEnum.VariacionesLaborales:
                case TipoDiaYHoraEnum.Guardias:
                case TipoDiaYHoraEnum.DiasLibresCompensatoriosConsumidos:
                case TipoDiaYHoraEnum.DiasLibresCompensatoriosPendientes:
                case TipoDiaYHoraEnum.DiasLibresCompensatoriosGenerados:
                case TipoDiaYHoraEnum.BajaMaternidad:
					diaVariacion.Cantidad = valor;
                    this.Dias.Add(diaVariacion);
                    this.TotalHoras = valor;
                    break;

                // Sets the hour total only and records no day.
                case TipoDiaYHoraEnum.TotalHorasTrabajador: 
                    this.TotalHoras = valor;
                    break;

                // Indefinido and any unlisted type leave both totals at zero and Dias empty, so
                // the description reads "0 días de" plus the label.
                case TipoDiaYHoraEnum.Indefinido: break;
                default: break;
            }
        }


        public decimal TotalDias
        {
            get { return totalDias; }
            set { totalDias = value; }
        }

        public decimal TotalHoras
        {
            get { return totalHoras; }
            set { totalHoras = value; }
        }

        /// <summary>
        /// Overrides the base date with a plain backing field and no notification.
        /// </summary>
        public override DateTime Fecha
        {
            get { return fecha; }
            set { fecha = value; }
        }

        /// <summary>
        /// Whether one of its days, or else its date, is fecha.
        /// </summary>
        public override bool AplicarEntreLosDias(DateTime fecha)
        {
            // Comparing .Date ignores the time of day, so a day stamped 18:00 matches a query at
            // 09:00 on the same date. When Dias is null or nothing matches, the base
            // implementation decides.
            return (Dias != null && Dias.Any(d => d.Fecha.Date == fecha.Date)) || base.AplicarEntreLosDias(fecha);
        }

        public TipoDiaYHoraEnum Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public IList<DiaVariacionDto> Dias
        {
            get { return dias; }
            set { dias = value; }
        }

        public PagaExtraDto PagaExtra
        {
            get { return pagaExtra; }
            set { pagaExtra = value; }
        }

        public string Texto
        {
            get { return texto; }
            set { texto = value; }
        }

        public decimal CoeficienteDescanso
        {
            get { return coeficienteDescanso; }
            set
            {
                // Returns early when the value is unchanged, so a notification is raised only on a
                // real change; the notifying properties below follow the same pattern.
                if (coeficienteDescanso == value) return;
                coeficienteDescanso = value;
                this.NotifyOfPropertyChange(() => this.CoeficienteDescanso);
            }
        }

        public DateTime? FechaInicioExpedienteRegulacion
        {
            get { return fechaInicioExpedienteRegulacion; }
            set
            {
                if (fechaInicioExpedienteRegulacion == value) return;
                fechaInicioExpedienteRegulacion = value;
                this.NotifyOfPropertyChange(() => this.FechaInicioExpedienteRegulacion);
            }
        }

        public string NumeroERE
        {
            get
            {
                return this.numeroERE;
            }
            set
            {
                if (value == this.numeroERE) return;
                this.numeroERE = value;
                base.NotifyOfPropertyChange(() => this.NumeroERE);
            }
        }

        public bool NoExonerado
        {
            get
            {
                return this.noExonerado;
            }
            set
            {
                if (value != this.noExonerado)
                {
                    this.noExonerado = value;
                    base.NotifyOfPropertyChange(() => this.NoExonerado);
                }
            }
        }

        public decimal BaseCotizacionContigenciasComunes
        {
            get { return baseContingenciasComunes; }
            set
            {
                if (baseContingenciasComunes == value) return;
                baseContingenciasComunes = value;
                this.NotifyOfPropertyChange(() => this.BaseCotizacionContigenciasComunes);
            }
        }

        public decimal BaseCotizacionContigenciasGenerales
        {
            get { return baseCotizacionContigenciasGenerales; }
            set
            {
                if (baseCotizacionContigenciasGenerales == value) return;
                baseCotizacionContigenciasGenerales = value;
                this.NotifyOfPropertyChange(() => this.BaseCotizacionContigenciasGenerales);
            }
        }

        public decimal BaseReguladoraDiariaEnfermedad
        {
            get { return baseReguladoraDiariaEnfermedad; }
            set
            {
                if (baseReguladoraDiariaEnfermedad == value) return;
                baseReguladoraDiariaEnfermedad = value;
                this.NotifyOfPropertyChange(() => this.BaseReguladoraDiariaEnfermedad);
            }
        }

        public decimal BaseReguladoraDiariaAccidenteTrabajo
        {
            get { return baseReguladoraDiariaAccidenteTrabajo; }
            set
            {
                if (baseReguladoraDiariaAccidenteTrabajo == value) return;
                baseReguladoraDiariaAccidenteTrabajo = value;
                this.NotifyOfPropertyChange(() => this.BaseReguladoraDiariaAccidenteTrabajo);
            }
        }

        public decimal BaseReguladoraDiariaHoraExtra
        {
            get { return baseReguladoraDiariaHoraExtra; }
            set
            {
                if (baseReguladoraDiariaHoraExtra == value) return;
                baseReguladoraDiariaHoraExtra = value;
                this.NotifyOfPropertyChange(() => this.BaseReguladoraDiariaHoraExtra);
            }
        }


        /// <summary>
        /// Creates the list lazily so it works after the parameterless constructor; a null dia is
        /// ignored, and duplicates are not checked.
        /// </summary>
        public void AddDia(DiaVariacionDto dia)
        {
            if (this.Dias == null)
                this.Dias = new List<DiaVariacionDto>();

            if (dia != null)
                this.Dias.Add(dia);
        }

        /// <summary>
        /// Produces the translated type followed by Mes/Anyo.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} - {1}/{2}", ResourceProviderFactory.TranslateLabel(Tipo.ToString()), Mes, Anyo);
        }

        /// <summary>
        /// Copies the top-level properties first, then replaces the nested extra-pay tariff sets,
        /// their concepts and the days with separately built instances.
        /// </summary>
        public VariacionDiaYHoraDto Clone()
		{
            // Clonar VariacionDiaYHoraDTO
            VariacionDiaYHoraDto variacionDiaYHoraDtoClone = new VariacionDiaYHoraDto();
            variacionDiaYHoraDtoClone.PagaExtra = new PagaExtraDto();

            // Properties are copied from this instance onto the new one, and the result is kept as
            // the clone.
            variacionDiaYHoraDtoClone = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(variacionDiaYHoraDtoClone, this, true);

			// Tariff sets and concepts are copied only when the source has extra pay.
			if (this.PagaExtra != null)
			{
				// Clonar el PagaExtraDTO
				variacionDiaYHoraDtoClone.PagaExtra = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(variacionDiaYHoraDtoClone.PagaExtra, this.PagaExtra, false);

				// PagasTarifasDiarias
				if (this.PagaExtra.PagasTarifasDiarias != null)
				{
					// Clonar el conceptoPagasGarantiasDto
					variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasDiarias = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasDiarias, this.PagaExtra.PagasTarifasDiarias, false);

					// Conceptos de PagasTarifasDiarias
                    variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasDiarias.Conceptos = new System.Collections.ObjectModel.ObservableCollection<ConceptoPagasGarantiasDto>();
                    // The clone's Conceptos is always a new collection once the tariff set exists,
                    // even when the source's is null or empty.
                    if (this.PagaExtra.PagasTarifasDiarias.Conceptos != null && this.PagaExtra.PagasTarifasDiarias.Conceptos.Count > 0)
					{
						// Each concept becomes a new instance in the clone's own collection, so
						// adding or removing concepts on one side does not change the other.
						foreach (ConceptoPagasGarantiasDto conceptoPagasGarantiasDto in this.PagaExtra.PagasTarifasDiarias.Conceptos)
						{
							ConceptoPagasGarantiasDto conceptoPagasGarantiasDtoNew = conceptoPagasGarantiasDto;

							// Clonar el ConceptoPagasGarantiasDto
							ConceptoPagasGarantiasDto conceptoPagasGarantiasDtoClone = new ConceptoPagasGarantiasDto();
							conceptoPagasGarantiasDtoClone =  DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoPagasGarantiasDtoClone, conceptoPagasGarantiasDtoNew, false);
							variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasDiarias.Conceptos.Add(conceptoPagasGarantiasDtoClone);
						}
					}
				}

				// PagasTarifasMensuales
				if (this.PagaExtra.PagasTarifasMensuales != null)
				{
					// Clonar el conceptoPagasGarantiasDto
					variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasMensuales = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasMensuales, this.PagaExtra.PagasTarifasMensuales, false);

					// Conceptos de PagasTarifasMensuales
                    variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasMensuales.Conceptos = new System.Collections.ObjectModel.ObservableCollection<ConceptoPagasGarantiasDto>();
                    // Same handling as the daily tariffs, applied to the monthly tariff set.
                    if (this.PagaExtra.PagasTarifasMensuales.Conceptos != null && this.PagaExtra.PagasTarifasMensuales.Conceptos.Count > 0)
					{
						foreach (ConceptoPagasGarantiasDto conceptoPagasGarantiasDto in this.PagaExtra.PagasTarifasMensuales.Conceptos)
						{
							ConceptoPagasGarantiasDto conceptoPagasGarantiasDtoNew = conceptoPagasGarantiasDto;

							// Clonar el ConceptoPagasGarantiasDto
							ConceptoPagasGarantiasDto conceptoPagasGarantiasDtoClone = new ConceptoPagasGarantiasDto();
							conceptoPagasGarantiasDtoClone = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(conceptoPagasGarantiasDtoClone, conceptoPagasGarantiasDtoNew, false);
							variacionDiaYHoraDtoClone.PagaExtra.PagasTarifasMensuales.Conceptos.Add(conceptoPagasGarantiasDtoClone);
						}
					}
				}
			}

			// Dias
			if (this.Dias != null && this.Dias.Count > 0)
			{
				// The clone always ends with a non-null Dias list, which is empty when the
				// source's is null or empty.
				variacionDiaYHoraDtoClone.Dias = new List<DiaVariacionDto>();
				// Iterates a snapshot of the source list and adds each copied day through AddDia.
				foreach (DiaVariacionDto diaVariacionDto in this.Dias.ToList())
				{
					// Clonar el DiaVariacionDto
					DiaVariacionDto diaVariacionDtoClone = new DiaVariacionDto();
                    diaVariacionDtoClone = DtoEntityPropertyReplicator.CopyPropertyValuesEntityFromEntity(diaVariacionDtoClone, diaVariacionDto, false);

					variacionDiaYHoraDtoClone.AddDia(diaVariacionDtoClone);
				}
			}
            else variacionDiaYHoraDtoClone.Dias = new List<DiaVariacionDto>();




			// The copy's Dias, tariff sets and concept collections are separate instances from the
			// source's.
			return variacionDiaYHoraDtoClone;
		}
	}
}
