/*
 * Derives the family and IRPF values for one worker's declaration record from the worker's file
 * (ficha) and its accumulated IRPF record (acumulado). Nearly every method gates on the same
 * perception key: code "A", code "B" with subkey "01" or "03", or code "C". Outside that gate a
 * method returns its default: 0, false, an empty string, 3 or null. Disability counts read the
 * descendant list directly. Age-based counts delegate each descendant to
 * BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente, passing the fiscal year and the
 * acumulado's FechaAlta and FechaBaja. The methods share no state and can be called in any order.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Infraestructure.CrossCutting;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Domain.Entities.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
    using Ralrolio.Evolution.Laboral.Domain.Enums;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Linq.Expressions;

    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region retribuciones especie/dineraria
        /// <summary>
        /// Counts descendants in the Superior33Inferior65 disability band whose
        /// DescendientePorEntero is true; a descendant with that flag false (or unset, when
        /// nullable) is not counted. Before the key is read, ficha.DatosIrpf and
        /// ClavePercepcionIrpf must be non-null. SubClavePercepcionIrpf is read only when the code
        /// is "B", because of short-circuit evaluation. This count takes no year and applies no age
        /// test.
        /// </summary>
        private int GetDescendientesMinusvalia33A65Entero(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null
                && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => d.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65
                    && d.DescendientePorEntero == true).Count();
            }

            return result;
        }

        /// <summary>
        /// Same gate and filter as GetDescendientesMinusvalia33A65Entero, but for the
        /// SuperiorIgual65 band, so no descendant is counted by both methods.
        /// </summary>
        private int GetDescendientesMinusvaliaMas65Entero(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null
                && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => d.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65
                    && d.DescendientePorEntero == true).Count();
            }

            return result;
        }

        /// <summary>
        /// Narrows the Superior33Inferior65 por-entero count to descendants with MovilidadReducida
        /// true, so the result never exceeds GetDescendientesMinusvalia33A65Entero. Example: two
        /// por-entero descendants in that band, one with reduced mobility, give 2 there and 1 here.
        /// </summary>
        private int GetDescendientesMinusvaliaMovRed33A65Entero(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null
                && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => d.SituacionMinusvalia == DiscapacidadEnum.Superior33Inferior65
                    && d.DescendientePorEntero == true
                    && d.MovilidadReducida == true).Count();
            }

            return result;
        }

        /// <summary>
        /// Reduced-mobility subset of GetDescendientesMinusvaliaMas65Entero, using the
        /// SuperiorIgual65 band.
        /// </summary>
        private int GetDescendientesMinusvaliaMovRedMas65Entero(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null
                && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => d.SituacionMinusvalia == DiscapacidadEnum.SuperiorIgual65
                    && d.DescendientePorEntero == true
                    && d.MovilidadReducida == true).Count();
            }

            return result;
        }

        /// <summary>
        /// Returns the DestinaPagosAdquisicionRehabilitacionVivienda flag when the key passes the
        /// gate, otherwise false. Unlike the descendant methods, it has no null test on ficha, so
        /// callers must pass a loaded file.
        /// </summary>
        private bool GetPrestamoViviendaHabitual(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            bool result = false;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
            {
                result = ficha.DatosIrpf.DestinaPagosAdquisicionRehabilitacionVivienda;
            }

            return result;
        }

        /// <summary>
        /// Returns the acumulado's ReduccionesIrregulares passed through Safe() when the key passes
        /// the gate, otherwise 0. This is the only value here taken from the acumulado rather than
        /// the file, apart from the birth year.
        /// </summary>
        private decimal GetReduccionesAplicables(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            decimal result = 0;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
            {
                result = acumulado.ReduccionesIrregulares.Safe();
            }

            return result;
        }

        /// <summary>
        /// The gate here is narrower than elsewhere: only code "A" yields the stored
        /// MovilidadGeografica flag. Keys "B" and "C" return false even when the flag is set.
        /// </summary>
        private bool GetMovilidadGeografica(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            bool result = false;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A")
            {
                result = ficha.DatosIrpf.MovilidadGeografica;
            }

            return result;
        }

        /// <summary>
        /// Returns string.Empty outside the gate. Inside it, NifConyuge is returned as stored, so
        /// the result can still be whatever that property holds.
        /// </summary>
        private string GetNifConyuge(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            string result = string.Empty;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
            {
                result = ficha.DatosIrpf.NifConyuge;
            }

            return result;
        }

        /// <summary>
        /// Defaults to 3 in two cases: when the key fails the gate, and when SituacionFamiliar has
        /// no value. Otherwise the enum value is cast to its integer.
        /// </summary>
        private int GetSituacionFamiliar(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int result = 3;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
            {
                result = ficha.DatosIrpf.SituacionFamiliar.HasValue ? (int)ficha.DatosIrpf.SituacionFamiliar.Value : 3;
            }

            return result;
        }

        /// <summary>
        /// Requires a non-null acumulado, a key inside the gate and a non-null
        /// Trabajador.FechaNacimiento. It then returns only the year component, and otherwise
        /// returns null. acumulado.Trabajador itself is dereferenced without a test.
        /// </summary>
        private int? GetAnyoNacimiento(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha)
        {
            int? result = null;
            if (acumulado != null
                 && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                    && acumulado.Trabajador.FechaNacimiento != null)
            {
                result = acumulado.Trabajador.FechaNacimiento.Value.Year;
            }

            return result;
        }

        /// <summary>
        /// Returns the code for the descendant at zero-based position index among those counted as
        /// under three. The result is 0 when there is no descendant at that position, 1 when that
        /// descendant is por entero, and 2 otherwise.
        /// </summary>
        private int GetComputoHijo(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha, int index, int ejercicio)
        {
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                // Births under three use the pair 1,1 and adoptions under three use the pair 6,7,
                // both with a limit of 3, as in GetDescendientesMenores3Anyos.
                var descendn = ficha.DatosIrpf.Descendientes
                    .Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 1, 1, 3, acumulado.FechaAlta, acumulado.FechaBaja))
                    .OrderBy(x => x.AnyoNacimiento).ToList();
                // Adoptions are selected with a separate pair and sorted by AnyoAdopcion rather
                // than AnyoNacimiento.
                var descenda = ficha.DatosIrpf.Descendientes
                    .Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 6, 7, 3, acumulado.FechaAlta, acumulado.FechaBaja))
                    .OrderBy(x => x.AnyoAdopcion).ToList();

                //Se juntan en una sola lista los menores de 3 por nacimiento y por adopcion
                List<Descendiente> lstMenores3 = new List<Descendiente>();
                if (descendn != null)
                {
                    lstMenores3.AddRange(descendn);
                }
                if (descenda != null)
                {
                    // Each adoption is copied into a fresh Descendiente, with its adoption year
                    // stored as AnyoNacimiento. The merged list can then be ordered by a single
                    // year. Only the year and DescendientePorEntero are copied, and the entries in
                    // the file are left unchanged.
                    foreach (var itm in descenda)
                    {
                        var d = DatosIrpfFactory.CreateDescendiente();
                        d.AnyoNacimiento = itm.AnyoAdopcion;
                        d.DescendientePorEntero = itm.DescendientePorEntero;
                        lstMenores3.Add(d);
                    }
                }

                // index + 1 is the number of entries needed for the position to exist. With two
                // merged entries, index 0 and 1 resolve and index 2 returns 0.
                if (lstMenores3.Count() >= index + 1)
                {
                    result = 2;

                    // The merged list is sorted again because births and adoptions were appended
                    // as two separate sorted runs. OrderBy is stable, so on equal years a birth
                    // keeps its place ahead of an adoption. Example: a por-entero birth in an
                    // earlier year and a non-entero adoption in a later year give index 0 → 1 and
                    // index 1 → 2.
                    var d = lstMenores3.OrderBy(x => x.AnyoNacimiento).ToList()[index];
                    if (d.DescendientePorEntero == true)
                    {
                        result = 1;
                    }
                }
            }

            int finalResult = result;
            return finalResult;
        }

        //Descendientes mayores o igual a 3 años para clave opcion d
        private int GetDescendientesMayoresIgual3Anyos(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha, int ejercicio)
        {
            // Adds the counts from two GetComputaDescendiente calls, pairs 2,3 and 5,5, both with
            // limit 1000. A descendant that satisfies both calls adds 2.
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 2, 3, 1000, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
                result += ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 5, 5, 1000, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
            }

            return result;
        }

        //Descendientes mayores o igual a 25 años con discapacidad para clave opcion d
        private int GetDescendientesMinusvaliaMayoresIgual25Anyos(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha, int ejercicio)
        {
            // Same two pairs as GetDescendientesMayoresIgual3Anyos, but with limit 25 instead of
            // 1000. This is the only difference between the two methods.
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 2, 3, 25, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
                result += ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 5, 5, 25, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
            }

            return result;
        }

        private int GetDescendientesMayoresIgual3AnyosEntero(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha, int ejercicio)
        {
            // Same two calls as GetDescendientesMayoresIgual3Anyos, each also requiring
            // DescendientePorEntero true. For the same file and year, the result therefore never
            // exceeds that method's.
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 2, 3, 1000, acumulado.FechaAlta, acumulado.FechaBaja)
                        && d.DescendientePorEntero == true).Count();
                result += ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 5, 5, 1000, acumulado.FechaAlta, acumulado.FechaBaja)
                        && d.DescendientePorEntero == true).Count();
            }

            return result;
        }

        private int GetDescendientesMenores3Anyos(AcumuladoIRPF acumulado, Domain.Entities.Trabajadores.Ficha ficha, int ejercicio)
        {
            // Totals under-three descendants using the same pairs and limit that GetComputoHijo
            // uses to build its list. For the same inputs, this total equals the length of that
            // merged list, so any index below it yields 1 or 2 there.
            int result = 0;
            if (ficha != null
                && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"
                    || (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "B" && (ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "01" || ficha.DatosIrpf.SubClavePercepcionIrpf.Codigo == "03"))
                    || ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "C")
                && ficha.DatosIrpf.Descendientes != null && ficha.DatosIrpf.Descendientes.Count > 0)
            {
                result = ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 1, 1, 3, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
                result += ficha.DatosIrpf.Descendientes.Where(d => BaseAcumuladoMovimientoIRPFService.GetComputaDescendiente(d, acumulado.Trabajador, ejercicio, 6, 7, 3, acumulado.FechaAlta, acumulado.FechaBaja)).Count();
            }

            return result;
        }
        #endregion
    }
}
