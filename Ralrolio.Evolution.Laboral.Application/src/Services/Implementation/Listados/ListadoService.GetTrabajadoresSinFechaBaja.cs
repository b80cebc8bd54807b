/*
 * Builds a flat list of the workers who still have an active record (ficha) at a given work
 * centre, one list entry per such ficha. One LINQ query over the Trabajador repository picks
 * workers with at least one ficha at the centre and no leave date. It projects each worker, and
 * each of those fichas, into anonymous objects and materialises them with ToList. A second pass in
 * memory turns every worker–ficha pair into a TrabajadorListadoDto. That pass resolves the
 * centre's population and its representative's name, falling back to empty strings.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// Gestion de listados
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns the active workers of the given centre as listing rows, or an empty list when
        /// the centre is null or nobody matches.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresSinFechaBaja(CentroListadoDto centro)
        {
            // The list is created up front so every exit path returns a non-null list, even when
            // no query runs.
            List<TrabajadorListadoDto> trabajadoresList = new List<TrabajadorListadoDto>();

            // A null centre skips the query entirely and yields an empty list; only centro.Id is
            // read from the argument.
            if (centro != null)
            {
                // Any exception during the query or mapping is passed on to the caller, so a
                // failure is never returned as a partial or empty list.
                try
                {
                    // Filtramos los trabajadores cuyas fichas están vinculadas al centro,
                    // pero que no tienen fecha de baja
                    var trabajadores = RepositoryFactory.GetAll<Trabajador>()
                        .Where(trabajador => trabajador.Fichas.Count(
                                                ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id
                                                && !ficha.DatosContrato.FechaBaja.HasValue) > 0);

                    // The Fichas filter repeats the condition of the Where above, so each worker
                    // carries only its fichas at this centre with no FechaBaja, never its other
                    // fichas. NombreTrabajador joins the three name parts with single spaces, e.g.
                    // "Ana", "Ruiz", "Gil" gives "Ana Ruiz Gil". PoblacionCentro here comes from
                    // the company's fiscal address and is empty when that address or its
                    // population is missing. DomicilioCentro keeps the first centre address whose
                    // DomicilioSocial Id is "SOC", and RepresentanteCentro keeps the first
                    // representative with FirmaIrpf set; either is null when none matches.
                    var result = trabajadores
                                      .Select(trabajador => new
                                      {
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
                                          PoblacionCentro = (trabajador.Empresa.Empresa.DomicilioFiscal != null && trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion != null) ? trabajador.Empresa.Empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty,
                                          Fichas = trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id && !ficha.DatosContrato.FechaBaja.HasValue)
                                              .Select(ficha => new
                                              {
                                                  Id = ficha.Id,
                                                  Numero = ficha.Numero,
                                                  IdCentro = ficha.DatosIdentificacion.CentroTrabajo.Id,
                                                  CodigoCentro = ficha.DatosIdentificacion.CentroTrabajo.Codigo,
                                                  NombreCentro = ficha.DatosIdentificacion.CentroTrabajo.Nombre,
                                                  PoblacionTrabajador = (ficha.DatosIdentificacion.Domicilio.Poblacion != null) ? ficha.DatosIdentificacion.Domicilio.Poblacion.Nombre : string.Empty,
                                                  DomicilioCentro = ficha.DatosIdentificacion.CentroTrabajo.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC"),
                                                  RepresentanteCentro = ficha.DatosIdentificacion.CentroTrabajo.Representantes.FirstOrDefault(r => r.FirmaIrpf),
                                                  FechaBaja = ficha.DatosContrato.FechaBaja,
                                                  CalcularFiniquitoDeFechaBaja = ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja,
                                                  ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                                  ClavePercepcionIRPF = (ficha.DatosIrpf != null && ficha.DatosIrpf.ClavePercepcionIrpf != null) ? ficha.DatosIrpf.ClavePercepcionIrpf : null,
                                                  Email = ficha.DatosIdentificacion.Domicilio.Email,
                                                  TrabajadorNoResidente = (ficha.DatosIrpf != null) ? ficha.DatosIrpf.TrabajadorNoResidente : false
                                              })
                                      }).ToList();

                    // Each worker expands into one DTO per matching ficha, so a worker with two
                    // active fichas at this centre appears twice in the returned list.
                    if (result != null)
                    {
                        foreach (var trabajador in result)
                        {
                            // A worker without matching fichas adds no rows here, so only
                            // worker–ficha pairs reach the output.
                            if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                            {
                                foreach (var ficha in trabajador.Fichas)
                                {
                                    // This is the population of the centre's "SOC" address, or
                                    // empty when that address or its population is absent. It is
                                    // used below only when the company's fiscal population is
                                    // empty. For example, a fiscal population "Valencia" wins over
                                    // a centre population "Sagunto", while an empty fiscal one
                                    // lets "Sagunto" through.
                                    string PoblacionCentro = (ficha.DomicilioCentro != null && ficha.DomicilioCentro.Poblacion != null) ? ficha.DomicilioCentro.Poblacion.Nombre : string.Empty;
                                    // The representative's full name becomes the row's
                                    // RepresentanteCentro, or an empty string when the centre has
                                    // no representative flagged for the IRPF signature.
                                    string RepresentanteCentro = (ficha.RepresentanteCentro != null) ? ficha.RepresentanteCentro.NombreCompleto : string.Empty;

                                    // IdsFichasReferidas holds the ids of all of this worker's
                                    // matching fichas and is the same on each of the worker's
                                    // rows, while IdFichaReferida names the ficha of this
                                    // particular row. IsBaja is fixed to false and FechaBaja is
                                    // null, because the query admits only fichas without a leave
                                    // date. IdEmpresaLaboral receives the worker's Empresa id
                                    // projected as IdEmpresa.
                                    trabajadoresList.Add(new TrabajadorListadoDto()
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
                                        PoblacionCentro = (string.IsNullOrEmpty(trabajador.PoblacionCentro) ? PoblacionCentro : trabajador.PoblacionCentro),
                                        RepresentanteCentro = RepresentanteCentro,
                                        IsBaja = false,
                                        CalcularFiniquitoDeFechaBaja = ficha.CalcularFiniquitoDeFechaBaja,
                                        FechaBaja = ficha.FechaBaja,
                                        ComparacionConSalariosTotalesDelEjercicioAnterior = ficha.ComparacionConSalariosTotalesDelEjercicioAnterior,
                                        ClavePercpcionIRPF = ficha.ClavePercepcionIRPF,
                                        Email = ficha.Email,
                                        TrabajadorNoResidente = ficha.TrabajadorNoResidente,
                                    });
                                }
                            }
                        }
                    }                  
                }
                catch (Exception) { throw; }
            }

            // The list is in the order the query returned workers, with each worker's fichas kept
            // together; it is empty when the centre is null or no active ficha matched.
            return trabajadoresList;
        }
    }
}
