/*
 * Builds a flat report of workers who held at least one employment record ("ficha") under a given
 * collective agreement code and year, at any of the given work centres, at some point during the
 * calendar month of a given period. One LINQ query picks the workers and their matching fichas and
 * projects company, centre, address, representative and IRPF data into anonymous objects. A loop
 * then turns each matching ficha into one TrabajadorListadoDto, so a worker with several matching
 * fichas gives several rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region public methods

        /// <summary>
        /// Returns one row per matching ficha; the list is empty, never null, when centros is null
        /// or empty or convenio is null.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio)
        {
           // Result accumulator; it stays empty when the guard below fails, so callers always get
           // an empty list rather than null.
           var l = new List<TrabajadorListadoDto>();
            // The query needs both the centre ids and the agreement code and year, so without them
            // no filtering is attempted.
            if (centros != null && centros.Count > 0 && convenio != null)
            {
                // The window opens on day 1 of periodo's month, whatever day periodo falls on.
                var fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                // Going to day 1 of the next month and stepping back one day gives the month's
                // last day: a periodo in February of a non-leap year gives day 1 through day 28.
                var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                // Only centre ids are compared, so the rest of each CentroListadoDto is ignored.
                var idsCentros = centros.Select(c => c.Id).ToList();
                // A worker qualifies if any ficha is at a listed centre, matches both agreement
                // Codigo and Anyo, and overlaps the month. Overlap means the start date is missing
                // or on or before fechaFin, and the end date is missing or on or after
                // fechaInicio. The same test is repeated in the Fichas projection below, so only
                // those fichas are carried forward.
                var trabajadores = from trabajador in RepositoryFactory.GetAll<Trabajador>()
                    where trabajador.Fichas.Where(ficha => idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id)
                                                           && (!ficha.DatosContrato.FechaAlta.HasValue ||
                                                               ficha.DatosContrato.FechaAlta <= fechaFin)
                                                           && (!ficha.DatosContrato.FechaBaja.HasValue ||
                                                               ficha.DatosContrato.FechaBaja >= fechaInicio)
                                                           && ficha.DatosIdentificacion.ConvenioColectivo.Codigo ==
                                                           convenio.Codigo
                                                           && ficha.DatosIdentificacion.ConvenioColectivo.Anyo ==
                                                           convenio.Anyo).Count() > 0
                    select new
                    {
                        // PoblacionCentro here is taken from the company's fiscal address; the
                        // loop falls back to the centre's own address only when this is empty.
                        Id = trabajador.Id,
                        CodigoTrabajador = trabajador.CodigoTrabajador,
                        Nombre = trabajador.Nombre,
                        Apellido = trabajador.Apellido,
                        SegundoApellido = trabajador.SegundoApellido,
                        NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido,
                        FechaNacimiento = trabajador.FechaNacimiento,
                        NifCif = trabajador.NifCif,
                        NAF = trabajador.NAF,
                        IdEmpresa = trabajador.Empresa.Id,
                        CodigoEmpresa = trabajador.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                        CifEmpresa = trabajador.Empresa.Empresa.NifCif,
                        PoblacionCentro =
                            trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null 
                                ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                        Fichas = from ficha in trabajador.Fichas
                                 where (idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id)
                                        && (!ficha.DatosContrato.FechaAlta.HasValue ||
                                            ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                        (!ficha.DatosContrato.FechaBaja.HasValue ||
                                         ficha.DatosContrato.FechaBaja >= fechaInicio)
                                        && ficha.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo
                                        && ficha.DatosIdentificacion.ConvenioColectivo.Anyo == convenio.Anyo)
                                 select  new {
                                     // DomicilioCentro keeps the first centre address whose
                                     // DomicilioSocial id is "SOC", and RepresentanteCentro the
                                     // first representative with FirmaIrpf set; either may be null
                                     // when none exists.
                                     Id = ficha.Id, 
                                     Numero = ficha.Numero, 
                                     IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                                     CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo, 
                                    NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                                    PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion != null ?
                                                                ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty,
                                    DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"), 
                                     RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf), 

                                    FechaBaja = ficha.DatosContrato.FechaBaja, 
                                    Categoria = ficha.DatosIdentificacion.CategoriaConvenio, 
                                    CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                                    ComparacionConSalariosTotalesDelEjercicioAnterior =ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                    ClavePercepcionIRPF = ficha.DatosIrpf != null && ficha.DatosIrpf.ClavePercepcionIrpf != null ? ficha.DatosIrpf.ClavePercepcionIrpf : null,
                                    Email = ficha.DatosIdentificacion.Domicilio.Email,
                                    TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false
                                }
                    };

              // ToList enumerates the whole query once before any DTO is built.
              foreach (var trabajador in trabajadores.ToList())
              {
                  // Skips workers whose filtered ficha set came out null or empty, so they add no
                  // rows.
                  if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                  {
                    // Rows for one worker are gathered here and appended together, keeping each
                    // worker's rows next to each other in the result.
                    var lista = new List<TrabajadorListadoDto>();
                    foreach (var ficha in trabajador.Fichas)
                    {
                        // Both the centre address and its town can be missing, and either case
                        // yields an empty string.
                        var poblacionCentro = ficha.DomicilioCentro != null ? (ficha.DomicilioCentro.Poblacion != null ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty) : string.Empty;
                        // Uses an empty string when the centre has no representative with
                        // FirmaIrpf set.
                        var representante = (ficha.RepresentanteCentro != null ? ficha.RepresentanteCentro.NombreCompleto : string.Empty);
                        // Worker and company fields repeat on every row for the same worker, while
                        // centre, category and contract fields come from this ficha.
                        // IdsFichasReferidas lists the ids of all of the worker's matching fichas
                        // and is the same on each of that worker's rows. IsBaja is true only when
                        // the end date falls inside the month. An end date after fechaFin still
                        // passes the filter but gives false.
                        lista.Add(new TrabajadorListadoDto
                        {
                            Id = trabajador.Id,
                            CodigoTrabajador = trabajador.CodigoTrabajador,
                            NombreTrabajador = trabajador.NombreTrabajador,
                            IdFichaReferida = ficha.Id,
                            IdsFichasReferidas=trabajador.Fichas.Select(f=>f.Id).ToList(),
                            NumeroFicha = ficha.Numero,
                            Nombre = trabajador.Nombre,
                            Apellido = trabajador.Apellido,
                            SegundoApellido = trabajador.SegundoApellido,
                            FechaNacimiento = trabajador.FechaNacimiento,
                            NifCif = trabajador.NifCif,
                            NAF=trabajador.NAF,
                            IdEmpresaLaboral = trabajador.IdEmpresa,
                            CodigoEmpresa= trabajador.CodigoEmpresa,
                            NombreEmpresa = trabajador.NombreEmpresa,
                            CifEmpresa = trabajador.CifEmpresa,
                            IdCentro = ficha.IdCentro,
                            CodigoCentro=ficha.CodigoCentro,
                            NombreCentro = ficha.NombreCentro,
                            PoblacionTrabajador = ficha.PoblacionTrabajador,
                            PoblacionCentro=string.IsNullOrEmpty(trabajador.PoblacionCentro)?poblacionCentro:trabajador.PoblacionCentro,
                            RepresentanteCentro =representante,
                            IsBaja = (ficha.FechaBaja.HasValue && (ficha.FechaBaja.Value >= fechaInicio && ficha.FechaBaja.Value <= fechaFin)),
                            CodigoCategoria=ficha.Categoria != null ? (int?)ficha.Categoria.Codigo : null,
                            AnyoCategoria = ficha.Categoria != null ? (int?)ficha.Categoria.Anyo : null,

                            CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                            FechaBaja = ficha.FechaBaja,
                            ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                            ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                            Email=ficha.Email,
                            TrabajadorNoResidente=ficha.TrabajadorNoResidente
                        });
                    }
                    
                    // Appends this worker's rows after those of the workers already processed, in
                    // the order the query returned them.
                    l.AddRange(lista);
                  }
              }
              }
            // Holds every matching ficha as its own row, or nothing when the guard failed or no
            // worker matched.
            return l ;
        }
        #endregion
    }
}
