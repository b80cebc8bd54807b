/*
 * Wraps a DatosIncapacidadTemporal_20240611Dto with display strings for company, CCC, worker and
 * NAF and an optional ContinuacionSituacionITDto. IsSelected is the only property that notifies
 * bindings when it changes.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    /// <summary>
    /// Incapacidad temporal de un fichero del INSS (FIE) que no está dada de alta como variación, para
    /// elegir las que se crean.
    /// </summary>
    public class VariacionPeriodoITListadoDto : BaseDto
    {
        private bool isSelected;

        /// <summary>
        /// The parameterless constructor leaves every reference property null and IsSelected false.
        /// The other constructor sets only DatosIncapacidadTemporal, so Empresa, CCC, Trabajador,
        /// NAF and ContinuacionSituacionIT stay null until set in either case.
        /// </summary>
        public VariacionPeriodoITListadoDto()
        {
        }

        public VariacionPeriodoITListadoDto(DatosIncapacidadTemporal_20240611Dto datosIncapacidadTemporal)
        {
            DatosIncapacidadTemporal = datosIncapacidadTemporal;
        }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (Equals(value, this.isSelected)) return;
                this.isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        public string Empresa { get; set; }

        public string CCC { get; set; }

        public string Trabajador { get; set; }

        public string NAF { get; set; }

        public DatosIncapacidadTemporal_20240611Dto DatosIncapacidadTemporal { get; set; }

        public ContinuacionSituacionITDto ContinuacionSituacionIT { get; set; }
    }
}
