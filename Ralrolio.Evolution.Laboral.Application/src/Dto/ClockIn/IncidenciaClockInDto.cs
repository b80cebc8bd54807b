/*
 * Carries one clock-in incidence for a date: the agreed hours (HorasConvenio), the hours actually
 * worked in each category (Realizadas) and the hours credited in each category (Computadas). The
 * Realizadas values are plain auto-properties. Each Computadas value sits in a private backing
 * field whose setter raises change notifications through BaseDto only when the value really
 * changes. HorasTotalComputadas, HorasExcesoRealizadas and HorasExcesoComputadas are not stored
 * but worked out on every read from HorasConvenio and the other properties. Aplica decides whether
 * the incidence has any worked hours at all.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.ClockIn
{
    public class IncidenciaClockInDto : BaseDto
    {
        #region CAMPOS

        /// <summary>
        /// Backs FechaAComputar, but because it is a public DataMember field it can also be written
        /// directly, bypassing the property.
        /// </summary>
        [DataMember]
        public DateTime fechaAComputar;
        [DataMember]
        private decimal horasExtraComputadas;
        [DataMember]
        private decimal horasNocturnaComputadas;
        [DataMember]
        private decimal horasFestivaComputadas;

        /// <summary>
        /// Like the other counted hours, these two carry [DataMember].
        /// </summary>
        [DataMember]
        private decimal horasExtraNocturnasComputadas;
        [DataMember]
        private decimal horasExtraFestivoComputadas;

        #endregion

        #region CONSTRUCTOR

        public IncidenciaClockInDto() { }

        #endregion

        #region MÉTODOS PÚBLICOS

        /// <summary>
        /// Returns true as soon as any worked-hours category is strictly positive. It looks only at
        /// the Realizadas values, so an incidence with computed hours but no worked hours returns
        /// false. Zero or negative values in every category also give false.
        /// </summary>
        public bool Aplica()
        {
            return HorasTotalRealizadas > 0 || HorasExtraRealizadas > 0 || HorasNocturnaRealizadas > 0 ||
                HorasFestivaRealizadas > 0 || HorasExtraNocturnasRealizadas > 0 || HorasExtraFestivoRealizadas > 0;
        }

        #endregion

        #region PROPIEDADES

        [DataMember]
        public DateTime FechaOriginal { get; set; }

        public DateTime FechaAComputar
        {
            get { return this.fechaAComputar; }
            // Assigns only when the date differs, and unlike the hour setters it raises no change
            // notification.
            set
            {
                if (value != this.fechaAComputar)
                {
                    this.fechaAComputar = value;
                }
            }
        }

        [DataMember]
        public decimal HorasConvenio { get; set; }

        [DataMember]
        public decimal HorasTotalRealizadas { get; set; }

        /// <summary>
        /// Agreed hours plus computed overtime, so with HorasConvenio 8 and HorasExtraComputadas
        /// 1.5 it reads 9.5.
        /// </summary>
        public decimal HorasTotalComputadas
        {
            get { return this.HorasConvenio + this.HorasExtraComputadas; }
        }

        /// <summary>
        /// Worked total minus agreed hours. It goes negative when fewer hours were worked: 6 worked
        /// against 8 agreed gives -2.
        /// </summary>
        public decimal HorasExcesoRealizadas
        {
            get { return this.HorasTotalRealizadas - this.HorasConvenio; }
        }

        /// <summary>
        /// HorasTotalComputadas already adds HorasConvenio, so subtracting it again leaves exactly
        /// HorasExtraComputadas: 8 + 1.5 - 8 = 1.5.
        /// </summary>
        public decimal HorasExcesoComputadas
        {
            get { return this.HorasTotalComputadas - this.HorasConvenio; }
        }

        [DataMember]
        public decimal HorasExtraRealizadas { get; set; }

        public decimal HorasExtraComputadas
        {
            get { return horasExtraComputadas; }
            set
            {
                // The equality guard keeps repeated assignments of the same value from firing
                // notifications. On a real change the two derived totals are announced as well,
                // because both read this field.
                if (value != this.horasExtraComputadas)
                {
                    horasExtraComputadas = value;
                    NotifyOfPropertyChange(() => HorasExtraComputadas);
                    NotifyOfPropertyChange(() => HorasTotalComputadas);
                    NotifyOfPropertyChange(() => HorasExcesoComputadas);
                }
            }
        }

        [DataMember]
        public decimal HorasNocturnaRealizadas { get; set; }

        public decimal HorasNocturnaComputadas
        {
            get { return horasNocturnaComputadas; }
            set
            {
                if (value != this.horasNocturnaComputadas)
                {
                    horasNocturnaComputadas = value;
                    NotifyOfPropertyChange(() => HorasNocturnaComputadas);
                    NotifyOfPropertyChange(() => HorasTotalComputadas);
                    NotifyOfPropertyChange(() => HorasExcesoComputadas);
                }
            }
        }

        [DataMember]
        public decimal HorasFestivaRealizadas { get; set; }

        [DataMember]
        public decimal HorasExtraNocturnasRealizadas { get; set; }
        [DataMember]
        public decimal HorasExtraFestivoRealizadas { get; set; }

        public decimal HorasFestivaComputadas
        {
            get { return horasFestivaComputadas; }
            set
            {
                if (value != this.horasFestivaComputadas)
                {
                    horasFestivaComputadas = value;
                    NotifyOfPropertyChange(() => HorasFestivaComputadas);
                    NotifyOfPropertyChange(() => HorasTotalComputadas);
                    NotifyOfPropertyChange(() => HorasExcesoComputadas);
                }
            }
        }
        public decimal HorasExtraNocturnasComputadas
        {
            get { return horasExtraNocturnasComputadas; }
            set
            {
                if (value != this.horasExtraNocturnasComputadas)
                {
                    horasExtraNocturnasComputadas = value;
                    NotifyOfPropertyChange(() => HorasExtraNocturnasComputadas);
                    NotifyOfPropertyChange(() => HorasTotalComputadas);
                    NotifyOfPropertyChange(() => HorasExcesoComputadas);
                }
            }
        }
        public decimal HorasExtraFestivoComputadas
        {
            get { return horasExtraFestivoComputadas; }
            set
            {
                if (value != this.horasExtraFestivoComputadas)
                {
                    horasExtraFestivoComputadas = value;
                    NotifyOfPropertyChange(() => HorasExtraFestivoComputadas);
                    NotifyOfPropertyChange(() => HorasTotalComputadas);
                    NotifyOfPropertyChange(() => HorasExcesoComputadas);
                }
            }
        }
        #endregion
    }
}
