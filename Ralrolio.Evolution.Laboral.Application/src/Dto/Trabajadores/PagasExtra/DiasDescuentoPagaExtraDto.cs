/*
 * Holds day counts for several absence categories in one year and month of an extra-pay period,
 * with sickness and accident each split into more than one counter. Each count is exposed as a
 * nullable property over a non-nullable field, so null and zero are interchangeable: writing null
 * stores 0, and any stored value that is not positive reads back as null. The int counters hold
 * whole days and the decimal ones allow fractional days. Anyo and Mes are plain auto-properties
 * constrained by range attributes and raise no notifications.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra
{
    /// <summary>
    /// Implementación de la clase de aplicacion DiasDescuentoPagaExtraDto.
    /// </summary>
    [Core.Domain.Entities.MapFrom(typeof(Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.DiasDescuentoPagaExtra))]
    public class DiasDescuentoPagaExtraDto : Core.Application.Dto.Base.BaseDto
    {
        /// <summary>
        /// These backing fields are never null; 0 is the "no days" state that the matching property
        /// turns into null.
        /// </summary>
        private int diasEnfermedadCero;
        private int diasEnfermedadSesenta;
        private int diasEnfermedad75;
        private decimal diasEnfermedad;
        private int diasAccidente75;
        private decimal diasAccidente;
        private decimal diasMaternidadPaternidad;
        private decimal diasRiesgoEmbarazo;
        private decimal diasAbsentismo;
        private decimal diasHuelga;
        private decimal diasEre;
        private decimal diasSancion;
        private decimal diasPermisoNoRetribuido;
        /// <summary>
        /// Año del periodo de la paga extraordinaria
        /// </summary>
        [Range(1, 9999)]
        [IsRequired]
        public int Anyo { get; set; }

        /// <summary>
        /// Mes del periodo de la paga extraordinaria
        /// </summary>
        [IsRequired]
        [Range(1, 12)]
        public int Mes { get; set; }

        public int? DiasEnfermedadCero
        {
            // Only strictly positive counts are exposed: 0 and a negative count such as -2 both
            // read as null, so a bound field shows empty.
            get => (diasEnfermedadCero>0)?diasEnfermedadCero:(int?)null;
            set
            {
                // The int? against int comparison is lifted, and null never equals the field.
                // Assigning null when the field is already 0 still passes, stores 0 again and
                // raises a notification, while assigning 0 when the field is 0 returns early.
                if (value == diasEnfermedadCero) return;
                // Null collapses to 0, which the getter then reports as null, giving the round
                // trip null -> 0 -> null.
                diasEnfermedadCero = value.HasValue ? value.Value : 0;
                NotifyOfPropertyChange("DiasEnfermedadCero");
            }
        }
        public int? DiasEnfermedadSesenta
        {
            get => (diasEnfermedadSesenta > 0) ? diasEnfermedadSesenta : (int?)null;
            set
            {
                if (value == diasEnfermedadSesenta) return;
                diasEnfermedadSesenta = value.HasValue ? value.Value : 0;
                NotifyOfPropertyChange("DiasEnfermedadSesenta");
            }
        }
        public int? DiasEnfermedad75
        {
            get => (diasEnfermedad75 > 0) ? diasEnfermedad75 : (int?)null;
            set
            {
                if (value == diasEnfermedad75) return;
                diasEnfermedad75 = value.HasValue ? value.Value : 0;
                NotifyOfPropertyChange("DiasEnfermedad75");
            }
        }
        public decimal? DiasEnfermedad
        {
            // This is the decimal counterpart: fractional days are kept, so 2.5 reads back as 2.5,
            // while 0m or 0.00m reads as null.
            get => (diasEnfermedad > 0) ? diasEnfermedad : (decimal?)null;
            set
            {
                if (value == diasEnfermedad) return;
                // 0m stands in for null, keeping the same "no days" convention as the int
                // counters.
                diasEnfermedad = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasEnfermedad");
            }
        }
        public int? DiasAccidente75
        {
            get => (diasAccidente75 > 0) ? diasAccidente75 : (int?)null;
            set
            {
                if (value == diasAccidente75) return;
                diasAccidente75 = value.HasValue ? value.Value : 0;
                NotifyOfPropertyChange("DiasAccidente75");
            }
        }

        public decimal? DiasAccidente
        {
            get => (diasAccidente > 0) ? diasAccidente : (decimal?)null;
            set
            {
                if (value == diasAccidente) return;
                diasAccidente = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasAccidente");
            }
        }
        public decimal? DiasMaternidadPaternidad
        {
            get => (diasMaternidadPaternidad > 0) ? diasMaternidadPaternidad : (decimal?)null;
            set
            {
                if (value == diasMaternidadPaternidad) return;
                diasMaternidadPaternidad = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasMaternidadPaternidad");
            }
        }

        public decimal? DiasRiesgoEmbarazo
        {
            get => (diasRiesgoEmbarazo > 0) ? diasRiesgoEmbarazo : (decimal?)null;
            set
            {
                if (value == diasRiesgoEmbarazo) return;
                diasRiesgoEmbarazo = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasRiesgoEmbarazo");
            }
        }

        public decimal? DiasAbsentismo
        {
            get => (diasAbsentismo > 0) ? diasAbsentismo : (decimal?)null;
            set
            {
                if (value == diasAbsentismo) return;
                diasAbsentismo = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasAbsentismo");
            }
        }

        public decimal? DiasHuelga
        {
            get => (diasHuelga > 0) ? diasHuelga : (decimal?)null;
            set
            {
                if (value == diasHuelga) return;
                diasHuelga = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasHuelga");
            }
        }
        public decimal? DiasEre
        {
            get => (diasEre > 0) ? diasEre : (decimal?)null;
            set
            {
                if (value == diasEre) return;
                diasEre = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasEre");
            }
        }

        public decimal? DiasSancion
        {
            get => (diasSancion > 0) ? diasSancion : (decimal?)null;
            set
            {
                if (value == diasSancion) return;
                diasSancion = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasSancion");
            }
        }
        public decimal? DiasPermisoNoRetribuido
        {
            get => (diasPermisoNoRetribuido > 0) ? diasPermisoNoRetribuido : (decimal?)null;
            set
            {
                if (value == diasPermisoNoRetribuido) return;
                // Every counter in this class follows one pattern, so a new category needs a
                // field, a nullable property with the positive-only getter, and a setter that maps
                // null to zero before notifying.
                diasPermisoNoRetribuido = value.HasValue ? value.Value : 0m;
                NotifyOfPropertyChange("DiasPermisoNoRetribuido");
            }
        }
    }
}
