/*
 * Builds the reference lists used when editing a worker: most methods read every row of a master
 * table through RepositoryFactory and project it to its DTO with ProjectedAsCollection. Some
 * methods sort by Value, and the contract lists are sorted by CodigoStr with the "000" entry moved
 * to the end. Tariff limits come from the static GrupoTarifaFactory.Limites table instead of the
 * repository, formulas come from FormulaService, and calculation keys are built from an enum. The
 * methods share no mutable state and can be called in any order.
 */
using Ralrolio.Core.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, Interfaces.Trabajadores.ITrabajadorService
    {
        #region queries

        /// <summary>
        /// No ordering is applied, so rows come back in whatever order the repository returns them.
        /// </summary>
        public IList<TipoCausaBajaCendarDto> GetTipoCausaBajaCendar()
        {
            return RepositoryFactory.GetAll<TipoCausaBajaCendar>().ProjectedAsCollection<TipoCausaBajaCendar, TipoCausaBajaCendarDto>();
        }

        public IList<TipoCausaBajaCertEmpresaDto> GetCausasBajaCertEmpresa()
        {
            return RepositoryFactory.GetAll<TipoCausaBajaCertEmpresa>().ProjectedAsCollection<TipoCausaBajaCertEmpresa, TipoCausaBajaCertEmpresaDto>();
        }
        /// <summary>
        /// Returns every contract sorted by CodigoStr, with the "000" option placed last.
        /// </summary>
        public IList<ContratoConTiposDto> GetContratosConTipos()
        {
            IList<ContratoConTiposDto> contratos = RepositoryFactory
                .GetAll<Contrato>()
                .ProjectedAsCollection<Contrato, ContratoConTiposDto>(TypeAdapter);
            // ToList gives a fresh list, so the Remove and Add below work on a private copy. For
            // example, codes "401", "000", "100" sort to "000", "100", "401" and end up as "100",
            // "401", "000".
            contratos = contratos.OrderBy(c => c.CodigoStr).ToList();
            //Siempre situamos al final la opción con CodigoStr 000
            var cont000 = contratos.Where(c => c.CodigoStr.Equals("000")).FirstOrDefault();
            if (cont000 != null)
            {
                // Remove returns true only when the entry was found, and Add then appends it after
                // the last element.
                if (contratos.Remove(cont000))
                    contratos.Add(cont000);
            }
            
            return contratos;
        }

        /// <summary>
        /// Same result as the parameterless overload, except that the agrarian regimes narrow the
        /// contract list first.
        /// </summary>
        public IList<ContratoConTiposDto> GetContratosConTipos(RegimenDto regimen)
        {
            IList<ContratoConTiposDto> contratos = RepositoryFactory
                .GetAll<Contrato>()
                .ProjectedAsCollection<Contrato, ContratoConTiposDto>(TypeAdapter);
            // A null regime, or any regime other than the two agrarian ones, skips filtering. For
            // those two, only contracts whose Jornada is Jornada or Ambas are kept.
            if (regimen != null && (regimen.Value == RegimenEnum.GeneralAgrario||regimen.Value == RegimenEnum.EspecialAgrario))
            {
                contratos = contratos.Where(c => c.Jornada.Value == JornadaContratoEnum.Jornada || c.Jornada.Value == JornadaContratoEnum.Ambas).ToList();
            }
            // Sorting runs after filtering, so the "000" step below acts on the filtered list and
            // does nothing if "000" was removed.
            contratos = contratos.OrderBy(c => c.CodigoStr).ToList();
            //Siempre situamos al final la opción con CodigoStr 000
            var cont000 = contratos.Where(c => c.CodigoStr.Equals("000")).FirstOrDefault();
            if (cont000 != null)
            {
                if (contratos.Remove(cont000))
                    contratos.Add(cont000);
            }

            return contratos;
        }

        /// <summary>
        /// Only the first ClasificacionCNO the repository yields is used, and any further
        /// classifications are ignored.
        /// </summary>
        public IList<CodigoCNODto> GetCodigosCno()
        {
            var clasificacionCNO = RepositoryFactory.GetAll<ClasificacionCNO>().FirstOrDefault();
            if (clasificacionCNO == null)
            {
                // With no classification, a new empty list is returned rather than null.
                return new List<CodigoCNODto>();
            }
            else
            {
                // The codes are taken from the projected classification's CodigosCNO collection,
                // not queried separately.
                var clasificacionDto = clasificacionCNO.ProjectedAs<ClasificacionCNODto>();
                return clasificacionDto.CodigosCNO;
            }
        }

        public IList<LimiteGrupoTarifaDto> GetTarifas(RegimenDto regimen)
        {
            // A null regime falls back to RegimenEnum.General.
            return GetTarifas(regimen == null ? RegimenEnum.General : regimen.Value);
        }

        public IList<LimiteGrupoTarifaDto> GetTarifas(RegimenEnum regimen)
        {
            // Limits are read from the GrupoTarifaFactory.Limites table indexed by regime, not
            // from the repository.
            return GrupoTarifaFactory.Limites[regimen].ProjectedAsCollection<LimiteGrupoTarifa, LimiteGrupoTarifaDto>(TypeAdapter);
        }

        public IList<OcupacionDto> GetOcupaciones()
        {
            // PorcentajesOcupacion is passed to GetAll alongside the entity so the projected DTOs
            // can carry each occupation's percentages.
            return RepositoryFactory.GetAll<Ocupacion>(l => l.PorcentajesOcupacion).ProjectedAsCollection<Ocupacion, OcupacionDto>();
        }

        public IList<TipoRelacionLaboralCaracterEspecialDto> GetTipoRelacionLaboralCaracterEspecial()
        {
            return RepositoryFactory.GetAll<TipoRelacionLaboralCaracterEspecial>().ProjectedAsCollection<TipoRelacionLaboralCaracterEspecial, TipoRelacionLaboralCaracterEspecialDto>();
        }

        public IList<TiposituacionExclusionSocialDto> GetTiposituacionExclusionSocial()
        {
            // Ordering by Value happens on the entities before projection, so the DTO list keeps
            // that order; the next several lookups follow the same pattern.
            return
                RepositoryFactory
                .GetAll<TiposituacionExclusionSocial>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TiposituacionExclusionSocial, TiposituacionExclusionSocialDto>();
        }

        public IList<TipoMujerReincorporadaDto> GetTipoMujerReincorporada()
        {
            return
                RepositoryFactory
                .GetAll<TipoMujerReincorporada>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoMujerReincorporada, TipoMujerReincorporadaDto>();
        }

        public IList<TipoCausaCambioPuestoTrabajoDto> GetTipoCausaCambioPuestoTrabajo()
        {
            return
                RepositoryFactory
                .GetAll<TipoCausaCambioPuestoTrabajo>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoCausaCambioPuestoTrabajo, TipoCausaCambioPuestoTrabajoDto>();
        }

        public IList<TipoTrabajadorExcedenteSectorIndustrialDto> GetTipoTrabajadorExcedenteSectorIndustrial()
        {
            return
                RepositoryFactory
                .GetAll<TipoTrabajadorExcedenteSectorIndustrial>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoTrabajadorExcedenteSectorIndustrial, TipoTrabajadorExcedenteSectorIndustrialDto>();
        }

        public IList<TipoRelacionParentescoEmpresarioDto> GetTipoRelacionParentescoEmpresario()
        {
            return
                RepositoryFactory
                .GetAll<TipoRelacionParentescoEmpresario>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoRelacionParentescoEmpresario, TipoRelacionParentescoEmpresarioDto>();
        }

        public IList<TipoReduccionJornadaDto> GetTipoReduccionJornada()
        {
            return
                RepositoryFactory
                .GetAll<TipoReduccionJornada>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoReduccionJornada, TipoReduccionJornadaDto>();
        }

        public IList<TipoContrato540Dto> GetTipoContrato540()
        {
            return
                RepositoryFactory
                .GetAll<TipoContrato540>()
                .OrderBy(t => t.Value)
                .ProjectedAsCollection<TipoContrato540, TipoContrato540Dto>();
        }

        /// <summary>
        /// Unlike the preceding lookups, agencies are returned unordered.
        /// </summary>
        public IList<AgenciaINEMDto> GetAgenciaINEM()
        {
            return
                RepositoryFactory
                .GetAll<AgenciaINEM>()
                .ProjectedAsCollection<AgenciaINEM, AgenciaINEMDto>();
        }

        public IList<TipoSubcontratacionDto> GetTipoSubcontratacion()
        {
            // The result is held in a local only to be returned unchanged.
            var res = RepositoryFactory.GetAll<TipoSubcontratacion>().ProjectedAsCollection<TipoSubcontratacion, TipoSubcontratacionDto>();
            
            return res;
        }

        public IList<RegimenDto> GetRegimen()
        {
            // Regimes are returned unordered and unfiltered, so callers receive every regime the
            // repository holds.
            return
                RepositoryFactory
                .GetAll<Regimen>()
                .ProjectedAsCollection<Regimen, RegimenDto>();
        }

        public IList<TipoCotizacionTrabajadorDto> GetTipoCotizacionTrabajador()
        {
            return
                RepositoryFactory
                .GetAll<TipoCotizacionTrabajador>()
                .ProjectedAsCollection<TipoCotizacionTrabajador, TipoCotizacionTrabajadorDto>();
        }

        public IList<TipoTrabajadoresExtrangerosContingentesDto> GetTipoTrabajadoresExtrangerosContingentes()
        {
            return
                RepositoryFactory
                .GetAll<TipoTrabajadoresExtrangerosContingentes>()
                .ProjectedAsCollection<TipoTrabajadoresExtrangerosContingentes, TipoTrabajadoresExtrangerosContingentesDto>();
        }

        public IList<TipoTrabajadoresExcluidosCotizacionDesempleoDto> GetTipoTrabajadoresExcluidosCotizacionDesempleo()
        {
            return
                RepositoryFactory
                .GetAll<TipoTrabajadoresExcluidosCotizacionDesempleo>()
                .ProjectedAsCollection<TipoTrabajadoresExcluidosCotizacionDesempleo, TipoTrabajadoresExcluidosCotizacionDesempleoDto>();
        }

        public IList<FormulaDto> GetFormulas()
        {
            // Formulas are delegated to FormulaService.GetAll rather than read through
            // RepositoryFactory here.
            return FormulaService.GetAll();
        }

        /// <summary>
        /// Every calculation key with its label; the label is the key's translated text.
        /// </summary>
        public Dictionary<ClaveCalculoConceptoSalarial, string> GetClavesCalculoConceptoSalarial()
        {
            // Keys come from Enum.GetValues, so the dictionary holds one entry per enum value, and
            // each label is looked up using the member name as the resource key.
            return Enum.GetValues(typeof(ClaveCalculoConceptoSalarial)).Cast<ClaveCalculoConceptoSalarial>()
                .ToDictionary(c => c, c => ResourceProviderFactory.TranslateLabel(c.ToString()));
        }
        #endregion
       
    }
}
