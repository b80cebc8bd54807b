/*
 * Builds a yearly listing of workers for a set of work centres by querying every Trabajador
 * through RepositoryFactory and keeping those with at least one Ficha in one of the centres whose
 * contract dates overlap the requested year. Each kept worker becomes one TrabajadorListadoDto,
 * filled from the worker's identity fields and from the first matching Ficha. The three CCC flags
 * are tested in order, so only the first true one picks the branch. The first three branches copy
 * TrabajadorNoResidente; the fallback branch leaves it unset.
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
using System.Data;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns an empty list when no worker has a matching Ficha, and also when idsCentros is
        /// empty, because Contains then matches no centre.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadores( IList<int> idsCentros, int anyo, bool CCC, bool CCCDirectivos, bool CCCFormacion)
        {
            // Each branch appends to this list, and nothing else writes to it.
            var result = new List<TrabajadorListadoDto>();
            // Both year bounds are captured by the query lambdas below, so the date filter in
            // every branch uses the same window.
            DateTime fechaIni = new DateTime(anyo, 1, 1).StartOfYear();
            DateTime fechaFin = fechaIni.EndOfYear();

            // If CCC is true, CCCDirectivos and CCCFormacion are ignored.
            if (CCC)
            {
                // A Ficha matches when its centre is in idsCentros and its contract overlaps the
                // year: FechaAlta before fechaFin and FechaBaja on or after fechaIni. A missing
                // date counts as open, so a Ficha with neither date always passes the date test. A
                // Ficha whose FechaBaja falls before fechaIni is dropped even when it is in a
                // listed centre.
                var queryResult = from x in RepositoryFactory.GetAll<Trabajador>()
                                  select new
                                  {
                                      x.Id,
                                      x.Nombre,
                                      x.Apellido,
                                      x.SegundoApellido,
                                      x.CodigoTrabajador,
                                      x.NAF,
                                      x.NifCif,
                                      Ficha = x.Fichas.Where(f => idsCentros.Contains(f.DatosIdentificacion.CentroTrabajo.Id)
                                                                  && (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta.Value < fechaFin)
                                                                  && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fechaIni)
                                                               )
                                                   .Select(f => new
                                                   {
                                                       f.Id,
                                                       f.Numero,
                                                       f.DatosContrato.FechaAlta,
                                                       f.DatosContrato.FechaBaja,
                                                       f.DatosIrpf.TrabajadorNoResidente
                                                   }
                                          ),
                                  };

                // Keeps only workers whose filtered Ficha sequence has at least one element.
                // ToList materializes the query here, so the filter and projection run at this
                // point and not when the query is built.
                var valores = queryResult.Where(x => x.Ficha.Count() > 0).ToList();

                foreach ( var r in valores)
                {
                    // After the Count check, this is never null. No ordering is applied, so when a
                    // worker has several matching fichas, the one used depends on the order the
                    // source returns.
                    var r2 = r.Ficha.FirstOrDefault();
                    // Nombre, Apellido and SegundoApellido are joined with single spaces and
                    // trimmed at the ends. For example, "Ana", "Ruiz" and a null SegundoApellido
                    // give "Ana Ruiz " and then "Ana Ruiz", since string.Format writes null as
                    // empty. An empty Apellido between two names leaves a double space inside.
                    result.Add(new TrabajadorListadoDto
                    {
                        Id = r.Id,
                        NifCif = r.NifCif,
                        NombreTrabajador = string.Format("{0} {1} {2}", r.Nombre, r.Apellido, r.SegundoApellido).Trim(),
                        Nombre = r.Nombre,
                        Apellido = r.Apellido,
                        SegundoApellido = r.SegundoApellido,
                        CodigoTrabajador = r.CodigoTrabajador,
                        NAF = r.NAF,
                        FechaAlta = r2.FechaAlta,
                        FechaBaja = r2.FechaBaja,
                        NumeroFicha = r2.Numero,
                        TrabajadorNoResidente = r2.TrabajadorNoResidente
                    });
                }

                
            }
            else if(CCCDirectivos)
            {
                // Reached only when CCC is false. The query, its Ficha filter and its projection
                // are the same as in the CCC branch.
                var queryResult = from x in RepositoryFactory.GetAll<Trabajador>()
                                  select new
                                  {
                                      x.Id,
                                      x.Nombre,
                                      x.Apellido,
                                      x.SegundoApellido,
                                      x.CodigoTrabajador,
                                      x.NAF,
                                      x.NifCif,
                                      Ficha = x.Fichas.Where(f => idsCentros.Contains(f.DatosIdentificacion.CentroTrabajo.Id)
                                                                  && (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta.Value < fechaFin)
                                                                  && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fechaIni)
                                                               )
                                                   .Select(f => new
                                                   {
                                                       f.Id,
                                                       f.Numero,
                                                       f.DatosContrato.FechaAlta,
                                                       f.DatosContrato.FechaBaja,
                                                       f.DatosIrpf.TrabajadorNoResidente
                                                   }
                                          ),
                                  };

                // As in the CCC branch, workers without an overlapping Ficha in the listed centres
                // are dropped, and the query runs here.
                var valores = queryResult.Where(x => x.Ficha.Count() > 0).ToList();


                foreach (var r in valores)
                {
                    // Uses the first matching Ficha. It is present because of the Count filter
                    // above.
                    var r2 = r.Ficha.FirstOrDefault();
                    result.Add(new TrabajadorListadoDto
                    {
                        Id = r.Id,
                        NifCif = r.NifCif,
                        NombreTrabajador = string.Format("{0} {1} {2}", r.Nombre, r.Apellido, r.SegundoApellido).Trim(),
                        Nombre = r.Nombre,
                        Apellido = r.Apellido,
                        SegundoApellido = r.SegundoApellido,
                        CodigoTrabajador = r.CodigoTrabajador,
                        NAF = r.NAF,
                        FechaAlta = r2.FechaAlta,
                        FechaBaja = r2.FechaBaja,
                        NumeroFicha = r2.Numero,
                        TrabajadorNoResidente = r2.TrabajadorNoResidente
                    });
                }
            }
            else if (CCCFormacion)
            {
                // Reached only when CCC and CCCDirectivos are both false. It uses the same overlap
                // filter and projection, including TrabajadorNoResidente.
                var queryResult = from x in RepositoryFactory.GetAll<Trabajador>()
                                  select new
                                  {
                                      x.Id,
                                      x.Nombre,
                                      x.Apellido,
                                      x.SegundoApellido,
                                      x.CodigoTrabajador,
                                      x.NAF,
                                      x.NifCif,
                                      Ficha = x.Fichas.Where(f => idsCentros.Contains(f.DatosIdentificacion.CentroTrabajo.Id)
                                                                  && (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta.Value < fechaFin)
                                                                  && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fechaIni)
                                                               )
                                                   .Select(f => new
                                                   {
                                                       f.Id,
                                                       f.Numero,
                                                       f.DatosContrato.FechaAlta,
                                                       f.DatosContrato.FechaBaja,
                                                       f.DatosIrpf.TrabajadorNoResidente
                                                   }
                                          ),
                                  };

                // Materializes the workers that have at least one matching Ficha.
                var valores = queryResult.Where(x => x.Ficha.Count() > 0).ToList();


                foreach (var r in valores)
                {
                    var r2 = r.Ficha.FirstOrDefault();
                    // Builds the same DTO as the earlier branches. FechaAlta, FechaBaja,
                    // NumeroFicha and TrabajadorNoResidente all come from a single Ficha, so they
                    // stay consistent with each other.
                    result.Add(new TrabajadorListadoDto
                    {
                        Id = r.Id,
                        NifCif = r.NifCif,
                        NombreTrabajador = string.Format("{0} {1} {2}", r.Nombre, r.Apellido, r.SegundoApellido).Trim(),
                        Nombre = r.Nombre,
                        Apellido = r.Apellido,
                        SegundoApellido = r.SegundoApellido,
                        CodigoTrabajador = r.CodigoTrabajador,
                        NAF = r.NAF,
                        FechaAlta = r2.FechaAlta,
                        FechaBaja = r2.FechaBaja,
                        NumeroFicha = r2.Numero,
                        TrabajadorNoResidente = r2.TrabajadorNoResidente
                    });
                }
            }
            else
            {
                // Taken when all three flags are false. This projection omits
                // DatosIrpf.TrabajadorNoResidente, so the Ficha data read here is only Id, Numero
                // and the contract dates.
                var queryResult = from x in RepositoryFactory.GetAll<Trabajador>()
                                  select new
                                  {
                                      x.Id,
                                      x.Nombre,
                                      x.Apellido,
                                      x.SegundoApellido,
                                      x.CodigoTrabajador,
                                      x.NAF,
                                      x.NifCif,
                                      Ficha = x.Fichas.Where(f => idsCentros.Contains(f.DatosIdentificacion.CentroTrabajo.Id)
                                                                  && (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta.Value < fechaFin)
                                                                  && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja.Value >= fechaIni)
                                                               )
                                                   .Select(f => new
                                                   {
                                                       f.Id,
                                                       f.Numero,
                                                       f.DatosContrato.FechaAlta,
                                                       f.DatosContrato.FechaBaja
                                                   }
                                          ),
                                  };

                // Same selection rule as the other branches: a worker appears at most once,
                // whatever the number of matching fichas.
                var valores = queryResult.Where(x => x.Ficha.Count() > 0).ToList();


                foreach (var r in valores)
                {
                    // First matching Ficha. It is never null after the Count filter.
                    var r2 = r.Ficha.FirstOrDefault();
                    // TrabajadorNoResidente is not assigned, so in this branch it keeps the DTO's
                    // default value.
                    result.Add(new TrabajadorListadoDto
                    {
                        Id = r.Id,
                        NifCif = r.NifCif,
                        NombreTrabajador = string.Format("{0} {1} {2}", r.Nombre, r.Apellido, r.SegundoApellido).Trim(),
                        Nombre = r.Nombre,
                        Apellido = r.Apellido,
                        SegundoApellido = r.SegundoApellido,
                        CodigoTrabajador = r.CodigoTrabajador,
                        NAF = r.NAF,
                        FechaAlta = r2.FechaAlta,
                        FechaBaja = r2.FechaBaja,
                        NumeroFicha = r2.Numero
                    });
                }
            }





            // Holds one entry per selected worker, in the order returned by the query.
            return result;




        }

    }
}
