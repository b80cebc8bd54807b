/*
 * Answers queries about labour companies and their centres, and moves time-clock hours into
 * workers' records. Most methods read through RepositoryFactory, project entities to DTOs with
 * TypeAdapter, and several return null or an empty string when an id finds nothing. The time-clock
 * part works in sequence. GetParametrizacionClockIn and GuardarParametrizacionClockIn keep the
 * origin-to-destination pairs, and GetTrabajadoresClockIn lists the workers with a record in the
 * month. SaveVariacionesClockIn then uses the stored pairs to add hour variations to those
 * records. Access filtering goes through AuthorizationManager, which returns the companies to
 * leave out.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.ClockIn;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using RepresentanteEntity = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Representante;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// <see cref="EmpresaLaboral"/> service implementation.
    /// </summary>
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Returns the main contribution account code of the centre, or an empty string when the
        /// centre, its social-security configuration or a principal account is missing.
        /// </summary>
        public string GetCCC(int idCentro)
        {
            // The method starts from an empty string, which is what the caller gets whenever a
            // step below finds nothing.
            var cc = string.Empty;

            CuentaCotizacion cuentaCotizacion = null;

            // Only the configuration is projected. FirstOrDefault gives null for an unknown centre
            // or for a centre without one.
            var conf = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.ConfiguracionSeguridadSocial).FirstOrDefault();

            // Sorting by FechaDesde before filtering makes FirstOrDefault return the newest
            // General account. Example: General accounts starting in two different years, plus a
            // newer Relacionada account, give the newer of the two General ones.
            if (conf != null && conf.CuentasCotizacion != null)
                cuentaCotizacion = conf.CuentasCotizacion.OrderByDescending(x => x.FechaDesde).Where(x => x.Tipo == TipoCuentaCotizacionEnum.General).FirstOrDefault();

            if (cuentaCotizacion != null)
                cc = cuentaCotizacion.Codigo;

            return cc;
        }


        /// <summary>
        /// Returns null for a non-positive id, an unknown centre or a year with no calendar; when
        /// several calendars share the year, the first one found is used.
        /// </summary>
        public DatosCalendarioDto GetCalendarioDeCentro(int idCentro, int ejercicio)
        {
            // Ids of 0 or less return before any query runs.
            if (idCentro <= 0) return null;

            var dc = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.DatosCalendarios).FirstOrDefault();
            
            if(dc == null) return null;
            // The year filter runs twice, once to test and once to project, and both find the same
            // first match.
            if (dc.Where(x => x.Ejercicio == ejercicio).FirstOrDefault() == null) return null;

            return dc.Where(x => x.Ejercicio == ejercicio).FirstOrDefault().ProjectedAs<DatosCalendarioDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns null rather than an empty list for a non-positive id or an unknown centre.
        /// </summary>
        public IList<DatosCalendarioDto> GetCalendariosDeCentro(int idCentro)
        {
            if (idCentro <= 0) return null;
            
            var dc = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.DatosCalendarios).FirstOrDefault();

            if (dc == null) return null;

            return dc.ProjectedAsCollection<DatosCalendario, DatosCalendarioDto>(TypeAdapter); ;
        }


        /// <summary>
        /// One query loads every labour company. Access filtering and DTO building then happen in
        /// memory over that list.
        /// </summary>
        public IList<EmpresaListDto> GetAllEmpresas()
        {
            IList<EmpresaListDto> res = new List<EmpresaListDto>();
            // Projects only the needed fields, so the query reads the company data without loading
            // whole entities.
            var empresasLaboral = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Select(e =>
                    new
                    {
                        Id = e.Id,
                        Codigo = e.Empresa.Codigo,
                        empresaId = e.Empresa.Id,
                        NombreEmpresa = e.Empresa.NombreEmpresa,
                        NifCif = e.Empresa.NifCif,
                        ParametrizacionAsesorDesk = e.Empresa.ParametrizacionAsesorDesk
                    }
                )
                .ToList();

            // The returned list holds the companies the user may not access; any company in it is
            // skipped below, so only accessible ones are returned.
            var empresasConAcceso = AuthorizationManager.EmpresasWithoutAccess(empresasLaboral.Select(x => x.empresaId).ToList());
            foreach (var empresaLaboral in empresasLaboral)
            {
               if(empresasConAcceso.Any(x => x == empresaLaboral.empresaId))
                {
                    continue;

                }
                else {
                    // Id is the company id, while EmpresaLaboralId carries the labour-company id;
                    // the advisory-desk settings map only when present, otherwise null.
                    res.Add(
                        new EmpresaListDto()
                        {
                            Id = empresaLaboral.empresaId,
                            Codigo = empresaLaboral.Codigo,
                            NombreEmpresa = empresaLaboral.NombreEmpresa,
                            NifCif = empresaLaboral.NifCif,
                            EmpresaLaboralId  = empresaLaboral.Id,
                            ParametrizacionAsesorDesk = empresaLaboral.ParametrizacionAsesorDesk != null ? empresaLaboral.ParametrizacionAsesorDesk.ProjectedAs<Ralrolio.Evolution.Application.Dto.AsesorDesk.ParametrizacionAsesorDeskDto>(TypeAdapter) : null
                        });
                }
            }
            return res;
        }

        /// <summary>
        /// A CentroId of 0 means no centre was chosen, so SelectedCentro is left as GetById
        /// returned it. Otherwise GetCentro receives the centre id and the labour company id.
        /// </summary>
        public EmpresaLaboralDto GetByListDto(EmpresaLaboralListDto empresaLaboralListDto)
        {
            var dto = GetById(empresaLaboralListDto.Id);
            if (dto != null && empresaLaboralListDto.CentroId != 0)
                dto.SelectedCentro = GetCentro(empresaLaboralListDto.CentroId, empresaLaboralListDto.Id);
            return dto;
        }

        /// <summary>
        /// Only the Id and a short Empresa summary are filled, with EmpresaLaboralId repeating the
        /// labour id.
        /// </summary>
        public EmpresaLaboralList2Dto GetempresaLaboralListDto(int empresaLaboralId)
        {
            var empresaLaboral = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralId);
            return new EmpresaLaboralList2Dto
            {
                Id = empresaLaboral.Id,
                Empresa = new EmpresaListDto { Id = empresaLaboral.Empresa.Id, Codigo = empresaLaboral.Empresa.Codigo, NombreEmpresa = empresaLaboral.Empresa.NombreEmpresa, NifCif = empresaLaboral.Empresa.NifCif, EmpresaLaboralId = empresaLaboral.Id }
            };
        }

        public EmpresaLaboralList2Dto GetempresaLaboralListDto(EmpresaSelectableDto empresa)
        {
            // The selectable company's id is an Empresa id, so it is first turned into the labour
            // company id. When no labour company matches, FirstOrDefault gives 0, and that 0 is
            // passed to the int overload.
            return GetempresaLaboralListDto(RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == empresa.Id).Select(e => e.Id).FirstOrDefault());
        }

        public bool AplicaParticularidadEnCentro(int idCentro, int particularidad)
        {
            // The result is true when at least one of the centre's calculation conditions is
            // applied and its CondicionCalculo has the given Codigo. An applied condition with
            // another code counts as no, and so does a matching code that is not applied.
            return RepositoryFactory.GetById<Centro>(idCentro).CondicionesCalculo.Any(c => c.IsApplied && c.CondicionCalculo.Codigo == particularidad);
        }

        public bool ExistCCCByCentro(int idCentro, TipoCuentaCotizacionEnum tipoCuenta)
        {
            var configuracion = RepositoryFactory.GetById<Centro>(idCentro).ConfiguracionSeguridadSocial;
            // A centre without a social-security configuration yields false, without looking at
            // any accounts.
            return configuracion != null && configuracion.CuentasCotizacion.Any(c => c.Tipo == tipoCuenta);
        }

        /// <summary>
        /// Keeps the companies with a centre whose pension plan is managed by Geroa.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> FiltrarEmpresasGeroa(IList<EmpresaLaboralListadoDto> result)
        {
            // The centre ids are loaded first and then matched in memory against the given list,
            // which is not reloaded. Entries whose Centros is null, or whose centres are all
            // outside the ids, are dropped, and the remaining entries keep their order.
            var idsCentros = RepositoryFactory.GetAll<Centro>()
                .Where(c => c.PlanesPensionEmpresa.Any(p => p.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE))
                .Select(c => c.Id).ToList();
            return result.Where(e => e.Centros != null && e.Centros.Any(c => idsCentros.Contains(c.Id))).ToList();
        }

        public IList<LineaCodigoCNAEListDto> GetAllLineasCodigoCnae2025()
        {
            // Only CNAE codes whose Anyo is 2025 contribute. SelectMany flattens their lines, and
            // ToList runs the query before TypeAdapter projects the entities.
            return RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Maestros.CodigoCNAE>().Where(c => c.Anyo == 2025).SelectMany(c => c.LineasCodigoCnae).ToList()
                .ProjectedAsCollection<Ralrolio.Evolution.Domain.Entities.Maestros.LineaCodigoCNAE, LineaCodigoCNAEListDto>(TypeAdapter);
        }

        public IList<EmpresaLaboralListDto> GetEmpresaLaboralListCnae2025(int idEmpresaLaboral)
        {
            // A non-positive id lists all labour companies, because BuildEmpresaList filters only
            // on a positive id.
            return BuildEmpresaList(idEmpresaLaboral);
        }

        /// <summary>
        /// The CNAE 2025 line among a centre's CNAE lines: the one the CNAE 2025 assignment shows and changes.
        /// </summary>
        private LineaCodigoCNAEListDto GetLineaCodigoCnae2025(IEnumerable<Ralrolio.Evolution.Domain.Entities.Maestros.LineaCodigoCNAE> lineas)
        {
            // Lines without a CodigoCnae are skipped. When several 2025 lines exist, the first in
            // the collection's order is used.
            var linea = lineas.FirstOrDefault(l => l.CodigoCnae != null && l.CodigoCnae.Anyo == 2025);
            return linea == null ? null : linea.ProjectedAs<LineaCodigoCNAEListDto>(TypeAdapter);
        }

        public IList<CentroCosteDto> GetCentrosCoste(int empresaLaboralId)
        {
            return RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralId).CentrosCoste.ProjectedAsCollection<CentroCoste, CentroCosteDto>(TypeAdapter);
        }

        public DatosCalendarioDto GetDatosCalendario(int datosCalendarioId)
        {
            return RepositoryFactory.GetById<DatosCalendario>(datosCalendarioId).ProjectedAs<DatosCalendarioDto>(TypeAdapter);
        }

        public DomicilioDto GetDomicilioFiscalEmpresa(int empresaID)
        {
            var domicilio = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(empresaID).DomicilioFiscal;
            return domicilio == null ? null : domicilio.ProjectedAs<DomicilioDto>(TypeAdapter);
        }

        public IList<FormatoNombreDocumentosDto> GetFormatosNombre()
        {
            return RepositoryFactory.GetAll<FormatoNombreDocumentos>().ToList().ProjectedAsCollection<FormatoNombreDocumentos, FormatoNombreDocumentosDto>(TypeAdapter);
        }

        /// <summary>
        /// The NIF/CIF of the company with a centre that holds the contribution account ccc.
        /// </summary>
        public string GetNIFByCCC(string ccc)
        {
            // A company matches when the code is on any of its centres or on its main centre. If
            // several companies match, the first row the query returns wins, and null is returned
            // when none match.
            return RepositoryFactory.GetAll<EmpresaLaboral>()
                .Where(e => e.Centros.Any(c => c.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(cc => cc.Codigo == ccc))
                            || e.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(cc => cc.Codigo == ccc))
                .Select(e => e.Empresa.NifCif).FirstOrDefault();
        }

        /// <summary>
        /// The representative of the centre who signs the IRPF forms now.
        /// </summary>
        public RepresentanteDto GetRepresentanteCentro(int idCentro)
        {
            // Representatives are filtered with IsFirmanteIrpfVigente and the first one that
            // passes is projected. With none, null is returned.
            var representante = RepositoryFactory.GetById<Centro>(idCentro).Representantes.Where(IsFirmanteIrpfVigente).FirstOrDefault();
            return representante == null ? null : representante.ProjectedAs<RepresentanteDto>(TypeAdapter);
        }

        public IList<RepresentanteDto> GetRepresetantesByNif(string nifcif, int? idToExclude = null)
        {
            // A null idToExclude excludes nothing. With a value, the representative with that Id
            // is left out of the matches.
            return RepositoryFactory.GetAll<RepresentanteEntity>().Where(r => r.NifCif == nifcif && (!idToExclude.HasValue || r.Id != idToExclude.Value)).ToList()
                .ProjectedAsCollection<RepresentanteEntity, RepresentanteDto>(TypeAdapter);
        }

        public IList<ParametroClockInDto> GetParametrizacionClockIn()
        {
            return RepositoryFactory.GetAll<ParametroClockIn>().ToList().ProjectedAsCollection<ParametroClockIn, ParametroClockInDto>(TypeAdapter);
        }

        public IList<ParametroClockInDto> GuardarParametrizacionClockIn(IList<ParametroClockInDto> parametrizaciones)
        {
            foreach (var dto in parametrizaciones)
            {
                // An Id of 0 creates a new parameter. Any other Id loads the stored one and
                // overwrites its two types.
                var entity = dto.Id == 0 ? new ParametroClockIn() : RepositoryFactory.GetById<ParametroClockIn>(dto.Id);
                entity.TipoOrigen = dto.TipoOrigen;
                entity.TipoDestino = dto.TipoDestino;
                RepositoryFactory.SaveOrUpdate(entity);
            }
            // The result is every stored parameter after saving, not just the ones passed in.
            return GetParametrizacionClockIn();
        }

        /// <summary>
        /// The workers of the company with a record in the month of Periodo, ready to receive the
        /// time-clock incidents.
        /// </summary>
        public IList<TrabajadorClockInDto> GetTrabajadoresClockIn(DateTime Periodo, EmpresaListDto EmpresaSelected)
        {
            // Workers are filtered by Empresa.Id against EmpresaSelected.EmpresaLaboralId, then
            // loaded with ToList, so the record check runs in memory. Example: a Periodo in the
            // middle of a month checks the records between StartOfMonth and EndOfMonth of that
            // month.
            return RepositoryFactory.GetAll<Trabajador>().Where(t => t.Empresa.Id == EmpresaSelected.EmpresaLaboralId).ToList()
                .Where(t => t.GetFichasDelPeriodo(Periodo.StartOfMonth(), Periodo.EndOfMonth()).Any())
                .Select(t =>
                {
                    // Fecha keeps Periodo as passed, not the start of the month. Rellenar then
                    // fills the rest from the worker.
                    var dto = new TrabajadorClockInDto { Fecha = Periodo, NifCif = t.NifCif };
                    dto.Rellenar(t);
                    return dto;
                }).ToList();
        }

        /// <summary>
        /// Turns the hours of the time-clock incidents into day-and-hour variations of the worker's
        /// record in the month, one per parametrised kind of hours (origin -> variation type).
        /// </summary>
        public void SaveVariacionesClockIn(List<TrabajadorClockInDto> list, DateTime periodo)
        {
            // The parameters are read once and reused for every worker.
            var parametros = RepositoryFactory.GetAll<ParametroClockIn>().ToList();
            foreach (var trabajadorDto in list)
            {
                // Only the first record of the month receives the variations, even if the worker
                // has several in that period.
                var ficha = RepositoryFactory.GetById<Trabajador>(trabajadorDto.Id).GetFichasDelPeriodo(periodo.StartOfMonth(), periodo.EndOfMonth()).FirstOrDefault();
                if (ficha == null || trabajadorDto.Incidencias == null)
                    continue;
                foreach (var parametro in parametros)
                {
                    // Only incidents whose Aplica returns true count. Example: incidents with 2
                    // and 1.5 extra hours and one parameter with origin HorasExtra add one
                    // variation of 3.5 hours. Two parameters with the same origin would each add
                    // 3.5.
                    var horas = trabajadorDto.Incidencias.Where(i => i.Aplica()).Sum(i => GetHorasClockIn(i, parametro.TipoOrigen));
                    // A zero total adds nothing, but a negative total still adds a variation.
                    if (horas != 0)
                        ficha.AddVariacion(TrabajadorFactory.CreateVariacionDiaYHora(periodo.Year, periodo.Month, parametro.TipoDestino.ToString(), 0, horas, string.Empty, parametro.TipoDestino));
                }
                // The record is saved even when no variation was added to it.
                RepositoryFactory.SaveOrUpdate(ficha);
            }
        }

        private static decimal GetHorasClockIn(IncidenciaClockInDto incidencia, TipoParametroClockInEnum tipo)
        {
            // Any value without its own case returns HorasExtraFestivoComputadas.
            switch (tipo)
            {
                case TipoParametroClockInEnum.HorasExtra: return incidencia.HorasExtraComputadas;
                case TipoParametroClockInEnum.HorasNocturnas: return incidencia.HorasNocturnaComputadas;
                case TipoParametroClockInEnum.HorasFestivas: return incidencia.HorasFestivaComputadas;
                case TipoParametroClockInEnum.HorasExtraNocturnas: return incidencia.HorasExtraNocturnasComputadas;
                default: return incidencia.HorasExtraFestivoComputadas;
            }
        }
    }
}
