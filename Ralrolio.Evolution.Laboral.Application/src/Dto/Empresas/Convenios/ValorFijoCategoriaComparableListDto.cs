/*
 * Holds eight optional per-category amounts, split into overtime hour values, a night hour value
 * and day values for sanction, absence and strike, as a change-notifying DTO derived from BaseDto.
 * Every property follows the same pattern. The getter returns its backing field passed through
 * ValueOrNull. The setter stores the value and calls NotifyOfPropertyChange with the property's
 * name only when the value actually differs. No call order is required.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.Utils;

    /// <summary>
    /// Dto de ValorFijoCategoriaComparableListDto.
    /// </summary>
    public class ValorFijoCategoriaComparableListDto : BaseDto
    {
        /// <summary>
        /// Campos privados.
        /// </summary>
        private decimal? valorHoraExtraNormalTipo1;

        /// <summary>
        /// Each backing field starts as null, and a freshly created DTO stays null for every amount
        /// until a setter assigns it.
        /// </summary>
        private decimal? valorHoraExtraNormalTipo2;
        private decimal? valorHoraExtraEstructuralTipo1;
        private decimal? valorHoraExtraEstructuralTipo2;
        private decimal? valorHoraNocturna;
        private decimal? valorDiaSancion;
        private decimal? valorDiaAbsentismo;
        private decimal? valorDiaHuelga;

        /// <summary>
        /// Propiedad ValorHoraExtraNormalTipo1.
        /// </summary>
        public decimal? ValorHoraExtraNormalTipo1
        {
            // The value goes out through ValueOrNull rather than as the raw field, so what callers
            // see depends on that helper and not only on what was stored.
            get { return valorHoraExtraNormalTipo1.ValueOrNull(); }
            set
            {
                // The comparison uses lifted nullable operators. Null against null counts as equal
                // and raises nothing. Decimal equality is numeric, so assigning 5.00 over a stored
                // 5.0 is skipped: the old scale is kept and no notification fires.
                if (value != valorHoraExtraNormalTipo1)
                {
                    valorHoraExtraNormalTipo1 = value;
                    // The string must match the property name exactly, because listeners matching
                    // by name would miss the change after a rename that leaves this literal
                    // behind.
                    NotifyOfPropertyChange("ValorHoraExtraNormalTipo1");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorHoraExtraNormalTipo2.
        /// </summary>
        public decimal? ValorHoraExtraNormalTipo2
        {
            // Same getter pattern as ValorHoraExtraNormalTipo1: the field is read through
            // ValueOrNull.
            get { return valorHoraExtraNormalTipo2.ValueOrNull(); }
            set
            {
                if (value != valorHoraExtraNormalTipo2)
                {
                    valorHoraExtraNormalTipo2 = value;
                    NotifyOfPropertyChange("ValorHoraExtraNormalTipo2");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorHoraExtraEstructuralTipo1.
        /// </summary>
        public decimal? ValorHoraExtraEstructuralTipo1
        {
            // The structural overtime amounts use the same pattern, with their own fields and
            // notification names.
            get { return valorHoraExtraEstructuralTipo1.ValueOrNull(); }
            set
            {
                if (value != valorHoraExtraEstructuralTipo1)
                {
                    valorHoraExtraEstructuralTipo1 = value;
                    NotifyOfPropertyChange("ValorHoraExtraEstructuralTipo1");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorHoraExtraEstructuralTipo2.
        /// </summary>
        public decimal? ValorHoraExtraEstructuralTipo2
        {
            get { return valorHoraExtraEstructuralTipo2.ValueOrNull(); }
            set
            {
                if (value != valorHoraExtraEstructuralTipo2)
                {
                    valorHoraExtraEstructuralTipo2 = value;
                    NotifyOfPropertyChange("ValorHoraExtraEstructuralTipo2");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorHoraNocturna.
        /// </summary>
        public decimal? ValorHoraNocturna
        {
            // The night-hour amount follows the same pattern. Only a real change, including null
            // to a value or back, raises the notification.
            get { return valorHoraNocturna.ValueOrNull(); }
            set
            {
                if (value != valorHoraNocturna)
                {
                    valorHoraNocturna = value;
                    NotifyOfPropertyChange("ValorHoraNocturna");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorDiaSancion.
        /// </summary>
        public decimal? ValorDiaSancion
        {
            get { return valorDiaSancion.ValueOrNull(); }
            set
            {
                if (value != valorDiaSancion)
                {
                    valorDiaSancion = value;
                    NotifyOfPropertyChange("ValorDiaSancion");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorDiaAbsentismo.
        /// </summary>
        public decimal? ValorDiaAbsentismo
        {
            // The day-based amounts use the same rules. Setting null when the field is already
            // null triggers no notification.
            get { return valorDiaAbsentismo.ValueOrNull(); }
            set
            {
                if (value != valorDiaAbsentismo)
                {
                    valorDiaAbsentismo = value;
                    NotifyOfPropertyChange("ValorDiaAbsentismo");
                }
            }
        }

        /// <summary>
        /// Propiedad ValorDiaHuelga.
        /// </summary>
        public decimal? ValorDiaHuelga
        {
            get { return valorDiaHuelga.ValueOrNull(); }
            set
            {
                if (value != valorDiaHuelga)
                {
                    valorDiaHuelga = value;
                    // The literal names ValorDiaHuelga, so it has to be renamed together with the
                    // property.
                    NotifyOfPropertyChange("ValorDiaHuelga");
                }
            }
        }
    }
}
