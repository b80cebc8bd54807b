/*
 * Two private helpers of the worker service map a calendar date onto per-day fields. One reads the
 * contract's presence hours for the weekday of a variation day, choosing among seven weekday
 * properties on the contract data of a worker record. The other stores an activity code in the
 * calendar-listing DTO slot for the date's day of the month, choosing among 31 day properties.
 * Neither keeps state, and they do not call each other, so they can be used in any order.
 */
using System;
using System.Data.SqlClient;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Returns the presence hours the contract sets for the weekday of dia.Fecha; for example,
        /// a Wednesday date returns HorasDePresenciaMiercoles. A null ficha, dia or DatosContrato
        /// throws NullReferenceException before any value is chosen.
        /// </summary>
        private static decimal GetHorasJornadaTrabajo(Ficha ficha, DiaVariacion dia)
        {
            // The zero start value does not survive. DateTime.DayOfWeek only yields the seven days
            // handled below, so every date replaces it with the contract's figure.
            var jornada = new decimal(0);

            // Only the weekday counts here, not the date itself. Two dates a week apart therefore
            // get the same hours, unless the contract values change between calls.
            switch (dia.Fecha.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    jornada = ficha.DatosContrato.HorasDePresenciaLunes;
                    break;
                case DayOfWeek.Tuesday:
                    jornada = ficha.DatosContrato.HorasDePresenciaMartes;
                    break;
                case DayOfWeek.Wednesday:
                    jornada = ficha.DatosContrato.HorasDePresenciaMiercoles;
                    break;
                case DayOfWeek.Thursday:
                    jornada = ficha.DatosContrato.HorasDePresenciaJueves;
                    break;
                case DayOfWeek.Friday:
                    jornada = ficha.DatosContrato.HorasDePresenciaViernes;
                    break;
                case DayOfWeek.Saturday:
                    jornada = ficha.DatosContrato.HorasDePresenciaSabado;
                    break;
                case DayOfWeek.Sunday:
                    jornada = ficha.DatosContrato.HorasDePresenciaDomingo;
                    break;
            }

            // The value is passed on as stored on the contract, with no rounding or range check,
            // so a zero or negative figure on the contract reaches the caller unchanged.
            return jornada;
        }

        /// <summary>
        /// Writes codigoActividad into the one day slot of trabajador that matches dia.Day and
        /// leaves the other 30 slots as they were. A second call for the same day number overwrites
        /// the earlier code. The method reads no instance state.
        /// </summary>
        private void SetCodigoActividad(DateTime dia, TrabajadorListadoCalendarioDto trabajador, CodigoActividadEnum codigoActividad)
        {
            // Month and year are ignored. A date whose Day is 7 writes CodigoActividadDia07
            // whatever its month, so dates from different months that share a day number write the
            // same slot. DateTime.Day is always between 1 and 31, so some case below always
            // matches.
            switch (dia.Day)
            {
                case 1:
                    trabajador.CodigoActividadDia01 = codigoActividad;
                    break;
                case 2:
                    trabajador.CodigoActividadDia02 = codigoActividad;
                    break;
                case 3:
                    trabajador.CodigoActividadDia03 = codigoActividad;
                    break;
                case 4:
                    trabajador.CodigoActividadDia04 = codigoActividad;
                    break;
                case 5:
                    trabajador.CodigoActividadDia05 = codigoActividad;
                    break;
                case 6:
                    trabajador.CodigoActividadDia06 = codigoActividad;
                    break;
                case 7:
                    trabajador.CodigoActividadDia07 = codigoActividad;
                    break;
                case 8:
                    trabajador.CodigoActividadDia08 = codigoActividad;
                    break;
                case 9:
                    trabajador.CodigoActividadDia09 = codigoActividad;
                    break;
                case 10:
                    trabajador.CodigoActividadDia10 = codigoActividad;
                    break;
                case 11:
                    trabajador.CodigoActividadDia11 = codigoActividad;
                    break;
                case 12:
                    trabajador.CodigoActividadDia12 = codigoActividad;
                    break;
                case 13:
                    trabajador.CodigoActividadDia13 = codigoActividad;
                    break;
                case 14:
                    trabajador.CodigoActividadDia14 = codigoActividad;
                    break;
                case 15:
                    trabajador.CodigoActividadDia15 = codigoActividad;
                    break;
                case 16:
                    trabajador.CodigoActividadDia16 = codigoActividad;
                    break;
                case 17:
                    trabajador.CodigoActividadDia17 = codigoActividad;
                    break;
                case 18:
                    trabajador.CodigoActividadDia18 = codigoActividad;
                    break;
                case 19:
                    trabajador.CodigoActividadDia19 = codigoActividad;
                    break;
                case 20:
                    trabajador.CodigoActividadDia20 = codigoActividad;
                    break;
                case 21:
                    trabajador.CodigoActividadDia21 = codigoActividad;
                    break;
                case 22:
                    trabajador.CodigoActividadDia22 = codigoActividad;
                    break;
                case 23:
                    trabajador.CodigoActividadDia23 = codigoActividad;
                    break;
                case 24:
                    trabajador.CodigoActividadDia24 = codigoActividad;
                    break;
                case 25:
                    trabajador.CodigoActividadDia25 = codigoActividad;
                    break;
                case 26:
                    trabajador.CodigoActividadDia26 = codigoActividad;
                    break;
                case 27:
                    trabajador.CodigoActividadDia27 = codigoActividad;
                    break;
                case 28:
                    trabajador.CodigoActividadDia28 = codigoActividad;
                    break;
                case 29:
                    trabajador.CodigoActividadDia29 = codigoActividad;
                    break;
                case 30:
                    trabajador.CodigoActividadDia30 = codigoActividad;
                    break;
                // This slot is written only by dates that fall on day 31. In shorter months it
                // keeps whatever value it held before, and for February the same is true of slots
                // 30 and, outside leap years, 29.
                case 31:
                    trabajador.CodigoActividadDia31 = codigoActividad;
                    break;
            }
        }
    }
}
