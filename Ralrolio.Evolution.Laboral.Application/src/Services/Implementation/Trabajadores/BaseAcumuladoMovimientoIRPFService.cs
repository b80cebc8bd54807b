using System;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// The rules the IRPF accumulations and returns share on the worker's family data.
    /// </summary>
    public static class BaseAcumuladoMovimientoIRPFService
    {
        /// <summary>
        /// The age up to which a descendant counts without a disability.
        /// </summary>
        public const int EdadLimiteDescendientes = 25;

        /// <summary>
        /// Whether descendant d counts in the year and is of a kind from desde to hasta: 1 born, under
        /// 3; 2 born, 3 or older, without a disability; 3 born, 3 or older, with a disability; 5
        /// adopted or fostered 3 or more years before; 6 adopted, 7 fostered, in the last 3 years (the
        /// data tells the two apart by nothing: both are 6). A descendant counts while under 25, or at
        /// any age with a disability, once born or adopted by the year's end, and while the worker's
        /// file (fechaAlta to fechaBaja) is open in the year. limite is the age (years since the
        /// adoption for kinds 6 and 7) the descendant must be under; 25 takes instead those of 25 or
        /// older whom a disability keeps counting.
        /// </summary>
        public static bool GetComputaDescendiente(Descendiente d, Trabajador trabajador, int ejercicio, int desde, int hasta, int limite,
                                                  DateTime? fechaAlta, DateTime? fechaBaja)
        {
            if (d == null || !d.AnyoNacimiento.HasValue || d.AnyoNacimiento > ejercicio || d.AnyoAdopcion > ejercicio) return false;
            if (fechaAlta > new DateTime(ejercicio, 12, 31) || fechaBaja < new DateTime(ejercicio, 1, 1)) return false;

            int edad = ejercicio - d.AnyoNacimiento.Value;
            bool discapacidad = d.SituacionMinusvalia != DiscapacidadEnum.SinDiscapacidad;
            if (edad >= EdadLimiteDescendientes && !discapacidad) return false;

            int tipo;
            int edadTipo = edad;
            if (d.AnyoAdopcion.HasValue)
            {
                edadTipo = ejercicio - d.AnyoAdopcion.Value;
                tipo = edadTipo < 3 ? 6 : 5;
            }
            else
                tipo = edad < 3 ? 1 : (discapacidad ? 3 : 2);

            if (tipo < desde || tipo > hasta) return false;

            return limite == EdadLimiteDescendientes ? edad >= EdadLimiteDescendientes && discapacidad : edadTipo < limite;
        }
    }
}
