/*
 * Holds one holiday for binding: its date, its type as both a nullable id and a nullable enum
 * value, a description and a flag, raising change notifications through the base class when
 * setters run. The weekday name and the type text are computed on read rather than stored. The
 * brush in ColorFestivo is refilled from GetColorFestivo whenever the enum value changes. The
 * colour-component getters rebuild the colour from the enum value on every call, so they follow
 * TipoFestivoValue even if ColorFestivo was assigned something else.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(Festivo))]
    public class FestivoDto : BaseDto
    {
        private DateTime fecha;
        private int? tipoFestivoId;
        private TipoFestivoEnum? tipoFestivoValue;
        private SolidColorBrush colorFestivo;
        private string descripcion;
        private bool esMaestro;

        public FestivoDto()
        {        
        }

        [IsRequired]
        public DateTime Fecha
        {
            get { return fecha; }
            set
            {
                fecha = value;
                NotifyOfPropertyChange("Fecha");
                // DiaSemana has no field or setter of its own; it is derived from Fecha, so
                // binders must be told it changed whenever Fecha does.
                NotifyOfPropertyChange(() => DiaSemana);
            }
        }

        public string DiaSemana
        {
            get
            {
                // The default DateTime (year 1, January 1) counts as no date, so an unset Fecha
                // yields null rather than a weekday.
                if (FechaIsEmpty)
                    return null;

                string dia = DateTimeFormatInfo.CurrentInfo.GetDayName(Fecha.DayOfWeek);

                // Uppercases only the first letter of the current culture's day name and keeps the
                // rest, e.g. under es-ES a Monday turns "lunes" into "Lunes".
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}", dia.Substring(0, 1).ToUpper(), dia.Substring(1, dia.Length - 1));
            }
        }

        /// <summary>
        /// Kept apart from TipoFestivoValue: setting the id never updates the enum value or the
        /// colour, and the reverse holds too.
        /// </summary>
        public int? TipoFestivoId
        {
            get { return tipoFestivoId; }
            set
            {
                tipoFestivoId = value;
                NotifyOfPropertyChange("TipoFestivoId");
            }
        }

        public TipoFestivoEnum? TipoFestivoValue
        {
            get
            {
                return this.tipoFestivoValue;
            }
            set
            {
                // Only a real change repaints; assigning the same value again neither swaps the
                // brush nor notifies. E.g. setting Local assigns Brushes.Orange through
                // ColorFestivo, whose own notification fires before this one.
                if (this.tipoFestivoValue != value)
                {
                    this.tipoFestivoValue = value;
                    this.ColorFestivo = GetColorFestivo(value);
                    NotifyOfPropertyChange("TipoFestivoValue");
                }
            }
        }

        public SolidColorBrush ColorFestivo
        {
            get { return colorFestivo; }
            set
            {
                // SolidColorBrush defines no equality operator, so this compares references.
                if (value != colorFestivo)
                {
                    colorFestivo = value;
                    NotifyOfPropertyChange("ColorFestivo");
                }
            }
        }

        public string TipoFestivoString
        {
            get
            {
                if (this.TipoFestivoValue.HasValue)
                {
                    return this.TipoFestivoValue.Value.ToString();
                }

                return string.Empty;
            }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                NotifyOfPropertyChange("Descripcion");
            }
        }

        private bool FechaIsEmpty
        {
            get { return Fecha == default(DateTime); }
        }

        public override string ToString()
        {
            // An unset Fecha leaves the weekday slot empty while the default date is still
            // printed.
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1}, {2})", Descripcion, DiaSemana, Fecha);
        }

        public bool EsMaestro
        {
            get
            {
                return this.esMaestro;
            }
            set
            {
                if (value != this.esMaestro)
                {
                    this.esMaestro = value;
                    NotifyOfPropertyChange("EsMaestro");
                }
            }
        }


        #region Brushes
        /// <summary>
        /// Maps each listed type to a fixed brush; both null and any enum value not named in the
        /// switch fall back to Brushes.Black.
        /// </summary>
        public SolidColorBrush GetColorFestivo(TipoFestivoEnum? tipoFestivo)
        {
            if (tipoFestivo.HasValue)
            {
                switch (tipoFestivo.GetValueOrDefault())
                {
                    case TipoFestivoEnum.Local:
                        return Brushes.Orange;
                    case TipoFestivoEnum.Estatal:
                        return Brushes.Chartreuse;
                    case TipoFestivoEnum.Comunitaria:
                        return Brushes.Green;

                    case TipoFestivoEnum.Fiesta:
                        return Brushes.Pink;

                    case TipoFestivoEnum.Vacacional:
                        return Brushes.Turquoise;
                    case TipoFestivoEnum.LibreDisposicion:
                        return Brushes.Yellow;
                    default:
                        return Brushes.Black;
                }
            }
            return Brushes.Black;
        }

        public Color GetColor()
        {
            // Recomputed from TipoFestivoValue on each call rather than read from ColorFestivo.
            return GetColorFestivo(this.TipoFestivoValue).Color;
        }

        public byte GetA()
        {
            // GetA, GetR, GetG and GetB each rerun the mapping; for a null type they return 255,
            // 0, 0 and 0, the components of black.
            return GetColor().A;
        }

        public byte GetR()
        {
            return GetColor().R;
        }

        public byte GetG()
        {
            return GetColor().G;
        }

        public byte GetB()
        {
            return GetColor().B;
        }

        #endregion
    }
}
