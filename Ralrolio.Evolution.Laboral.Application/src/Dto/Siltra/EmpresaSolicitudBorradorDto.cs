/*
 * Extends the shared company row of a draft contribution request with a flag for accepting earlier
 * bases and a control date.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Caliburn.Micro;

    /// <summary>
    /// Información de cada empresa en una <see cref="FicheroDto">solicitud</see> SILTRA
    /// </summary>
    public class EmpresaSolicitudBorradorDto : EmpresaSolicitudDto
    {
        public EmpresaSolicitudBorradorDto()
            : base()
        {
            // DateTime.Today is the current local date with a zero time part, so each new instance
            // starts dated to today until a caller overwrites it.
            FechaControl = DateTime.Today;
        }

        private bool aceptarBasesAnteriores;
        public bool AceptarBasesAnteriores { get => aceptarBasesAnteriores; set { if (value != aceptarBasesAnteriores) { aceptarBasesAnteriores = value; NotifyOfPropertyChange("AceptarBasesAnteriores"); } } }

        private DateTime fechaControl;
        public DateTime FechaControl { get => fechaControl; set { if (value != fechaControl) { fechaControl = value; NotifyOfPropertyChange("FechaControl"); } } }
    }
}
