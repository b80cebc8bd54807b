/*
 * Reads lookup catalogues and company centre data through RepositoryFactory and maps the entities
 * to DTOs with ProjectedAsCollection or ProjectedAs, some calls passing TypeAdapter and some not.
 * The centre lists combine an EmpresaLaboral's Centros with its separately held MainCentro, which
 * is flagged and appended at the end. Calendar DTOs start from CentroFactory and can be copied
 * along with their holidays. Two boolean checks look at a Ficha's work centre calendars and at a
 * centre's Formacion contribution account code.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
	public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
	{
        public IList<ZonaMaritimaDto> GetZonasMaritimas(int? regimenId)
        {
            IList<ZonaMaritima> zonasMaritimas = new List<ZonaMaritima>();

            // With a regimen, the zones come from that regimen's tariff groups; without one, every
            // ZonaMaritima is returned unfiltered.
            if (regimenId.HasValue)
            {
                IQueryable<GrupoTarifaRegimenMar> queryGrupos = RepositoryFactory.GetAll<GrupoTarifaRegimenMar>()
                    .Where(x => x.Regimen.Id == regimenId);

                // A zone listed under several groups of the same regimen would otherwise repeat,
                // so DistinctBy keeps one entry per Codigo. For example, three groups that each
                // list a zone with the same Codigo still produce a single zone.
                zonasMaritimas = queryGrupos.SelectMany(x => x.ZonasGrupoRegimenMar).Select(x => x.ZonaMaritima).DistinctBy(x => x.Codigo).ToList();
            }
            else
            {
                zonasMaritimas = RepositoryFactory.GetAll<ZonaMaritima>().ToList();
            }

            return zonasMaritimas.ProjectedAsCollection<ZonaMaritimaDto>();
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            return RepositoryFactory.GetAll<AutorizadoSistemaRed>().ProjectedAsCollection<AutorizadoSistemaRedDto>(TypeAdapter);
        }

        public string GetClaveAutorizacionSistemaRed(int centroId)
        {
            // FirstOrDefault gives null when no centre has this id, and the caller then gets null
            // from the check below.
            var autorizado = RepositoryFactory.GetAll<Centro>()
                .Where(x => x.Id == centroId)
                .Select(x => x.ConfiguracionSeguridadSocial.AutorizadoSistemaRed)
                .FirstOrDefault();

            // A missing authorised entity gives a null key instead of an exception, so callers
            // must handle null.
            return autorizado != null ? autorizado.ClaveAutorizacion : null;
        }

        public IList<CalendarioDto> GetCalendarios()
        {
            return RepositoryFactory.GetAll<Calendario>().ProjectedAsCollection<CalendarioDto>();
        }

        public IList<TipoEntidadDto> GetTiposEntidad()
        {
            return RepositoryFactory.GetAll<TipoEntidad>().ProjectedAsCollection<TipoEntidadDto>(TypeAdapter);
        }

        public IList<ERARDto> GetERARs()
        {
            return RepositoryFactory.GetAll<ERAR>().ProjectedAsCollection<ERARDto>(TypeAdapter);
        }

        public IList<TipoNumeroDto> GetTiposNumero()
        {
            return RepositoryFactory.GetAll<TipoNumero>().ProjectedAsCollection<TipoNumeroDto>();
        }

        public IList<CalificacionNumeroDto> GetCalificacionesNumero()
        {
            return RepositoryFactory.GetAll<CalificacionNumero>().ProjectedAsCollection<CalificacionNumeroDto>();
        }

        public IList<BancoDto> GetBancos()
        {
            return RepositoryFactory.GetAll<Banco>().ProjectedAsCollection<BancoDto>(TypeAdapter);
        }

        public DomicilioDto NewDomicilio()
        {
            return DomicilioFactory.CreateDomicilio().ProjectedAs<DomicilioDto>(TypeAdapter);
        }

        public IList<CentroListDto> GetCentros(int empresaLaboralId)
        {
            // Centros and MainCentro are passed as include paths so both are available for the
            // projections below.
            var entity = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralId, x => x.Centros, x => x.MainCentro);

            var ret = entity.Centros.ProjectedAsCollection<CentroListDto>(TypeAdapter);
            var mainCentro = entity.MainCentro.ProjectedAs<CentroListDto>(TypeAdapter);
            // MainCentro is held apart from Centros, so it is projected alone, flagged, and added
            // last. A company with two secondary centres therefore returns three entries, and only
            // the last one has IsMainCentro set.
            mainCentro.IsMainCentro = true;
            ret.Add(mainCentro);

            return ret;
        }

        public IList<CentroListDto> GetCentrosByEmpresa(int empresaId)
        {
            // If no EmpresaLaboral belongs to this Empresa, FirstOrDefault yields 0 and that id is
            // still passed to GetById.
            var id = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e=>e.Empresa.Id==empresaId).Select(e=>e.Id).FirstOrDefault();
            
            // From here the steps match GetCentros, including appending the flagged main centre
            // last.
            var entity = RepositoryFactory.GetById<EmpresaLaboral>(id, x => x.Centros, x => x.MainCentro);

            var ret = entity.Centros.ProjectedAsCollection<CentroListDto>(TypeAdapter);
            var mainCentro = entity.MainCentro.ProjectedAs<CentroListDto>(TypeAdapter);
            mainCentro.IsMainCentro = true;
            ret.Add(mainCentro);

            return ret;
        }

        public DatosCalendarioDto CloneDatosCalendarioDto(DatosCalendarioDto dto)
        {
            // The clone starts from the factory-built DTO, so anything CentroFactory sets that is
            // not copied below keeps the factory's value. Fields that are copied share their
            // values with the source, including the Calendario reference.
            var clone = CreateDatosCalendario();

            clone.Calendario = dto.Calendario;
            clone.Coeficiente = dto.Coeficiente;
            clone.DiasTrabajo = dto.DiasTrabajo;
            clone.DiasTrabajoAnyo = dto.DiasTrabajoAnyo;
            clone.DiasVacaciones = dto.DiasVacaciones;
            clone.DuracionHorarioInvierno = dto.DuracionHorarioInvierno;
            clone.DuracionHorarioVerano = dto.DuracionHorarioVerano;
            clone.Ejercicio = dto.Ejercicio;
            clone.FechaTopeDisfruteVacaciones = dto.FechaTopeDisfruteVacaciones;
            clone.HorarioDomingosInvierno = dto.HorarioDomingosInvierno;
            clone.HorarioDomingosVerano = dto.HorarioDomingosVerano;
            clone.HorarioManyanaInvierno = dto.HorarioManyanaInvierno;
            clone.HorarioManyanaVerano = dto.HorarioManyanaVerano;
            clone.HorarioSabadosInvierno = dto.HorarioSabadosInvierno;
            clone.HorarioSabadosVerano = dto.HorarioSabadosVerano;
            clone.HorarioTardeInvierno = dto.HorarioTardeInvierno;
            clone.HorarioTardeVerano = dto.HorarioTardeVerano;
            clone.HorasTrabajo = dto.HorasTrabajo;
            clone.HorasTrabajoAnyo = dto.HorasTrabajoAnyo;
            clone.Observaciones = dto.Observaciones;
            clone.TipoDiasVacaciones = dto.TipoDiasVacaciones;
            
            // Each holiday is rebuilt as a new FestivoDto with its Id kept, so adding, removing or
            // editing holidays on the clone leaves the source's list unchanged.
            clone.Festivos = new ObservableCollection<FestivoDto>();
            foreach (FestivoDto festivoDto in dto.Festivos)
            {
                clone.Festivos.Add(new FestivoDto
                {
                    Id = festivoDto.Id,
                    Descripcion = festivoDto.Descripcion,
                    Fecha = festivoDto.Fecha,
                    TipoFestivoId = festivoDto.TipoFestivoId,
                    TipoFestivoValue = festivoDto.TipoFestivoValue
                });
            }

            return clone;
        }

        public DatosCalendarioDto CreateDatosCalendario()
        {
            return CentroFactory.CreateDatosCalendario().ProjectedAs<DatosCalendarioDto>(TypeAdapter);
        }

        public bool CentroDeFichaTieneCalendarioDelEjercicio(int idFicha, int ejercicio)
        {
            // A zero or negative id returns false without querying.
            if (idFicha <= 0)
                return false;

            var calendarioFicha = RepositoryFactory.GetAll<Ficha>()
                .Where(ficha => ficha.Id == idFicha)
                .Select(ficha => ficha.DatosIdentificacion.CentroTrabajo)
                .Select(cen => cen.DatosCalendarios)
                .FirstOrDefault();
            // The result is true only when at least one of the centre's calendars has Ejercicio
            // equal to the requested year. For example, calendars for years 5 and 6 checked
            // against year 7 give false. A Ficha or centre that is not found gives null here and
            // therefore false.
            return calendarioFicha != null &&
                   calendarioFicha.Where(x => x.Ejercicio == ejercicio).Count()>0;
        }

        public bool CentroDeFichaTieneCCCFormacion(int idCentro)
        {
            bool result=false;

            var config = RepositoryFactory.GetAll<Centro>()
                .Where(centro => centro.Id == idCentro)
                .Select(cen => cen.ConfiguracionSeguridadSocial)
                .FirstOrDefault();

            // Each step must pass: the configuration exists, CuentasCotizacion is not null, and
            // the Formacion code returned is neither null nor empty. An empty code counts the same
            // as having no training account.
            result= config!=null && config.CuentasCotizacion != null && !string.IsNullOrEmpty(config.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, true, false));

            return result;
        }
    }
}
