/*
 * Keeps a holiday calendar identified by Codigo and Anyo, with a list of Festivo entries. The
 * With* methods and AddFestivo change the same instance and return it, so setup calls can be
 * chained. NumDiasFestivos counts listed holidays within a range, but only when the range reaches
 * the calendar's year. HayFestivosDuplicadosMaestro reports whether two master entries share a
 * date. Validation goes to CalendarioValidation, either with every rule or with a named rule set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class Calendario : ValidatableEntity
    {
        #region Propiedades

        private string _codigo;

        /// <summary>
        /// Codigo and Anyo are the only members marked DomainSignature, so together they form the
        /// calendar's signature.
        /// </summary>
        [DomainSignature]
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        private int _anyo;

        [DomainSignature]
        public int Anyo
        {
            get { return _anyo; }
            set { _anyo = value; }
        }

        private string _descripcion;

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        #region Festivos

        private IList<Festivo> _festivos;

        public virtual IList<Festivo> Festivos
        {
            get { return _festivos; }
            set { _festivos = value; }
        }

        #endregion Festivos

        #endregion Propiedades

        /// <summary>
        /// Starts with an empty list. The public setter can still set the list to null, which is
        /// why AddFestivo and the counters check for null again.
        /// </summary>
        protected internal Calendario()
        {
            Festivos = new List<Festivo>();
        }

        #region Validadores

        public override InternalValidationResult Validate()
        {
            return new CalendarioValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new CalendarioValidation(), this, ruleSet);
        }

        #endregion Validadores

        #region Agregar Elementos

        /// <summary>
        /// Duplicates are judged by the list's Contains, which uses Festivo equality, so adding the
        /// same entry twice keeps one copy. A null entry throws ArgumentNullException.
        /// </summary>
        public Calendario AddFestivo(Festivo festivo)
        {
            if (festivo == null)
                throw new ArgumentNullException("festivo");

            if (Festivos == null)
            {
                Festivos = new List<Festivo>();
            }

            if (!Festivos.Contains(festivo))
            {
                Festivos.Add(festivo);
            }

            return this;
        }

        #endregion Agregar Elementos

        #region Metodos

        public Calendario WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Only negative years are refused, with an ArgumentException that carries no message; zero
        /// is accepted.
        /// </summary>
        public Calendario WithAnyo(int anyo)
        {
            if (anyo < 0)
            {
                throw new ArgumentException();
            }
            Anyo = anyo;
            return this;
        }

        public Calendario WithDescripcion(string descripcion)
        {
            Descripcion = descripcion;

            return this;
        }

        /// <summary>
        /// Stores the caller's list by reference, so later AddFestivo calls also add to that list.
        /// </summary>
        public Calendario WithFestivos(IList<Festivo> festivos)
        {
            if (festivos == null)
            {
                throw new ArgumentNullException("festivos");
            }
            Festivos = festivos;

            return this;
        }

        #endregion

        #region Calculo Dias Festivos
        
        /// <summary>
        /// Calcula los dias festivos de un determinado periodo
        /// en base a los festivos definidos en el calendario
        /// </summary>
        public int NumDiasFestivos(DateTime desde, DateTime hasta)
        {
            // Each holiday falls on exactly one weekday, so the sum of the seven weekday counts is
            // the total in the range; the list is scanned seven times.
            return NumDiasFestivos(desde, hasta, DayOfWeek.Monday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Tuesday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Wednesday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Thursday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Friday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Saturday) +
                   NumDiasFestivos(desde, hasta, DayOfWeek.Sunday);
        }

        /// <summary>
        /// Calcula los dias festivos de un determinado periodo para un dia de la semana concreto
        /// </summary>
        public int NumDiasFestivos(DateTime desde, DateTime hasta, DayOfWeek dia)
        {
            // Only the calendar's own year is counted: when the period does not reach into this
            // year the result is 0. A period from 2023-12-20 to 2024-01-10 on a 2024 calendar
            // counts the 2024 holidays up to 2024-01-10.
            if (Anyo < desde.Year || Anyo > hasta.Year) return 0;
            if (Festivos == null) return 0;

            // Both bounds are inclusive and compare full DateTime values. If hasta is midnight of
            // a day, a holiday stored at 10:00 that day is left out. Two entries on the same day
            // count as two.
            return Festivos.Count(x => x.Fecha >= desde
                                    && x.Fecha <= hasta
                                    && x.Fecha.DayOfWeek == dia);
        }

        #endregion Calculo Dias Festivos

        public override string ToString()
        {
            // Display text is 'Codigo - Anyo', formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Anyo);
        }

        public bool HayFestivosDuplicadosMaestro
        {
            get
            {
                if (Festivos != null) { 
                    // Keeps only EsMaestro entries, groups them by exact Fecha and returns true if
                    // any group has more than one entry. Two master entries on the same day give
                    // true; one master and one non-master entry on that day give false. A null
                    // list gives false.
                    if (Festivos.Where(x => x.EsMaestro).GroupBy(x => x.Fecha).ToDictionary(x => x.Key, x => x.ToList()).Values.Any(z => z.Count > 1))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

    }
}
