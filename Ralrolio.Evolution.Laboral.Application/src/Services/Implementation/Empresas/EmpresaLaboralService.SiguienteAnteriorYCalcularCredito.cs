/*
 * Handles record navigation and lookups for EmpresaLaboral, copies centre data (addresses,
 * representatives, calculation conditions) into new objects, and computes the continuing-training
 * credit. Previous and next navigation query the repository by Id and wrap around at either end. A
 * record found this way is reloaded through GetById, so callers get a full DTO. Both credit
 * overloads change the DTO they receive and return that same instance. The longer overload first
 * refreshes the prior-year inputs, while the shorter one reuses the values already on the DTO.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories;
using Microsoft.CSharp.RuntimeBinder;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto,
		EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        public Tuple<EmpresaLaboralDto, CentroDto> GetEmpresaLaboralAndMainCentroByEmpresaId(int idEmpresa)
        {
            // Matches on the linked Empresa's Id, not on this entity's own Id, and takes the first
            // match.
            var empresa =
                this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => x.Empresa.Id == idEmpresa).FirstOrDefault();
            // Loads the full DTO of the main centre, which becomes the second item of the tuple.
            var mainCentro = GetCentro(empresa.MainCentro.Id, empresa.Id);
            var empresaDto = empresa.ProjectedAs<EmpresaLaboralDto>();
            // Adds the main centre in list form to Centros, so the returned DTO shows it alongside
            // the tuple's detailed centre.
            empresaDto.Centros.Add(empresa.MainCentro.ProjectedAs<CentroListDto>(this.TypeAdapter));
            return new Tuple<EmpresaLaboralDto, CentroDto>(empresaDto, mainCentro);
        }

        public EmpresaLaboralDto GetEmpresaLaboralSiguiente(EmpresaLaboralDto actual)
        {
            EmpresaLaboral entity;
            // Takes the smallest Id above the current one. With Ids 3, 5 and 9 and current 9,
            // nothing is larger, so the fallback below wraps to 3.
            entity =
                this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(t => t.Id > actual.Id).OrderBy(t => t.Id)
                    .FirstOrDefault();
            if (entity == null)
            {
                entity =
                this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(t => t.Id < actual.Id).OrderBy(t => t.Id)
                    .FirstOrDefault();
            }

            // This only happens when no record other than the current Id exists, and then the
            // input DTO is returned unchanged.
            if (entity == null) return actual;
            else
            {
                var siguiente = this.GetById(entity.Id);
                return siguiente;
            }
        }

        public EmpresaLaboralDto GetEmpresaLaboralAnterior(EmpresaLaboralDto actual)
        {
            EmpresaLaboral entity;
            // Takes the largest Id below the current one. With Ids 3, 5 and 9 and current 3, the
            // fallback wraps to 9.
            entity =
                this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(t => t.Id < actual.Id).OrderByDescending(t => t.Id)
                    .FirstOrDefault();
            if (entity == null)
            {
                entity =
                this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(t => t.Id > actual.Id).OrderByDescending(t => t.Id)
                    .FirstOrDefault();
            }

            if (entity == null) return actual;
            else
            {
                var siguiente = this.GetById(entity.Id);
                return siguiente;
            }
        }

        private RepresentanteDto GetLastRepresentante(CentroDto centro)
        {
            // Ignores representatives with no end date or a default end date, and picks the one
            // whose Hasta is latest.
            RepresentanteDto result = centro.Representantes.Where(x => x.Hasta.HasValue && x.Hasta.Value != default(DateTime)).MaxBy(x => x.Hasta);
            // The result is always a new representative and never the one found. It is blank when
            // no dated representative exists, and otherwise it is created from the latest Hasta.
            if(result == null) {
				result = CentroFactory.CreateRepresentante().ProjectedAs<RepresentanteDto>(this.TypeAdapter);
			} else {
				result = CentroFactory.CreateRepresentante(result.Hasta).ProjectedAs<RepresentanteDto>(this.TypeAdapter);
			}
            return result;
        }

        private ObservableCollection<DomicilioDto> CloneDomicilios(CentroDto source)
        {
            var result = new ObservableCollection<DomicilioDto>();
            source.Domicilios.ToList().ForEach((item) =>
            {

                // Loads each stored address by Id, overlays the DTO's values on it, and projects
                // the merged entity back to a DTO.
                var clone = this.RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Domicilio>(item.Id);
                clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clone, item, true);
                result.Add(clone.ProjectedAs<DomicilioDto>(this.TypeAdapter));
            });
            return result;
        }

        private ObservableCollection<RepresentanteDto> CloneRepresentantes(CentroDto source)
        {
            var result = new ObservableCollection<RepresentanteDto>();
            source.Representantes.ToList().ForEach((item) =>
            {
                result.Add(CloneRepresentante(item));
            });
            return result;
        } 

        private RepresentanteDto CloneRepresentante(RepresentanteDto source)
        {
            // Only the source's Id is used. Values are copied from the stored entity, so unsaved
            // changes in the DTO are not carried into the clone.
            var target = this.RepositoryFactory.GetById<Representante>(source.Id);
            // Se clona el objeto
            var clone = CentroFactory.CreateRepresentante();
            clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clone, target, true);
            return clone.ProjectedAs<RepresentanteDto>(this.TypeAdapter);
        }

        private static IList<CondicionCalculoEmpresa> CloneCondicionesCalculoEmpresas(Centro source)
        {
            var result = new List<CondicionCalculoEmpresa>();
            // Null entries are skipped, and so are entries whose clone is null. The result can
            // therefore be shorter than the source list.
            foreach (var condicionCalculoEmpresa in source.CondicionesCalculo)
            {
                if (condicionCalculoEmpresa == null) continue;
                var cloned = CloneCondicionCalculoEmpresa(condicionCalculoEmpresa);
                if (cloned == null) continue;
                result.Add(cloned);
            }
            return result;
        }

        private static CondicionCalculoEmpresa CloneCondicionCalculoEmpresa(CondicionCalculoEmpresa source)
        {
            // A condition with no CondicionCalculo is not cloned.
            if (source.CondicionCalculo == null) return null;
            var result = CentroFactory.CreateCondicionCalculoEmpresa();
            // The clone points to the same CondicionCalculo as the source, and its IsApplied flag
            // is copied.
            result.AssignCondicionCalculo(source.CondicionCalculo);
            result.IsApplied = source.IsApplied;
            return result;
        }

        public CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(EmpresaLaboralDto empresa, CentroDto centroSeleccionado, CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            // A null credit DTO is returned as null without any lookups.
            if (creditoFormacionContinua != null)
            {
                // The prior-year quota, average workforce and new-centre employees are set first,
                // so GetCredito receives the DTO with them already filled in.
                creditoFormacionContinua.CuotaFormacionAnyoAnterior = this.GetCuotaFormacionProfesionalAnyoAnterior(empresa, creditoFormacionContinua.Anyo);
                creditoFormacionContinua.PlantillaMedia = this.GetPlantillaMediaEjercicioAnterior(empresa, creditoFormacionContinua.Anyo);
                creditoFormacionContinua.EmpleadosNuevosCentros = this.GetEmpleadosNuevosCentros(empresa, creditoFormacionContinua.Anyo);
                creditoFormacionContinua.Credito = this.GetCredito(creditoFormacionContinua);
                // In this overload, when the flag is off, CreditoAdicional keeps its previous
                // value. The shorter overload resets it to 0.
                if (creditoFormacionContinua.AnyadirCreditoAdicional)
                    creditoFormacionContinua.CreditoAdicional = this.GetCreditoAdicional(creditoFormacionContinua);
                // The pending credit is computed last, after Credito and CreditoAdicional have
                // been set on the DTO.
                creditoFormacionContinua.CreditoPendiente = this.GetCreditoPendiente(empresa, centroSeleccionado, creditoFormacionContinua);
            }
            return creditoFormacionContinua;
        }

        public CreditoFormacionContinuaDto CalcularCreditoFormacionContinua(CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            if (creditoFormacionContinua != null)
            {
                // Recalculates from the inputs already on the DTO without querying prior-year
                // data, so edited inputs are respected.
                creditoFormacionContinua.Credito = this.GetCredito(creditoFormacionContinua);
                if (creditoFormacionContinua.AnyadirCreditoAdicional)
                    creditoFormacionContinua.CreditoAdicional = this.GetCreditoAdicional(creditoFormacionContinua);
                else
                    creditoFormacionContinua.CreditoAdicional = 0;
            }
            return creditoFormacionContinua;
        }
    }
}
