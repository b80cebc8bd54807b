/*
 * Produces listing rows of workers for selected work centres over a date range. The public
 * overloads turn a single centre or a fiscal year into a list of centres plus a date range and
 * hand both to the five-argument GetTrabajadores overload with two false flags.
 * FichaToTrabajadoListadoDto turns one worker into one row per ficha that is in a selected centre
 * and whose contract overlaps the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Rows are per ficha, not per worker, so a worker with several qualifying fichas yields
        /// several rows; an empty list means none qualified.
        /// </summary>
        private List<TrabajadorListadoDto> FichaToTrabajadoListadoDto(DateTime fechaInicio, DateTime fechaFin,
            List<int> idsCentros, Trabajador trabajador)
        {
            List<TrabajadorListadoDto> lista = new List<TrabajadorListadoDto>();

            foreach (Ficha ficha in trabajador.Fichas)
            {
                // The ficha is kept when its centre is selected, its alta is missing or not after
                // fechaFin, and it has no baja before fechaInicio. Because == binds tighter than
                // &&, the == false negates only the baja test. For fechaInicio 2023-01-01, a baja
                // on 2022-12-31 is excluded, while a baja on 2023-03-15 is kept.
                if (idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) &&
                    ((!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                     (ficha.DatosContrato.FechaBaja.HasValue && !(ficha.DatosContrato.FechaBaja >= fechaInicio)) == false))
                {
                    // Takes the first centre address whose DomicilioSocial Id is "SOC"; if none
                    // matches, PoblacionCentro falls back to an empty string.
                    var domicilioSede = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC");
                    // Takes the first representative flagged FirmaIrpf; with none,
                    // RepresentanteCentro is empty.
                    var representante = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf);

                    // IdsFichasReferidas lists every ficha of the worker, including those the
                    // filter skipped, while IdFichaReferida names only this row's ficha. IsBaja is
                    // true only when the baja falls inside the range itself.
                    lista.Add(new TrabajadorListadoDto
                    {
                        Id = trabajador.Id,
                        CodigoTrabajador = trabajador.CodigoTrabajador,
                        NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                        IdFichaReferida = ficha.Id,
                        IdsFichasReferidas = trabajador.Fichas.Select(f => f.Id).ToList(),
                        NumeroFicha = ficha.Numero,
                        Nombre = trabajador.Nombre,
                        Apellido = trabajador.Apellido,
                        SegundoApellido = trabajador.SegundoApellido,
                        FechaNacimiento = trabajador.FechaNacimiento,
                        NifCif = trabajador.NifCif,
                        NAF = trabajador.NAF,
                        IdEmpresaLaboral = trabajador.Empresa.Id,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        CifEmpresa = trabajador.Empresa.Empresa.NifCif,
                        IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                        CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                        NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                        PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty,
                        PoblacionCentro = domicilioSede != null ? (domicilioSede.Poblacion != null ? domicilioSede.Poblacion.Nombre : string.Empty) : string.Empty,
                        RepresentanteCentro = representante != null ? representante.NombreCompleto : string.Empty,
                        IsBaja =
                            (ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja >= fechaInicio &&
                             ficha.DatosContrato.FechaBaja <= fechaFin),
                        CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                        FechaAlta = ficha.DatosContrato.FechaAlta,
                        FechaBaja = ficha.DatosContrato.FechaBaja,
                        ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                        ClavePercpcionIRPF = ficha.DatosIrpf != null && ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf : null,
                        Email = ficha.DatosIdentificacion.Domicilio.Email,
                        TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false
                    });
                }
            }

            return lista;
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, int ejercicio)
        {
            // A null centro gives an empty list rather than a list holding null.
            IList<CentroListadoDto> lstCentroOrigen = new List<CentroListadoDto>();

            if (centro != null)
            {
                lstCentroOrigen.Add(centro);
            }

            return GetTrabajadores(lstCentroOrigen, ejercicio);
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, int ejercicio)
        {
            // The year runs from 1 January to the day before the next 1 January. For 2024 that
            // ends on 31 December 2024, leap day included, and the day bounds are widened by
            // StartOfDay and EndOfDay.
            DateTime dateInicio = new DateTime(ejercicio, 1, 1).StartOfDay();
            DateTime dateifin = dateInicio.AddYears(1).AddDays(-1).EndOfDay();

            return GetTrabajadores(centros, dateInicio, dateifin, false, false);
        }

        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodoIni, DateTime periodoFin)
        {
            // Same null handling as the fiscal-year overload: a null centro passes on an empty
            // list, and the caller's period is used unchanged.
            IList<CentroListadoDto> lstCentroOrigen = new List<CentroListadoDto>();

            if (centro != null)
            {
                lstCentroOrigen.Add(centro);
            }

            return GetTrabajadores(lstCentroOrigen, periodoIni, periodoFin, false, false);
        }
    }
}
