/*
 * Extends the worker listing row with a calendar grid: 31 nullable activity codes, one per
 * numbered day slot, and a set of plain text and date fields. Each day slot keeps its value in a
 * private field, and its setter raises the inherited NotifyOfPropertyChange only when the stored
 * value really changes, so bound listeners are not told about writes that change nothing. The
 * fields declared after the grid are auto-properties that raise no notification. No call order is
 * needed, and nothing here checks the day codes against FechaInicioPeriodo or FechaFinPeriodo.
 */
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Inherits NotifyOfPropertyChange from TrabajadorListadoDto or one of its ancestors, since the
    /// call is unqualified and no such member is declared here. Anything that works with the base
    /// row type also accepts this calendar variant.
    /// </summary>
    public class TrabajadorListadoCalendarioDto : TrabajadorListadoDto
    {
        /// <summary>
        /// Parameterless constructor that sets nothing itself. After it runs, every day slot is
        /// null, every string property is null, and both DateTime properties hold
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public TrabajadorListadoCalendarioDto() { }

        #region Propiedades Calendario

        /// <summary>
        /// Backing fields for the 31 day properties, numbered 01 to 31 with a leading zero so the
        /// names sort in order. Null means the slot holds no activity code. All 31 slots exist on
        /// every instance, whatever the length of the period.
        /// </summary>
        private CodigoActividadEnum? codigoActividadDia01;
        private CodigoActividadEnum? codigoActividadDia02;
        private CodigoActividadEnum? codigoActividadDia03;
        private CodigoActividadEnum? codigoActividadDia04;
        private CodigoActividadEnum? codigoActividadDia05;
        private CodigoActividadEnum? codigoActividadDia06;
        private CodigoActividadEnum? codigoActividadDia07;
        private CodigoActividadEnum? codigoActividadDia08;
        private CodigoActividadEnum? codigoActividadDia09;
        private CodigoActividadEnum? codigoActividadDia10;
        private CodigoActividadEnum? codigoActividadDia11;
        private CodigoActividadEnum? codigoActividadDia12;
        private CodigoActividadEnum? codigoActividadDia13;
        private CodigoActividadEnum? codigoActividadDia14;
        private CodigoActividadEnum? codigoActividadDia15;
        private CodigoActividadEnum? codigoActividadDia16;
        private CodigoActividadEnum? codigoActividadDia17;
        private CodigoActividadEnum? codigoActividadDia18;
        private CodigoActividadEnum? codigoActividadDia19;
        private CodigoActividadEnum? codigoActividadDia20;
        private CodigoActividadEnum? codigoActividadDia21;
        private CodigoActividadEnum? codigoActividadDia22;
        private CodigoActividadEnum? codigoActividadDia23;
        private CodigoActividadEnum? codigoActividadDia24;
        private CodigoActividadEnum? codigoActividadDia25;
        private CodigoActividadEnum? codigoActividadDia26;
        private CodigoActividadEnum? codigoActividadDia27;
        private CodigoActividadEnum? codigoActividadDia28;
        private CodigoActividadEnum? codigoActividadDia29;
        private CodigoActividadEnum? codigoActividadDia30;
        private CodigoActividadEnum? codigoActividadDia31;

        /// <summary>
        /// Every day property follows this pattern. The getter returns the field as it is, and the
        /// setter stores and notifies only on a real change. This pattern must be repeated by hand
        /// in each of the 31 properties, so a change to the logic has to be made in every one of
        /// them.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia01
        {
            get => codigoActividadDia01;
            set
            {
                // This is the lifted != operator on a nullable enum. Two nulls compare equal, null
                // against any code compares unequal, and two codes compare by value. For example,
                // if the slot holds null and is set to a code, the value is stored and one
                // notification fires. Setting that same code again does nothing.
                if (codigoActividadDia01 != value)
                {
                    // The field is written before the notification, so a listener that reads
                    // CodigoActividadDia01 inside its handler already gets the new value. Swapping
                    // these two lines would let handlers see the stale value.
                    codigoActividadDia01 = value;
                    // The lambda names the property by expression rather than by a string literal,
                    // so renaming the property with a refactoring tool keeps the notified name in
                    // step.
                    NotifyOfPropertyChange(() => CodigoActividadDia01);
                }
            }
        }

        /// <summary>
        /// Same guarded setter as slot 01. A repeated assignment of the current value, including
        /// null to null, raises nothing.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia02
        {
            get => codigoActividadDia02;
            set
            {
                if (codigoActividadDia02 != value)
                {
                    codigoActividadDia02 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia02);
                }
            }
        }

        /// <summary>
        /// Same pattern. Each property notifies only under its own name, so a change here never
        /// signals a change in any other slot.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia03
        {
            get => codigoActividadDia03;
            set
            {
                if (codigoActividadDia03 != value)
                {
                    codigoActividadDia03 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia03);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia04
        {
            get => codigoActividadDia04;
            set
            {
                if (codigoActividadDia04 != value)
                {
                    codigoActividadDia04 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia04);
                }
            }
        }

        /// <summary>
        /// Same pattern. Setting this slot from a code back to null counts as a change and raises
        /// one notification.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia05
        {
            get => codigoActividadDia05;
            set
            {
                if (codigoActividadDia05 != value)
                {
                    codigoActividadDia05 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia05);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia06
        {
            get => codigoActividadDia06;
            set
            {
                if (codigoActividadDia06 != value)
                {
                    codigoActividadDia06 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia06);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia07
        {
            get => codigoActividadDia07;
            set
            {
                if (codigoActividadDia07 != value)
                {
                    codigoActividadDia07 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia07);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia08
        {
            get => codigoActividadDia08;
            set
            {
                if (codigoActividadDia08 != value)
                {
                    codigoActividadDia08 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia08);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia09
        {
            get => codigoActividadDia09;
            set
            {
                if (codigoActividadDia09 != value)
                {
                    codigoActividadDia09 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia09);
                }
            }
        }

        /// <summary>
        /// Same pattern for slot 10. When editing any setter, keep the field name and the lambda
        /// target pointing at the same slot number, because a mismatch would store one day's value
        /// and announce another.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia10
        {
            get => codigoActividadDia10;
            set
            {
                if (codigoActividadDia10 != value)
                {
                    codigoActividadDia10 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia10);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia11
        {
            get => codigoActividadDia11;
            set
            {
                if (codigoActividadDia11 != value)
                {
                    codigoActividadDia11 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia11);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia12
        {
            get => codigoActividadDia12;
            set
            {
                if (codigoActividadDia12 != value)
                {
                    codigoActividadDia12 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia12);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia13
        {
            get => codigoActividadDia13;
            set
            {
                if (codigoActividadDia13 != value)
                {
                    codigoActividadDia13 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia13);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia14
        {
            get => codigoActividadDia14;
            set
            {
                if (codigoActividadDia14 != value)
                {
                    codigoActividadDia14 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia14);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia15
        {
            get => codigoActividadDia15;
            set
            {
                if (codigoActividadDia15 != value)
                {
                    codigoActividadDia15 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia15);
                }
            }
        }

        /// <summary>
        /// Same pattern for slot 16. Writes to different slots are independent, so filling a whole
        /// month means up to 31 separate notifications, one for each slot whose value actually
        /// changes.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia16
        {
            get => codigoActividadDia16;
            set
            {
                if (codigoActividadDia16 != value)
                {
                    codigoActividadDia16 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia16);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia17
        {
            get => codigoActividadDia17;
            set
            {
                if (codigoActividadDia17 != value)
                {
                    codigoActividadDia17 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia17);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia18
        {
            get => codigoActividadDia18;
            set
            {
                if (codigoActividadDia18 != value)
                {
                    codigoActividadDia18 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia18);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia19
        {
            get => codigoActividadDia19;
            set
            {
                if (codigoActividadDia19 != value)
                {
                    codigoActividadDia19 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia19);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia20
        {
            get => codigoActividadDia20;
            set
            {
                if (codigoActividadDia20 != value)
                {
                    codigoActividadDia20 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia20);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia21
        {
            get => codigoActividadDia21;
            set
            {
                if (codigoActividadDia21 != value)
                {
                    codigoActividadDia21 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia21);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia22
        {
            get => codigoActividadDia22;
            set
            {
                if (codigoActividadDia22 != value)
                {
                    codigoActividadDia22 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia22);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia23
        {
            get => codigoActividadDia23;
            set
            {
                if (codigoActividadDia23 != value)
                {
                    codigoActividadDia23 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia23);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia24
        {
            get => codigoActividadDia24;
            set
            {
                if (codigoActividadDia24 != value)
                {
                    codigoActividadDia24 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia24);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia25
        {
            get => codigoActividadDia25;
            set
            {
                if (codigoActividadDia25 != value)
                {
                    codigoActividadDia25 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia25);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia26
        {
            get => codigoActividadDia26;
            set
            {
                if (codigoActividadDia26 != value)
                {
                    codigoActividadDia26 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia26);
                }
            }
        }

        public CodigoActividadEnum? CodigoActividadDia27
        {
            get => codigoActividadDia27;
            set
            {
                if (codigoActividadDia27 != value)
                {
                    codigoActividadDia27 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia27);
                }
            }
        }

        /// <summary>
        /// Same pattern for slot 28, the last slot that every calendar month contains.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia28
        {
            get => codigoActividadDia28;
            set
            {
                if (codigoActividadDia28 != value)
                {
                    codigoActividadDia28 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia28);
                }
            }
        }

        /// <summary>
        /// Slots 29 to 31 are declared unconditionally, so for a shorter month they simply stay
        /// null unless some caller assigns them. Nothing in this class clears or rejects them.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia29
        {
            get => codigoActividadDia29;
            set
            {
                if (codigoActividadDia29 != value)
                {
                    codigoActividadDia29 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia29);
                }
            }
        }

        /// <summary>
        /// Same guarded setter as the other slots. No check here ties slot 30 to the month that
        /// FechaInicioPeriodo and FechaFinPeriodo describe.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia30
        {
            get => codigoActividadDia30;
            set
            {
                if (codigoActividadDia30 != value)
                {
                    codigoActividadDia30 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia30);
                }
            }
        }

        /// <summary>
        /// This is the last day slot; no slot exists past 31. A caller that maps days to properties
        /// by number has to stay within 01 to 31.
        /// </summary>
        public CodigoActividadEnum? CodigoActividadDia31
        {
            get => codigoActividadDia31;
            set
            {
                if (codigoActividadDia31 != value)
                {
                    codigoActividadDia31 = value;
                    NotifyOfPropertyChange(() => CodigoActividadDia31);
                }
            }
        }

        /// <summary>
        /// The properties from here to the end of the class are plain auto-properties. Their
        /// setters never call NotifyOfPropertyChange, so a bound view is not told when they change.
        /// Each one starts as null until it is assigned.
        /// </summary>
        public string NifCifRepresentante { get; set; }
        public string NombreRepresentante { get; set; }
        public string ApellidoRepresentante { get; set; }
        public string SegundoApellidoRepresentante { get; set; }
        /// <summary>
        /// Kept as text, so any leading zeros or formatting in the value are preserved as assigned.
        /// No format check is done here.
        /// </summary>
        public string CodigoSeguridadSocial { get; set; }
        /// <summary>
        /// Despite the name, this coefficient is held as a string. No parsing or numeric validation
        /// happens in this class, so consumers must convert it themselves and decide how to handle
        /// text that does not parse.
        /// </summary>
        public string CoeficienteActividadFrutasHortalizas { get; set; }
        /// <summary>
        /// This DateTime is not nullable, so "not set" shows up as DateTime.MinValue rather than
        /// null. Consumers that need to spot a missing value must test for that sentinel.
        /// </summary>
        public DateTime FechaInicioPeriodo { get; set; }
        /// <summary>
        /// Nothing enforces that this date is on or after FechaInicioPeriodo. A row may carry an
        /// end earlier than its start, or both dates may still be DateTime.MinValue.
        /// </summary>
        public DateTime FechaFinPeriodo { get; set; }

        #endregion
    }
}
