/*
 * Models a contract extension whose end date is derived from a start date plus a length in months
 * and days, alongside a label and four yes/no indicators. Setting Meses or Dias clamps negatives
 * to zero and, when Inicio has a value, recomputes Vencimiento from Inicio and both length fields.
 * Setting Inicio alone recomputes nothing, so Inicio must be set before the lengths for the end
 * date to follow it.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    using System;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.Utils;

    [MapFrom(typeof(ProrrogaContrato))]
    public class ProrrogaContratoDto : BaseDto
    {
        #region Private members

        private string prorroga;
        private DateTime? inicio;
        /// <summary>
        /// Months and days are kept as separate fields so each setter can combine its new value
        /// with the other's current value.
        /// </summary>
        private int meses;
        private int dias;
        private DateTime? vencimiento;
        private bool indicadorConvenioColectivo;
        private bool indicadorDiscontinuidad;
        private bool indicadorEmpresa;
        private bool indicadorAutorizacionDuracion;

        #endregion

        #region Constructors
        public ProrrogaContratoDto()
        {

        }
        #endregion

        #region Public Properties

        public string Prorroga
        {
            get
            {
                return this.prorroga;
            }
            set
            {
                this.prorroga = value;
                this.NotifyOfPropertyChange(() => this.Prorroga);
            }
        }

        public DateTime? Inicio
        {
            get
            {
                return this.inicio;
            }
            set
            {
                this.inicio = value;
                this.NotifyOfPropertyChange(() => this.Inicio);
            }
        }

        public int Meses
        {
            get
            {
                return this.meses;
            }
            set
            {
                this.meses = value;
                // Negative input is stored as zero, so the end date is never computed from a
                // negative length.
                if (this.meses < 0)
                {
                    this.meses = 0;
                }
                // Without a start date, Vencimiento keeps its previous value.
                if (this.Inicio.HasValue)
                {
                    var fechaMeses = this.Inicio.Value;
                    // Months are added before days; AddMonths clamps to the last day of the target
                    // month, so the 31st plus one month into a 30-day month gives the 30th.
                    fechaMeses = fechaMeses.AddMonths(this.meses);
                    fechaMeses = fechaMeses.AddDays(this.dias);
                    // The end is the day before the computed date: a start on the 10th with 2
                    // months and 5 days gives the 15th two months on, minus one day, the 14th,
                    // passed through EndOfDay.
                    this.Vencimiento = fechaMeses.AddDays(-1).EndOfDay();
                }

                this.NotifyOfPropertyChange(() => this.Meses);
            }
        }

        public int Dias
        {
            get
            {
                return this.dias;
            }
            set
            {
                this.dias = value;
                if (this.dias < 0)
                {
                    this.dias = 0;
                }
                // Same calculation as in Meses, using the stored months with the new day count, so
                // 0 months and 1 day ends on the start day itself.
                if (this.Inicio.HasValue)
                {
                    var fechaDias = this.Inicio.Value;
                    fechaDias = fechaDias.AddMonths(this.meses);
                    fechaDias = fechaDias.AddDays(this.dias);
                    this.Vencimiento = fechaDias.AddDays(-1).EndOfDay();
                }

                this.NotifyOfPropertyChange(() => this.Dias);
            }
        }

        public DateTime? Vencimiento
        {
            get
            {
                return this.vencimiento;
            }
            set
            {
                this.vencimiento = value;
            }
        }

        public bool IndicadorConvenioColectivo
        {
            get
            {
                return this.indicadorConvenioColectivo;
            }
            set
            {
                // The notification fires only when the flag actually changes.
                if (value != this.indicadorConvenioColectivo)
                {
                    this.indicadorConvenioColectivo = value;
                    this.NotifyOfPropertyChange(() => this.IndicadorConvenioColectivo);

                }
            }
        }

        public bool IndicadorDiscontinuidad
        {
            get
            {
                return this.indicadorDiscontinuidad;
            }
            set
            {
                if (value != this.indicadorDiscontinuidad)
                {
                    this.indicadorDiscontinuidad = value;
                    this.NotifyOfPropertyChange(() => this.IndicadorDiscontinuidad);

                }
            }
        }

        public bool IndicadorEmpresa
        {
            get
            {
                return this.indicadorEmpresa;
            }
            set
            {
                if (value != this.indicadorEmpresa)
                {
                    this.indicadorEmpresa = value;
                    this.NotifyOfPropertyChange(() => this.IndicadorEmpresa);

                }
            }
        }

        public bool IndicadorAutorizacionDuracion
        {
            get
            {
                return this.indicadorAutorizacionDuracion;
            }
            set
            {
                if (value != this.indicadorAutorizacionDuracion)
                {
                    this.indicadorAutorizacionDuracion = value;
                    this.NotifyOfPropertyChange(() => this.IndicadorAutorizacionDuracion);

                }
            }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // A null Prorroga formats as an empty string.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Prorroga);
        }

        /// <summary>
        /// Copies label, start, lengths and end date from prorroga; a null argument throws
        /// NullReferenceException at the first read.
        /// </summary>
        public void Clone(ProrrogaContratoDto prorroga)
        {
            this.Prorroga = prorroga.Prorroga;
            // Backing fields are written directly so the Meses and Dias setters don't recompute
            // Vencimiento, which is copied as is from the source instead.
            this.inicio = prorroga.Inicio;
            this.meses = prorroga.Meses;
            this.dias = prorroga.Dias;
            this.Vencimiento = prorroga.Vencimiento;
        }

        #endregion

    }
}
