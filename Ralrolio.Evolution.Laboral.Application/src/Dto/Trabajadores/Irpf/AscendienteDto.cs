/*
 * Holds an editable view of an ascendant's IRPF data and raises property-change notifications so
 * bound views refresh. Reduced mobility depends on the disability grade. The grade setter
 * announces CanMovilidadReducida, and that getter clears MovilidadReducida whenever the grade is
 * SinDiscapacidad. The MovilidadReducida setter also refuses true under that grade.
 * AnyoNacimientoSet is derived from the birth year and is re-announced on every assignment to it.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    /// <summary>
    /// Implementación de la clase de aplicacion AscendienteDto.
    /// </summary>
    [Core.Domain.Entities.MapFrom(typeof(Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.Ascendiente))]
    public class AscendienteDto : Core.Application.Dto.Base.BaseDto
    {
        private int anyoNacimiento;
        private Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.DiscapacidadEnum gradoMinusvalia;
        private decimal porcentajeConvivencia;
        private bool movilidadReducida;

        public AscendienteDto()
        {
            
        }

        public int AnyoNacimiento
        {
            get { return anyoNacimiento; }
            set
            {
                anyoNacimiento = value;
                // There is no equality guard here, so every assignment, even of the same year,
                // raises both notifications; the second lets bindings re-read AnyoNacimientoSet.
                NotifyOfPropertyChange("AnyoNacimiento");
                NotifyOfPropertyChange(() => AnyoNacimientoSet);
            }
        }

        public Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.DiscapacidadEnum GradoMinusvalia
        {
            get { return gradoMinusvalia; }
            set
            {
                if (value == gradoMinusvalia) return;
                gradoMinusvalia = value;
                // Announcing CanMovilidadReducida makes listeners re-read its getter, which is
                // what resets MovilidadReducida to false once the grade becomes SinDiscapacidad.
                NotifyOfPropertyChange(()=>CanMovilidadReducida);
                NotifyOfPropertyChange("GradoMinusvalia");
            }
        }

        [Core.Infraestructure.Validation.DataAnnotations.PositiveNonZero]
        public decimal PorcentajeConvivencia
        {
            get { return porcentajeConvivencia; }
            set
            {
                if (value == porcentajeConvivencia) return;
                porcentajeConvivencia = value;
                NotifyOfPropertyChange("PorcentajeConvivencia");
            }
        }

        public bool MovilidadReducida
        {
            get { return movilidadReducida; }
            set
            {
                if (value == movilidadReducida) return;
                movilidadReducida = value;
                // Example: with grade SinDiscapacidad, assigning true stores true and then forces
                // false, but the notification below still fires, so a bound checkbox snaps back to
                // unchecked.
                if (movilidadReducida && GradoMinusvalia == Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.DiscapacidadEnum.SinDiscapacidad) movilidadReducida = false;
                NotifyOfPropertyChange("MovilidadReducida");
            }
        }

        public bool CanMovilidadReducida
        {
            get
            {
                // This getter has a side effect: reading it under SinDiscapacidad goes through the
                // MovilidadReducida setter, which notifies only if the flag was true.
                if (gradoMinusvalia == Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.DiscapacidadEnum.SinDiscapacidad) MovilidadReducida = false;
                return gradoMinusvalia != Evolution.Laboral.Domain.Entities.Trabajadores.Irpf.DiscapacidadEnum.SinDiscapacidad;
            }
        }

        public bool AnyoNacimientoSet
        {
            get { return AnyoNacimiento != 0; }
        }
        public override string ToString()
        {
            // EntityName comes from the base class, so the result looks like "<EntityName> -
            // 1950", and "<EntityName> - 0" while no year is set.
            return string.Format("{0} - {1}", EntityName, AnyoNacimiento.ToString());
        }
    }
}
