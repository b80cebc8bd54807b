/*
 * Reads a work centre into its DTO and writes centre and company DTO data back onto domain
 * entities. GetCentro loads the centre, forces loading of category and calendar data, projects an
 * eagerly loaded copy and marks whether it is the company's main centre. The Fill helpers copy DTO
 * data onto a Centro or EmpresaLaboral. Address and representative lists are rebuilt from scratch,
 * while the social security configuration is re-projected from the DTO and a stored predecessor is
 * marked for deletion. New and stored addresses both go through GetDomicilioFromDomicilioDto,
 * which relies on EmpresaService.FillDomicilio to copy values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Returns the centre with the given id as a DTO, and empresaLaboralId only decides
        /// IsMainCentro. The centre is read more than once: entity drives the forced loads below,
        /// and the returned DTO comes from a second read that loads collections eagerly.
        /// </summary>
        public CentroDto GetCentro(int id, int empresaLaboralId)
        {
            var entity = RepositoryFactory.GetById<Centro>(id);

            foreach (var categoria in entity.Convenios.SelectMany(c => c.Categorias))
            {
                // Las propiedades simples no son cargadas por el GetById, para se fuerza la carga de esta desde el repositorio.
                // Esto se hará hasta que el mapeo sea realizado mediante las anotaciones Fluent, de esta manera el LazyLoad de NHibernate
                // funcionara correctamente.
                var query = from c in RepositoryFactory.GetAll<Categoria>() where c.Id == categoria.Id select c.DatosAntiguedad;
                var datosAntiguedad = query.FirstOrDefault();
            }
            // Se carga la empresaLaboral para obtener el centroPrincipal
            var empresaLaboral = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralId);

            // The projection starts from InternalGetCentro, so addresses, representatives, bank
            // accounts and departments are in memory before TypeAdapter copies them.
            var dto = InternalGetCentro(id).ProjectedAs<CentroDto>(TypeAdapter);

            // True only when the company's main centre has this centre's id. For example,
            // MainCentro.Id 7 with centre 7 gives true, and centre 8 gives false.
            dto.IsMainCentro = empresaLaboral.MainCentro.Id == dto.Id;

            // The query selects the centre's calendar collection, so FirstOrDefault yields that
            // collection, or null when no centre has this id.
            var queryDatosCalendario = from c in RepositoryFactory.GetAll<Centro>() where c.Id == id select c.DatosCalendarios;
            var datosCalendario = queryDatosCalendario.FirstOrDefault();
            // Calendar data is copied only when the projection left the DTO list null or empty. A
            // list the projection already filled is kept as it is, so its entries are not added
            // twice.
            if (datosCalendario != null && (dto.DatosCalendario == null || dto.DatosCalendario.Count == 0))
            {
                if (dto.DatosCalendario == null)
                    dto.DatosCalendario = new System.Collections.ObjectModel.ObservableCollection<DatosCalendarioDto>();

                foreach (var dc in datosCalendario)
                {
                    dto.DatosCalendario.Add(dc.ProjectedAs<DatosCalendarioDto>(TypeAdapter));
                }
            }
            return dto;
        }

        /// <summary>
        /// Loads the centre together with its addresses, representatives, bank accounts and
        /// departments, so GetCentro can project them.
        /// </summary>
        private Centro InternalGetCentro(int id)
        {
            return RepositoryFactory.GetById<Centro>(id, x => x.Domicilios, x => x.Representantes, x => x.CuentasBanco, x => x.Departamentos);
        }

        private void FillDomicilios(Centro entity, CentroDto dto)
        {
            // The list is replaced before the DTO is checked, so a null DTO or an empty address
            // list leaves the centre with no addresses. Every address is then re-added from the
            // DTO.
            entity.Domicilios = new List<Domicilio>();

            if (dto == null || dto.Domicilios == null || dto.Domicilios.Count <= 0)
                return;

            foreach (var domicilioDto in dto.Domicilios)
            {
                entity.AddDomicilio(GetDomicilioFromDomicilioDto(domicilioDto));
            }
        }
        
        /// <summary>
        /// A new DTO gets a factory-made address, otherwise the stored one is loaded with its
        /// social type, street type, province, town and country. Either way FillDomicilio then
        /// copies the DTO's values onto it.
        /// </summary>
        private Domicilio GetDomicilioFromDomicilioDto(DomicilioDto dto)
        {
            Domicilio domicilio;
            if (dto.IsNew)
            {
                domicilio = DomicilioFactory.CreateDomicilio();
            }
            else
            {
                domicilio = RepositoryFactory.GetById<Domicilio>(dto.Id, x => x.DomicilioSocial, x => x.TipoVia, x => x.Provincia, x => x.Poblacion, x => x.Pais);
            }

            EmpresaService.FillDomicilio(domicilio, dto);
            return domicilio;
        }
        private void CreateDefaultDomicilioSocial(EmpresaLaboral empresa, Centro centro)
        {
            // The method can run more than once: a centre that already has an address whose
            // DomicilioSocial id is "SOC" gets no second one.
            if (centro.Domicilios.Any(x => x.DomicilioSocial != null && x.DomicilioSocial.Id == "SOC"))
                return;

            // The default address copies the company's fiscal address and is tagged with the type
            // that GetTipoDomicilioSocial matches.
            var domicilioSocial = DomicilioFactory.CreateDomicilio(empresa.Empresa.DomicilioFiscal);
            var tipoDomicilioSocial = RepositoryFactoryString.GetSingleMatching(DomicilioSpecification.GetTipoDomicilioSocial());
            domicilioSocial.AssignTipoDomicilio(tipoDomicilioSocial);
            centro.AddDomicilio(domicilioSocial);
        }

        private void FillRepresentantes(Centro entity, CentroDto dto)
        {
            // Same reset as FillDomicilios: a null DTO or an empty list leaves the centre without
            // representatives.
            entity.Representantes = new List<Representante>();

            if (dto == null || dto.Representantes == null || dto.Representantes.Count <= 0)
                return;

            Representante representante;
            foreach (var representanteDto in dto.Representantes)
            {
                // Each representative starts from a fresh CentroFactory instance, is filled from
                // its DTO and then gets its signature image.
                representante = GetEntityFromDto<Representante, RepresentanteDto>(CentroFactory.CreateRepresentante(), representanteDto);
                FillImangenFirma(representante, representanteDto);

                entity.AddRepresentante(representante);
            }
        }

        private void FillImangenFirma(Representante entity, RepresentanteDto dto)
        {
            // A null DTO leaves the image untouched, while a DTO without ImagenFirma removes the
            // current image.
            if (dto == null)
                return;
            if (dto.ImagenFirma == null)
            {
                entity.UnassignImagenFirma();
                return;
            }

            Ralrolio.Core.Domain.Entities.File file;
            // An empty Guid marks an image not yet stored, so a new File gets a fresh Guid plus
            // the DTO's data and name. Otherwise the stored File is loaded by Id, and the DTO's
            // data and name are not applied to it.
            if (dto.ImagenFirma.Guid == default(Guid))
            {
                file = new Ralrolio.Core.Domain.Entities.File()
                {
                    Data = dto.ImagenFirma.Data,
                    Guid = Guid.NewGuid(),
                    Nombre = dto.ImagenFirma.Nombre
                };
            }
            else
            {
                file = RepositoryFactory.GetById<Ralrolio.Core.Domain.Entities.File>(dto.ImagenFirma.Id);
            }
            entity.AssignImagenFirma(file);
        }

        private void FillModalidadPlanPrevencionRiesgosLaborales(EmpresaLaboral entity, EmpresaLaboralDto dto)
        {
            // A null id and an id of 0 both return here and leave the current assignment
            // unchanged. An id of 3, for example, loads modality 3 and assigns it.
            if (dto == null || (dto.ModalidadPrevencionRiesgosLaboralesId.GetValueOrDefault() == 0)) return;

            if (dto.ModalidadPrevencionRiesgosLaboralesId != null)
                entity.AssignModalidadPrevencionRiesgosLaborales(RepositoryFactory.GetById<ModalidadPrevencionRiesgosLaborales>(dto.ModalidadPrevencionRiesgosLaboralesId.GetValueOrDefault()));
            else
            {
                if (entity.ModalidadPrevencionRiesgosLaborales != null)
                    entity.AssignModalidadPrevencionRiesgosLaborales(null);
            }
        }
        
        /// <summary>
        /// Maps each configuration DTO type to the entity type it is projected into. Lookups use
        /// the DTO's exact runtime type.
        /// </summary>
        private static Dictionary<Type, Type> configuracionSeguridadSocialDtoEntityTypes = new Dictionary<Type, Type>
                {
                    { typeof (ConfiguracionSeguridadSocialAgrarioDto), typeof(ConfiguracionSeguridadSocialAgrario) },
                    { typeof (ConfiguracionSeguridadSocialGeneralDto), typeof (ConfiguracionSeguridadSocialGeneral) },
                    { typeof (ConfiguracionSeguridadSocialMarDto), typeof (ConfiguracionSeguridadSocialMar) },
                    { typeof (ConfiguracionSeguridadSocialTaurinosArtistasDto), typeof (ConfiguracionSeguridadSocialTaurinosArtistas) }
                };

        private void FillConfiguracionSeguridadSocial(Centro entity, CentroDto dto)
        {
            // solo se ejecuta fillConfiguracionSeguridadSocial si ConfiguracionSeguridadSocial se ha cambiado su estado o si es un alta del centro.
            // si no es así no necesario hacer ningún tratamiento de configuracionSeguridadSocial.
            if (dto == null || dto.ConfiguracionSeguridadSocial == null) return;
            if (!dto.ConfiguracionSeguridadSocial.HasChangesWithAggregates && !dto.IsNew) return;

            // A DTO type missing from the map, including a subclass of a mapped type, returns
            // without touching the centre.
            if (!configuracionSeguridadSocialDtoEntityTypes.ContainsKey(dto.ConfiguracionSeguridadSocial.GetType())) return;

            ConfiguracionSeguridadSocial configuracionSeguridadSocial = null;
            if (dto.ConfiguracionSeguridadSocial != null)
            {
                configuracionSeguridadSocial = (ConfiguracionSeguridadSocial)dto.ConfiguracionSeguridadSocial.ProjectedAs(
                    configuracionSeguridadSocialDtoEntityTypes[dto.ConfiguracionSeguridadSocial.GetType()]);
                // Its CNAE lines and accounts come from their DTOs below, not from the projection's copies.
                configuracionSeguridadSocial.CodigosCnae.Clear();
                configuracionSeguridadSocial.CuentasCotizacion.Clear();

                // CNAE lines are built from each DTO's LineaCodigoCnae, and contribution accounts
                // from the account DTOs themselves. Each call supplies its own factory and add
                // method.
                EntitiesFromDtos(configuracionSeguridadSocial.CodigosCnae,
                    dto.ConfiguracionSeguridadSocial.CodigosCnae.Select(x => x.LineaCodigoCnae).ToList(),
                    CodigoCNAEFactory.CreateLineaCodigoCNAE, configuracionSeguridadSocial.AddCodigoCnae, false);
                EntitiesFromDtos(configuracionSeguridadSocial.CuentasCotizacion, dto.ConfiguracionSeguridadSocial.CuentasCotizacion.ToList(),
                    CentroFactory.CreateCuentaCotizacion, configuracionSeguridadSocial.AddCuentaCotizacion, true);
                // For these three references a null DTO value clears the assignment. The four
                // references below instead keep the projection's value when the DTO value is null.
                configuracionSeguridadSocial.AssignAutorizadoSistemaRed(dto.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null ?
                    RepositoryFactory.GetById<AutorizadoSistemaRed>(dto.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id) : null);
                configuracionSeguridadSocial.AssignTipoEmpresario(dto.ConfiguracionSeguridadSocial.TipoEmpresario != null ?
                    RepositoryFactory.GetById<TipoEmpresario>(dto.ConfiguracionSeguridadSocial.TipoEmpresario.Id) : null);
                configuracionSeguridadSocial.AssignFormaPago(dto.ConfiguracionSeguridadSocial.FormaPago != null ?
                    RepositoryFactory.GetById<FormaPago>(dto.ConfiguracionSeguridadSocial.FormaPago.Id) : null);
                // The projection's regime, country, mutual and employment office are copies: the
                // stored ones take their place.
                if (dto.ConfiguracionSeguridadSocial.RegimenLaboral != null) configuracionSeguridadSocial.AssignRegimen(RepositoryFactory.GetById<Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.Regimen>(dto.ConfiguracionSeguridadSocial.RegimenLaboral.Id));
                if (dto.ConfiguracionSeguridadSocial.Pais != null) configuracionSeguridadSocial.AssignPais(RepositoryFactory.GetById<Pais>(dto.ConfiguracionSeguridadSocial.Pais.Id));
                if (dto.ConfiguracionSeguridadSocial.MutuaAccidente != null) configuracionSeguridadSocial.AssignMutuaAccidente(RepositoryFactory.GetById<Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.MutuaAccidente>(dto.ConfiguracionSeguridadSocial.MutuaAccidente.Id));
                if (dto.ConfiguracionSeguridadSocial.OficinaInem != null) configuracionSeguridadSocial.AssignAgenciaInem(RepositoryFactory.GetById<Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.AgenciaINEM>(dto.ConfiguracionSeguridadSocial.OficinaInem.Id));

                // Only the Agrario and TaurinosArtistas variants carry an extra address. It goes
                // through GetDomicilioFromDomicilioDto, so it is either new or stored, and then
                // updated from the DTO.
                if (dto.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialAgrarioDto)
                {
                    if ((dto.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialAgrarioDto).DomicilioExplotacionAgraria != null)
                        ((configuracionSeguridadSocial) as ConfiguracionSeguridadSocialAgrario).AssignDomicilioExplotacionAgraria(GetDomicilioFromDomicilioDto((dto.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialAgrarioDto).DomicilioExplotacionAgraria));
                }
                else if (dto.ConfiguracionSeguridadSocial is ConfiguracionSeguridadSocialTaurinosArtistasDto)
                {
                    if ((dto.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialTaurinosArtistasDto).DomicilioLocalActuacion != null)
                        ((configuracionSeguridadSocial) as ConfiguracionSeguridadSocialTaurinosArtistas).AssignDomicilioLocalActuacion(GetDomicilioFromDomicilioDto((dto.ConfiguracionSeguridadSocial as ConfiguracionSeguridadSocialTaurinosArtistasDto).DomicilioLocalActuacion));
                }
            }

            // The centre receives a newly projected configuration instance rather than an update
            // of the previous one, which, if stored, goes with its contribution accounts and CNAE links.
            ConfiguracionSeguridadSocial anterior = entity.ConfiguracionSeguridadSocial;
            entity.WithConfiguracionSeguridadSocial(configuracionSeguridadSocial);
            // The old configuration is deleted only when it was stored (not transient) and is not
            // the one just assigned. Its contribution accounts are marked for deletion before the
            // configuration itself.
            if (anterior != null && !anterior.IsTransient() && anterior != configuracionSeguridadSocial)
            {
                RepositoryFactory.MarkAsDeleted(anterior.CuentasCotizacion);
                RepositoryFactory.MarkAsDeleted(anterior);
            }
        }
    }
}
