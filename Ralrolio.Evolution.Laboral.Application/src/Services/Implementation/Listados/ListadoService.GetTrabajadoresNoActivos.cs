/*
 * Builds the report rows for workers whose contracts in the chosen work centres and collective
 * agreement were terminated before the month of the given period. A single query against the
 * worker repository keeps only workers with at least one qualifying contract record ("ficha") and
 * projects the worker, company and matching ficha data into anonymous shapes. The query runs once,
 * and the materialised results are then flattened in memory into one TrabajadorListadoDto per
 * qualifying ficha. The returned list is built locally and is empty when the filters are
 * incomplete or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.QueryableExtensions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region IListadoService

        #region GetTrabajadoresNoActivos

        /// <summary>
        /// Recupera los trabajadores no activos para los filtros informados
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(IList<CentroListadoDto> centros, DateTime periodo, ConvenioListDto convenio)
        {
            // Result list, created up front so that every exit path returns a list and never null.
            List<TrabajadorListadoDto> trabajadoresLitado = new List<TrabajadorListadoDto>();


            // No centres or no agreement means no filter can be built, so the method falls through
            // and returns the empty list; periodo is a value type and is not checked.
            if (centros != null && centros.Count > 0 && convenio != null)
            {
                // Takes the year and month of periodo and moves to day 1 of that month, passed
                // through StartOfDay; for example, day 17 of a month becomes day 1 of the same
                // month. This value is the cut-off that termination dates must fall strictly
                // before.
                var fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
                var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
                // Flattens the centre DTOs to their Ids so that the query below can test each
                // ficha's work centre with Contains.
                var idsCentros = centros.Select(c => c.Id).ToList();

                // A worker qualifies when at least one of their fichas has contract data, belongs
                // to one of the selected centres, has both a start and a termination date, and has
                // a termination date strictly before fechaInicio, and when its agreement matches
                // convenio on both Codigo and Anyo. The projection repeats the same predicate for
                // Fichas, so the nested list carries only the qualifying fichas and not all of the
                // worker's records. NombreTrabajador joins the three name parts with single
                // spaces. PoblacionCentro is the town of the company's fiscal address, or an empty
                // string when that address or its town is missing. For each ficha, DomicilioCentro
                // is the centre's first address whose DomicilioSocial Id is "SOC", and
                // RepresentanteCentro is the first representative with FirmaIrpf set. Either may
                // be null, and the loop handles both. ClavePercepcionIRPF falls back to null, and
                // TrabajadorNoResidente to false, when the ficha has no DatosIrpf.
                var queryConvenio = RepositoryFactory.GetAll<Trabajador>()
                    .Where(trabajador => trabajador.Fichas.Count(ficha => ficha.DatosContrato != null && idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) && ficha.DatosContrato.FechaAlta.HasValue && ficha.DatosContrato.FechaBaja.HasValue && ficha.DatosContrato.FechaBaja < fechaInicio && ficha.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo && ficha.DatosIdentificacion.ConvenioColectivo.Anyo == convenio.Anyo) > 0)
                    .Select(trabajador => new
                                           {
                                               trabajador.Id
                                               ,
                                               trabajador.CodigoTrabajador
                                               ,
                                               trabajador.Nombre
                                               ,
                                               trabajador.Apellido
                                               ,
                                               trabajador.SegundoApellido
                                               ,
                                               NombreTrabajador = trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido
                                               ,
                                               trabajador.FechaNacimiento
                                               ,
                                               trabajador.NifCif
                                               ,
                                               trabajador.NAF
                                               ,
                                               IdEmpresa = trabajador.Empresa.Id
                                               ,
                                               CodigoEmpresa = trabajador.Empresa.Empresa.Codigo
                                               ,
                                               NombreEmpresa = trabajador.Empresa.Empresa.NombreEmpresa,
                                               CifEmpresa = trabajador.Empresa.Empresa.NifCif
                                               ,
                                               PoblacionCentro = trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty
                                               ,
                                               Fichas = trabajador.Fichas.Where(ficha => ficha.DatosContrato != null && idsCentros.Contains(ficha.DatosIdentificacion.CentroTrabajo.Id) && ficha.DatosContrato.FechaAlta.HasValue &&
                                                                                         ficha.DatosContrato.FechaBaja.HasValue &&
                                                                                         ficha.DatosContrato.FechaBaja < fechaInicio &&
                                                                                         ficha.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo && ficha.DatosIdentificacion.ConvenioColectivo.Anyo == convenio.Anyo)
                                                                                        .OrderByDescending(ficha => ficha.DatosContrato.FechaAlta.HasValue)
                                                                                        .Select(ficha => new
                                                                                                         {
                                                                                                             ficha.Id
                                                                                                             ,
                                                                                                             ficha.Numero
                                                                                                             ,
                                                                                                             IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id
                                                                                                             ,
                                                                                                             CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo
                                                                                                             ,
                                                                                                             NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre
                                                                                                             ,
                                                                                                             PoblacionTrabajador = ficha.DatosIdentificacion.Domicilio.Poblacion != null ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty
                                                                                                             ,
                                                                                                             DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC")
                                                                                                             ,
                                                                                                             RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf)
                                                                                                             ,
                                                                                                             ficha.DatosContrato.FechaBaja
                                                                                                             ,
                                                                                                             Categoria = ficha.DatosIdentificacion.CategoriaConvenio
                                                                                                             ,
                                                                                                             ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja
                                                                                                             ,
                                                                                                             ClavePercepcionIRPF = (ficha.DatosIrpf != null && 
                                                                                                                                   ficha.DatosIrpf.ClavePercepcionIrpf != null) ? 
                                                                                                                                    ficha.DatosIrpf.ClavePercepcionIrpf : 
                                                                                                                                    null,
                                                                                                             ficha.DatosIdentificacion.Domicilio.Email,
                                                                                                             TrabajadorNoResidente = ficha.DatosIrpf != null ? ficha.DatosIrpf.TrabajadorNoResidente : false
                                                                                                         })
                                           });

                // Runs the query once. Everything after this point works on the materialised
                // anonymous objects in memory.
                var trabajadoresFichasReferidasMapeados = queryConvenio.ToList();


                // Flattens workers into rows. Workers come out in the order the query returned
                // them, and within each worker the fichas keep their projected order.
                foreach (var trabajador in trabajadoresFichasReferidasMapeados)
                {
                    // Skips any worker whose projected Fichas collection is null or empty, so no
                    // row is ever produced without a ficha.
                    if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                    {
                        // Collects this worker's rows separately and appends them to the result in
                        // one step after the inner loop.
                        var fichatrabajadores = new List<TrabajadorListadoDto>();
                        // Produces one row per qualifying ficha. A worker with two terminated
                        // fichas in the selected centres therefore appears twice, once for each
                        // ficha.
                        foreach (var ficha in trabajador.Fichas)
                        {
                            // Town of the centre's "SOC" address, or an empty string when there is
                            // no such address or it has no town. It is used only as a fallback
                            // when the company's fiscal town is empty.
                            var poblacion = ficha.DomicilioCentro != null ? ficha.DomicilioCentro.Poblacion != null ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty : string.Empty;
                            // Name of the first IRPF-signing representative found by the query, or
                            // an empty string when the centre has none.
                            var nombreRepresentante = ficha.RepresentanteCentro != null ? ficha.RepresentanteCentro.NombreCompleto : string.Empty;

                            // Worker and company fields repeat on every row, while centre,
                            // category, termination and IRPF fields come from the current ficha.
                            // IdsFichasReferidas lists all of the worker's qualifying ficha Ids on
                            // each row; for example, fichas 10 and 11 give two rows with
                            // IdFichaReferida 10 and 11, and both carry [10, 11]. IsBaja is always
                            // true here because every included ficha has a termination date.
                            // CodigoCategoria and AnyoCategoria are null when the ficha has no
                            // agreement category. PoblacionCentro prefers the company's fiscal
                            // town and falls back to the centre's "SOC" town.
                            fichatrabajadores.Add(new TrabajadorListadoDto
                                                  {
                                                      Id = trabajador.Id,
                                                      CodigoTrabajador = trabajador.CodigoTrabajador,
                                                      NombreTrabajador = trabajador.NombreTrabajador,
                                                      IdFichaReferida = ficha.Id,
                                                      IdsFichasReferidas = trabajador.Fichas.Select(f => f.Id).ToList(),
                                                      NumeroFicha = ficha.Numero,
                                                      Nombre = trabajador.Nombre,
                                                      Apellido = trabajador.Apellido,
                                                      SegundoApellido = trabajador.SegundoApellido,
                                                      FechaNacimiento = trabajador.FechaNacimiento,
                                                      NifCif = trabajador.NifCif,
                                                      NAF = trabajador.NAF,
                                                      IdEmpresaLaboral = trabajador.IdEmpresa,
                                                      CodigoEmpresa = trabajador.CodigoEmpresa,
                                                      NombreEmpresa = trabajador.NombreEmpresa,
                                                      CifEmpresa = trabajador.CifEmpresa,
                                                      IdCentro = ficha.IdCentro,
                                                      CodigoCentro = ficha.CodigoCentro,
                                                      NombreCentro = ficha.NombreCentro,
                                                      PoblacionTrabajador = ficha.PoblacionTrabajador,
                                                      PoblacionCentro = string.IsNullOrEmpty(trabajador.PoblacionCentro) ? poblacion : trabajador.PoblacionCentro,
                                                      RepresentanteCentro = nombreRepresentante,
                                                      IsBaja = true,
                                                      CodigoCategoria = ficha.Categoria != null ? ficha.Categoria.Codigo : (int?) null,
                                                      AnyoCategoria = ficha.Categoria != null ? ficha.Categoria.Anyo : (int?) null,
                                                      CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja
                                                      ,
                                                      FechaBaja = ficha.FechaBaja,
                                                      ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                                                      Email = ficha.Email,
                                                      TrabajadorNoResidente = ficha.TrabajadorNoResidente
                                                  });
                        }

                        // Adds this worker's rows to the overall result.
                        trabajadoresLitado.AddRange(fichatrabajadores);
                    }
                }
            }
            #endregion
            // Returns the accumulated rows, or an empty list when the filters were incomplete or
            // no worker matched.
            return trabajadoresLitado;
        }

    #endregion
    }
}
