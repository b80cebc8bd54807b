/*
 * Groups a worker's clock-in data for a date: identifying fields, accumulated overtime and an
 * observable list of IncidenciaClockInDto entries. Rellenar copies identity data from a Trabajador
 * entity, and the caller sets the remaining fields.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.ClockIn
{
    public class TrabajadorClockInDto : BaseDto
    {
        #region CAMPOS

        [DataMember]
        private ObservableCollection<IncidenciaClockInDto> incidencias;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Starts with an empty collection so that incidences can be added without a null check.
        /// </summary>
        public TrabajadorClockInDto()
        {
            incidencias = new ObservableCollection<IncidenciaClockInDto>();
        }

        #endregion

        #region PROPIEDADES

        [DataMember]
        public DateTime Fecha { get; set; }

        [DataMember]
        public string CodigoTrabajador { get; set; }

        [DataMember]
        public string NifCif { get; set; }

        [DataMember]
        public string NombreCompleto { get; set; }

        [DataMember]
        public decimal HorasExtraAcumuladas { get; set; }

        public ObservableCollection<IncidenciaClockInDto> Incidencias
        {
            get { return incidencias; }
            // Compares by reference, so assigning the same collection instance does nothing and
            // notifies no one.
            set
            {
                if (value != incidencias)
                {
                    incidencias = value;
                    NotifyOfPropertyChange("Incidencias");
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies only the full name, Id and worker code, while Fecha, NifCif, HorasExtraAcumuladas
        /// and Incidencias keep whatever values they had. A null trabajador throws on the first
        /// member access.
        /// </summary>
        public void Rellenar(Trabajador trabajador)
        {
            NombreCompleto = trabajador.NombreCompleto;
            Id = trabajador.Id;
            CodigoTrabajador = trabajador.CodigoTrabajador;
        }
    }
}
