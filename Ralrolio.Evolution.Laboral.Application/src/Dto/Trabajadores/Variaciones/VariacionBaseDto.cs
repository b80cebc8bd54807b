using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    /// <summary>
    /// Base de las variaciones de la ficha de un trabajador: el periodo (año y mes) al que se aplican,
    /// cuándo se crearon y su descripción.
    /// </summary>
    [MapFrom(typeof(VariacionBase))]
    public class VariacionBaseDto : BaseDto
    {
        private int anyo;
        private int mes;
        private DateTime fechaCreacion;
        private string descripcion;

        public VariacionBaseDto()
        {
        }

        public VariacionBaseDto(int anyo, int mes)
        {
            this.anyo = anyo;
            this.mes = mes;
        }

        public int Anyo
        {
            get { return this.anyo; }
            set
            {
                if (Equals(value, this.anyo)) return;
                this.anyo = value;
                this.NotifyOfPropertyChange(() => this.Anyo);
            }
        }

        public int Mes
        {
            get { return this.mes; }
            set
            {
                if (Equals(value, this.mes)) return;
                this.mes = value;
                this.NotifyOfPropertyChange(() => this.Mes);
            }
        }

        public DateTime FechaCreacion
        {
            get { return this.fechaCreacion; }
            set
            {
                if (Equals(value, this.fechaCreacion)) return;
                this.fechaCreacion = value;
                this.NotifyOfPropertyChange(() => this.FechaCreacion);
            }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (Equals(value, this.descripcion)) return;
                this.descripcion = value;
                this.NotifyOfPropertyChange(() => this.Descripcion);
            }
        }

        /// <summary>
        /// The date of the variation; the kinds that have one keep it.
        /// </summary>
        public virtual DateTime Fecha { get; set; }

        /// <summary>
        /// Whether the variation's days take in fecha; by default, whether it is its date.
        /// </summary>
        public virtual bool AplicarEntreLosDias(DateTime fecha)
        {
            return Fecha.Date == fecha.Date;
        }
    }
}
