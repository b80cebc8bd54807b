/*
 * Lists back-pay records as DTOs on top of the shared supplementary-payroll base service. The
 * public GetAll reads every DatosAtraso row into memory. For each row it builds the scalar fields
 * and related summaries through ProjectAs, then appends the row's Atrasos lines one by one. The
 * explicit interface GetAll reuses that result and reshapes each full DTO into a list DTO, so both
 * listings go through the same load path. Repository access, type adaptation and payroll services
 * all come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Core.Infraestructure.Utils;
using System.Xml.Serialization;

using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.DatosAtraso,Ralrolio.Evolution.Laboral.Application.Dto.Nominas.DatosAtrasoDto>, IDatosAtrasoService
    {


        /// <summary>
        /// All dependencies are handed to ComplementariaService unchanged, and the methods below
        /// reach them through base members such as RepositoryFactory and TypeAdapter.
        /// </summary>
        public DatosAtrasoService(IRepositoryFactory repositoryFactory,
                                  ITypeAdapter typeAdapter,
                                  IAuthorizationManager authorizacionManager,
                                  INominasService nominasService,
                                  ICalculoNominasService calculoNominasService,
                                  IConceptosCalculadosService conceptosCalculadosService,
                                  IConceptosSalarialesService conceptosSalarialesService,
                                  IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizacionManager, nominasService, calculoNominasService, conceptosCalculadosService, conceptosSalarialesService, duplicateChecker)
        {
        }

        /// <summary>
        /// Returns full DTOs including their Atrasos lines, and with no rows the list comes back
        /// empty rather than null.
        /// </summary>
        public override IList<DatosAtrasoDto> GetAll()
        {
            var lista = new List<Ralrolio.Evolution.Laboral.Application.Dto.Nominas.DatosAtrasoDto>();
            // The Tipo filter is needed because this repository may hold other supplementary types
            // sharing the entity set, and they must not be listed as back pay.
            // The rows are read first: the projection below loads each row's worker, record and lines,
            // which the connection can't do while the query's reader is still open.
            var datos = this.RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.DatosAtraso>().ToList();

            if (datos.Count > 0)
            {
                foreach (var d in datos)
                {
                    // ProjectAs leaves the lines out, so the loop below is what fills them, and
                    // without it every DTO would carry no back-pay lines.
                    var dto = ProjectAs(d);
                    lista.Add(dto);

                    foreach (var atraso in d.Atrasos)
                    {
                        // Each line is projected on its own, without passing this service's
                        // TypeAdapter as the header projections in ProjectAs do.
                        dto.Atrasos.Add(atraso.ProjectedAs<AtrasoDto>());
                    }
                }
            }

            return lista;
        }


        /// <summary>
        /// Callers holding IBaseService get list DTOs from here. It first runs the full GetAll, so
        /// lines are loaded and projected before each DTO is reduced; for example, 3 records with 5
        /// lines each still project 15 lines.
        /// </summary>
        IList<DatosAtrasoListDto> IBaseService<DatosAtrasoDto, DatosAtrasoListDto>.GetAll()
        {
            return GetAll().Select(x => x.ProjectedAs<DatosAtrasoListDto>(this.TypeAdapter)).ToList();
        }

        /// <summary>
        /// Proyecta la entidad al dto a partir de los datos simples,
        /// no proyecta la colección de atrasos.
        /// </summary>
        /// <param name="datos"></param>
        /// <returns></returns>
        DatosAtrasoDto ProjectAs(Domain.Entities.Nominas.DatosAtraso datos)
        {
            // Scalar fields are copied by hand instead of through TypeAdapter, which keeps the
            // Atrasos collection out of the header projection.
            var dto = new DatosAtrasoDto();
            dto.SetId(datos.Id);
            dto.Ejercicio = datos.Ejercicio;
            dto.Revision = datos.Revision;
            dto.Motivo = datos.Motivo;
            dto.FechaControl = datos.FechaControl;
            dto.PeriodoDevengo = datos.PeriodoDevengo;
            dto.PorcentajeIRPFAplicar = datos.PorcentajeIRPFAplicar;
            dto.Tipo = datos.Tipo;

            // The related company, centre, worker and record are reduced to their list DTOs via
            // TypeAdapter, so the header carries summaries rather than full nested entities.
            dto.Empresa = datos.Empresa.ProjectedAs<EmpresaListDto>(this.TypeAdapter);
            dto.Centro = datos.Centro.ProjectedAs<CentroListDto>(this.TypeAdapter);
            dto.Trabajador = datos.Trabajador.ProjectedAs<TrabajadorListDto>(this.TypeAdapter);
            dto.Ficha = datos.Ficha.ProjectedAs<FichaListDto>(this.TypeAdapter);

            return dto;
        }

    }
}
