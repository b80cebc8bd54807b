/*
 * Serves company and work-centre data for the labour company service: ids looked up by code, new
 * unsaved DTOs built from domain factories, and reference lists for selection. Read methods query
 * the repository factory and project entities to DTOs through TypeAdapter. New main centres get
 * default reference data fetched by specification, an empty calendar list and copies of the
 * general agreement concepts. Only UnassignCentroFromEmpresa writes, by removing a centre from a
 * company rebuilt from its DTO and saving it.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Matches on the underlying company's code, not on the labour company itself, and returns
        /// the first matching labour company id. When nothing matches, FirstOrDefault yields the
        /// default of the Id type.
        /// </summary>
        public int? GetIdEmpresaLaboral(string codigo)
        {
           var result = (from e in RepositoryFactory.GetAll<EmpresaLaboral>()
                            where e.Empresa.Codigo == codigo
                            select e.Id).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Resolves a centre id inside one labour company by centre code. Only that company's
        /// centres are searched, so equal codes in other companies cannot match.
        /// </summary>
        public int? GetIdCentro(int idEmpresaLaboral, string codigoCentro)
        {
            int? idResult = null;
            var centrosList = GetCentros(idEmpresaLaboral);
            
            // A null centre list leaves idResult null. A list with no matching code gives the
            // default of the Id type through FirstOrDefault.
            if(centrosList != null)
                idResult = (from c in centrosList where c.Codigo == codigoCentro select c.Id).FirstOrDefault();
            
            return idResult;
        }
        
        /// <summary>
        /// The id compared is the underlying company's id, so this answers whether that company has
        /// a labour company attached.
        /// </summary>
        public bool ExisteEmpresa(int idEmpresa)
        {
            int? result = (from e in RepositoryFactory.GetAll<EmpresaLaboral>()
                            where e.Empresa.Id == idEmpresa
                            select e.Id).FirstOrDefault();
            
            // Both a null and a zero result count as not existing. For example, an idEmpresa with
            // no labour company gives the default value and returns false, while a found id of 7
            // returns true.
            return result.HasValue && result.Value > 0;
        }
        
        public IList<PoblacionDto> GetPoblaciones()
        {
            return RepositoryFactory.GetAll<Poblacion>().ProjectedAsCollection<Poblacion, PoblacionDto>(TypeAdapter);
        }

        public IList<TipoDomicilioDto> GetTiposDomicilio()
        {
            // Domicile types are read through RepositoryFactoryString, not RepositoryFactory,
            // unlike the other lookups here.
            return RepositoryFactoryString.GetAll<TipoDomicilio>().ProjectedAsCollection<TipoDomicilio, TipoDomicilioDto>(TypeAdapter);
        }

        /// <summary>
        /// The new representative DTO is whatever GetLastRepresentante builds for the given centre.
        /// </summary>
        public RepresentanteDto NewRepresentanteDto(CentroDto centro)
        {
            return GetLastRepresentante(centro);
        }

        /// <summary>
        /// The New* methods build a fresh entity from its factory and only project it to a DTO.
        /// Nothing is saved here.
        /// </summary>
        public DomicilioDto NewDomicilioDto()
        {
            return DomicilioFactory.CreateDomicilio().ProjectedAs<DomicilioDto>(TypeAdapter);
        }

        public LineaCodigoCNAEDto NewLineaCodigoCnae()
        {
            return CodigoCNAEFactory.CreateLineaCodigoCNAE().ProjectedAs<LineaCodigoCNAEDto>(TypeAdapter);
        }

        public CuentaCotizacionDto NewCuentaCotizacion()
        {
            return CentroFactory.CreateCuentaCotizacion().ProjectedAs<CuentaCotizacionDto>(TypeAdapter);
        }

        public ContratoDto NewContratoCentro()
        {
            return CentroFactory.CreateContrato().ProjectedAs<ContratoDto>(TypeAdapter);
        }

        /// <summary>
        /// The company entity is rebuilt from the caller's DTO, but the centre is loaded from the
        /// repository by id. RemoveCentro therefore works on a stored centre, and the change is
        /// saved by InternalSaveOrUpdate with its flag set to true.
        /// </summary>
        public void UnassignCentroFromEmpresa(EmpresaLaboralDto empresaDto, CentroListDto centroDto)
        {
            var empresaLaboral = EntityFromDto(empresaDto);
            var centro = RepositoryFactory.GetById<Centro>(centroDto.Id);
            empresaLaboral.RemoveCentro(centro);
            InternalSaveOrUpdate(empresaLaboral, true);
        }

        /// <summary>
        /// The empresa argument is not read. Each default is fetched as a single match by
        /// specification: the general regime, Spain, the pay-guarantee concepts with code 2, the
        /// quarterly IRPF period, the telematic IRPF format and the state IRPF tax agency.
        /// </summary>
        public CentroDto NewMainCentro(EmpresaLaboralDto empresa)
        {
            var condicionesCalculo = CreateCondicionesCalculoEmpresa();
            var regimenGeneral = RepositoryFactory.GetSingleMatching<Regimen>(EmpresaLaboralSpecification.GetRegimenGeneral());
            var espana = RepositoryFactory.GetSingleMatching<Pais>(EmpresaLaboralSpecification.GetEspanya());
            var conceptosPagasGarantias = RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            var periodoPresentacionIrpfTrimestral = RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(EmpresaLaboralSpecification.GetPeriodoTrimestral());
            var formatoPresentacionIrpfTelematico = RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico());
            var agenciaTributariaPresentacionIrpfEstatal = RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal());

            var result = CentroFactory.CreateMainCentro(condicionesCalculo, regimenGeneral, espana, conceptosPagasGarantias, periodoPresentacionIrpfTrimestral, formatoPresentacionIrpfTelematico, agenciaTributariaPresentacionIrpfEstatal).ProjectedAs<CentroDto>(TypeAdapter);
            // The factory result is projected first, and the main-centre flag and the empty
            // calendar list are then set on the DTO, not on the entity.
            result.IsMainCentro = true;
            // The service fills the calendars (the projection does not): a new centre has none yet.
            result.DatosCalendario = new System.Collections.ObjectModel.ObservableCollection<DatosCalendarioDto>();

            // This step must run after projection because it adds DTO concepts to the DTO's first
            // agreement.
            AnyadirConceptosGeneralesAConvenioPorDefecto(result);

            return result;
        }

        /// <summary>
        /// A null or empty list of general agreement concepts leaves the centre unchanged.
        /// Otherwise, Convenios must already hold at least one agreement, or the index 0 access
        /// fails.
        /// </summary>
        private void AnyadirConceptosGeneralesAConvenioPorDefecto(CentroDto result)
        {
            var conceptosGeneralesConvenio = this.ConvenioService.GetConceptosGeneralesConvenioList();
            if (conceptosGeneralesConvenio != null && conceptosGeneralesConvenio.Count > 0)
            {
                foreach (var item in conceptosGeneralesConvenio)
                {
                    // Each general concept is cloned by its id, and the clone then takes the
                    // source item's code, overwriting whatever code the cloning returned. For
                    // example, three general concepts add three clones to the first agreement.
                    ConceptoSalarialConvenioDto concepto = ConceptoSalarialService.CloneConceptoConvenio(item.Id);                
                    concepto.Codigo = item.Codigo;
                    result.Convenios[0].ConceptosSalariales.Add(concepto);
                }
            }
        }
        /// <summary>
        /// This uses the same default reference data as NewMainCentro but goes through CreateCentro
        /// with a true flag. It sets no main-centre flag, calendar list or agreement concepts.
        /// </summary>
        public CentroDto NewCentro(EmpresaLaboralDto empresa)
        {
            var result = CentroFactory.CreateCentro(
                CreateCondicionesCalculoEmpresa(),
                true,
                RepositoryFactory.GetSingleMatching<Regimen>(EmpresaLaboralSpecification.GetRegimenGeneral()),
                RepositoryFactory.GetSingleMatching<Pais>(EmpresaLaboralSpecification.GetEspanya()),
                RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)),
                RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal())).ProjectedAs<CentroDto>(TypeAdapter);
            return result;
        }

        /// <summary>
        /// Only source.Id is used from the DTO: the centre is reloaded through InternalGetCentro,
        /// so field values in the passed DTO are not copied. The clone receives the target
        /// company's code.
        /// </summary>
        public CentroDto CloneCentro(EmpresaLaboralDto empresaLaboral, CentroDto source)
        {
            var centro = InternalGetCentro(source.Id);
            var clonedCentro = CloneCentro(centro, empresaLaboral.Empresa.Codigo);
            // The copy's own centre code is cleared, so the caller must assign a new one.
            clonedCentro.Codigo = null;
            return clonedCentro.ProjectedAs<CentroDto>(TypeAdapter);
        }
        
        public IList<ModalidadPrevencionRiesgosLaboralesDto> GetModalidadesPrencionRiesgosLaborales()
        {
            return RepositoryFactory.GetAll<ModalidadPrevencionRiesgosLaborales>().ProjectedAsCollection<ModalidadPrevencionRiesgosLaborales, ModalidadPrevencionRiesgosLaboralesDto>(TypeAdapter);
        }

        public IList<MutuaAccidenteDto> GetMutuas()
        {
            return RepositoryFactory.GetAll<MutuaAccidente>().ProjectedAsCollection<MutuaAccidente, MutuaAccidenteDto>(TypeAdapter);
        }

        public IList<AgenciaInemSummaryDto> GetAgencias()
        {
            return RepositoryFactory.GetAll<AgenciaINEM>().ProjectedAsCollection<AgenciaINEM, AgenciaInemSummaryDto>(TypeAdapter);
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return RepositoryFactory.GetAll<Regimen>().ProjectedAsCollection<Regimen, RegimenDto>(TypeAdapter);
        }

        public IList<EpigrafeDto> GetActividadesEconomicas()
        {
            return RepositoryFactory.GetAll<Epigrafe>().ProjectedAsCollection<Epigrafe, EpigrafeDto>(TypeAdapter);
        }

        public IList<LineaCodigoCNAEDto> GetActividadesEconomicasCNAE()
        {
            // This projection is called without passing TypeAdapter, unlike the other lookups.
            return RepositoryFactory.GetAll<LineaCodigoCNAE>().ProjectedAsCollection<LineaCodigoCNAE, LineaCodigoCNAEDto>();
        }

        public IList<AdministracionHaciendaSummaryDto> GetAdministracionesHacienda()
        {
            return RepositoryFactory.GetAll<AdministracionHacienda>().ProjectedAsCollection<AdministracionHacienda, AdministracionHaciendaSummaryDto>(TypeAdapter);
        }

        public IList<PeriodoPresentacionIrpfDto> GetPeriodosPresentacionIrpf()
        {
            return RepositoryFactory.GetAll<PeriodoPresentacionIrpf>().ProjectedAsCollection<PeriodoPresentacionIrpf, PeriodoPresentacionIrpfDto>(TypeAdapter);
        }

        public IList<FormatoPresentacionIrpfDto> GetFormatosPresentacionIrpf()
        {
            return RepositoryFactory.GetAll<FormatoPresentacionIrpf>().ProjectedAsCollection<FormatoPresentacionIrpf, FormatoPresentacionIrpfDto>(TypeAdapter);
        }

        public IList<AgenciaTributariaPresentacionIrpfDto> GetAgenciasTributariasPresentacionIrpf()
        {
            return RepositoryFactory.GetAll<AgenciaTributariaPresentacionIrpf>().ProjectedAsCollection<AgenciaTributariaPresentacionIrpf, AgenciaTributariaPresentacionIrpfDto>(TypeAdapter);
        }

        public IList<TipoEmpresarioDto> GetTiposEmpresario()
        {
            return RepositoryFactory.GetAll<TipoEmpresario>().ProjectedAsCollection<TipoEmpresario, TipoEmpresarioDto>(TypeAdapter);
        }

        /// <summary>
        /// Like the other list getters, this returns every stored row projected to DTOs, with no
        /// filter or ordering applied here.
        /// </summary>
        public IList<FormaPagoDto> GetFormasPago()
        {
            return RepositoryFactory.GetAll<FormaPago>().ProjectedAsCollection<FormaPago, FormaPagoDto>(TypeAdapter);
        }
    }
}
