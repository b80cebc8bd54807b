/*
 * Serves the worker screens with lookup data. Most methods read entities through
 * RepositoryFactory, narrow them with a TrabajadorSpecification or a LINQ clause, and map the
 * result to DTOs through TypeAdapter. The methods shown only read and map, so they set up no
 * shared state and need no call order between them. The last one builds a new worker salary
 * concept through TrabajadorFactory rather than reading a stored one, and links it to a stored
 * concept when one is found.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Bonificacion = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.Bonificacion;
using BonificacionDto = Ralrolio.Evolution.Laboral.Application.Dto.Maestros.BonificacionDto;
using Centro = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Centro;
using ClavePercepcionIrpf = Ralrolio.Evolution.Domain.Entities.Maestros.ClavePercepcionIrpf;
using ClavePercepcionIrpfDto = Ralrolio.Evolution.Application.Dto.Maestros.ClavePercepcionIrpfDto;
using ConceptoSalarial = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ConceptoSalarial;
using ConceptoSalarialTrabajadorDto =
    Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales.ConceptoSalarialTrabajadorDto;
using Departamento = Ralrolio.Evolution.Domain.Entities.Departamento;
using DepartamentoDto = Ralrolio.Evolution.Application.Dto.DepartamentoDto;
using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ModalidadContratoEnum;
using SubClavePercepcionIrpf = Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf;
using SubClavePercepcionIrpfDto = Ralrolio.Evolution.Application.Dto.Maestros.SubClavePercepcionIrpfDto;
using TitulacionAcademica = Ralrolio.Evolution.Laboral.Domain.Entities.Contratos.TitulacionAcademica;
using TrabajadorDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.TrabajadorDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService :
        BaseService<Domain.Entities.Trabajadores.Trabajador, TrabajadorDto, TrabajadorListDto>,
        ITrabajadorService
    {
        public IList<BonificacionDto> GetBonificaciones(ModalidadContratoEnum? modalidad)
        {
            var result = RepositoryFactory.GetAllMatching<Bonificacion>
                (TrabajadorSpecification.GetBonificacionesByModalidadContrato(modalidad)).ToList();

            // Reads every Bonificacion whose Id is not 0 and selects only the fields that are
            // copied into the DTO. An entry with Id 0 therefore never reaches the returned list.
            var query =
                from l in RepositoryFactory.GetAll<Bonificacion>()
                where l.Id != 0
                select new
                {
                    l.Id, l.Codigo, l.Descripcion, l.RealDecreto, l.PorcentajeImporte, l.Tipo, l.LineasBonificacion
                };
            var result2 = query.ToList();
            var lista = new List<BonificacionDto>();
            foreach (var l in result2)
            {
                // Each nested value is mapped on its own: PorcentajeImporte and Tipo through
                // ProjectedAs, and the lines through ProjectedAsCollection. The lines are then
                // wrapped in a new ObservableCollection owned by this DTO.
                lista.Add(new BonificacionDto
                              {
                                  Id = l.Id,
                                  Codigo = l.Codigo,
                                  Descripcion = l.Descripcion,
                                  RealDecreto = l.RealDecreto,
                                  PorcentajeImporte = l.PorcentajeImporte.ProjectedAs<BonificacionImporteDto>(TypeAdapter),
                                  Tipo = l.Tipo.ProjectedAs<BonificacionTipoDto>(TypeAdapter),
                                  LineasBonificacion =
                                      new ObservableCollection<BonificacionLineaDto>(
                                      l.LineasBonificacion.ProjectedAsCollection<Domain.Entities.Maestros.BonificacionLinea, BonificacionLineaDto>(
                                          TypeAdapter))
                              });
            }
            return lista;
        }

        public BonificacionDto GetBonificacion(int codigo)
        {
            // Fetches the single Bonificacion that the code specification matches and maps it with
            // the same adapter that the list method uses.
            return
                RepositoryFactory.GetSingleMatching<Bonificacion>(TrabajadorSpecification.GetBonificacionesByCodigo(codigo)).
                    ProjectedAs<BonificacionDto>(TypeAdapter);
        }

        public IList<ClavePercepcionIrpfDto> GetClavesPercepcionIrpf(bool trabajadorNoResidente)
        {
            // Both branches query with the same specification and flag. For a non-resident worker
            // the result is cut down further to the keys whose Codigo is exactly "20", "21" or
            // "22", compared as strings. For a resident worker the specification's result is
            // mapped as it is.
            return trabajadorNoResidente
                       ? RepositoryFactory.GetAllMatching<ClavePercepcionIrpf>(
                         TrabajadorSpecification.GetClavesPercepcionIrpf(trabajadorNoResidente)).
                             Where(c => c.Codigo.Equals("20") || c.Codigo.Equals("21") || c.Codigo.Equals("22")).
                             ProjectedAsCollection<ClavePercepcionIrpf, ClavePercepcionIrpfDto>(TypeAdapter)
                       : RepositoryFactory.GetAllMatching<ClavePercepcionIrpf>(
                         TrabajadorSpecification.GetClavesPercepcionIrpf(trabajadorNoResidente)).
                             ProjectedAsCollection<ClavePercepcionIrpf, ClavePercepcionIrpfDto>(TypeAdapter);
        }

        public IList<SubClavePercepcionIrpfDto> GetSubClavesPercepcionIrpf(ClavePercepcionIrpfDto clavePercepcionIrpf)
        {
            // When the caller passes no key, percepcion stays null and that null goes to the
            // subkey specification. How null is handled there is up to the specification.
            ClavePercepcionIrpf percepcion = null;
            if (clavePercepcionIrpf != null)
            {
                // Reloads the key by Id because the specification works on the domain entity, not
                // on the DTO the caller holds.
                percepcion = RepositoryFactory.GetById<ClavePercepcionIrpf>(clavePercepcionIrpf.Id);
            }
            return
                RepositoryFactory.GetAllMatching<SubClavePercepcionIrpf>(
                    TrabajadorSpecification.GetSubClavesPercepcionIrpf(percepcion)).
                    ProjectedAsCollection<SubClavePercepcionIrpf, SubClavePercepcionIrpfDto>(TypeAdapter);
        }

        public IList<TrabajadorSustitutoDto> GetTrabajadoresSustitutos(int empresaLaboralId, int trabajadorToExcludeId)
        {
            // ToList runs the query before mapping, so the projection works on loaded Trabajador
            // entities. The specification receives both the company Id and the worker Id to leave
            // out.
            return RepositoryFactory.GetAllMatching<Domain.Entities.Trabajadores.Trabajador>(
                TrabajadorSpecification.GetTrabajadoresSustitutos(empresaLaboralId, trabajadorToExcludeId)).ToList().
                ProjectedAsCollection<Domain.Entities.Trabajadores.Trabajador, TrabajadorSustitutoDto>(TypeAdapter);
        }

        public IList<DepartamentoDto> GetDepartamentos(int idCentro)
        {
            // An Id of 0 or below returns a new empty list without touching the repository.
            if (idCentro <= 0) return new List<DepartamentoDto>();
            // Selects the Departamentos collection of the Centro with that Id, takes the first
            // match, and maps its departments to DTOs.
            return
                (from c in RepositoryFactory.GetAll<Centro>()
                 where c.Id == idCentro
                 select c.Departamentos).FirstOrDefault().ProjectedAsCollection<Departamento, DepartamentoDto>(
                    TypeAdapter);
        }

        public IList<TitulacionAcademicaDto> GetAllTitulacionAcademica()
        {
            // Maps every TitulacionAcademica with no filter and no TypeAdapter argument, unlike
            // the other projections here.
            return
                RepositoryFactory.GetAll<TitulacionAcademica>().ProjectedAsCollection<
                    TitulacionAcademica, TitulacionAcademicaDto>();
        }

        public ConceptoSalarialTrabajadorDto NewConceptoSalarialTrabajador(int empresaLaboralId, ConceptoSalarialDto baseConceptoSalarial)
        {
            // The incoming DTO only supplies an Id. The stored ConceptoSalarial is loaded from it
            // so that the new worker concept refers to the entity and not to the DTO.
            ConceptoSalarial conceptoSalarial = null;
            if (baseConceptoSalarial != null)
                conceptoSalarial = RepositoryFactory.GetById<ConceptoSalarial>(baseConceptoSalarial.Id);

            // Starts from a fresh entity made by the domain factory, so nothing is read from or
            // written to the repository for it here.
            var conceptoSalarialTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador();
            // Attaches the base concept only when it was found. If baseConceptoSalarial is null,
            // or its Id loads nothing, the caller gets a DTO of an unlinked concept.
            if(conceptoSalarial!=null)conceptoSalarialTrabajador.WithConceptoSalarial(conceptoSalarial);

            return conceptoSalarialTrabajador.ProjectedAs<ConceptoSalarialTrabajadorDto>(TypeAdapter);
        }
    }
}
