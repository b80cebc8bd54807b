/*
 * Serves workers (Trabajador) and their fichas: lookups that read entities through
 * RepositoryFactory and project them to DTOs with TypeAdapter, small edits to a ficha's contract
 * data, and the import of incapacity (IT) periods from INSS company files as variations. Some
 * dependencies are injected and kept in properties, others are resolved from the container on
 * every property read, and the event aggregator is resolved once into a static field shared by all
 * instances. An import runs in two steps: GetVariacionesFromDatosFicheroINSS lists the file's
 * periods that still need recording, and AgregarIncidenciasFicherosINSS records the chosen ones.
 * It updates stored copies, adds the period to earlier overlapping fichas, and passes the last
 * ficha's copy to GenerarVariacion, the same call IntroducirVariacionDiaHora uses.
 */
using System;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using DevExpress.XtraReports.UI;
using AutoMapper;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Factories.Interoperability;
using TrabajadorDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.TrabajadorDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        /// <summary>
        /// Stores the injected services and, when the container yields an aggregator, subscribes
        /// this instance to it so it receives the events published there.
        /// </summary>
        public TrabajadorService(IVariacionesBinder variacionesBinder, IDeudasBinder deudasBinder, IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IEmpresaLaboralService empresaLaboralService, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString, ICalculoNominasService calculoNominasService, IContratoService contratoService, IMovimientoAfiliacionService movimientoAfiliacionService, IDatosAtrasoService datosAtrasoService, IEREService ereService) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
            EmpresaLaboralService = empresaLaboralService;
            VariacionesBinder = variacionesBinder;
            DeudasBinder = deudasBinder;
            CalculoNominasService = calculoNominasService;
            ContratoService = contratoService;
            DatosAtrasoService = datosAtrasoService;
            MovimientoAfiliacionService = movimientoAfiliacionService;
            EreService = ereService;
            if (EventAggregator != null) EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// Static, so every TrabajadorService shares one aggregator; it stays null until the
        /// EventAggregator getter first resolves it.
        /// </summary>
        private static IEventAggregator eventAggregator;

        public IContratoService ContratoService { get; set; }
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }
        private IVariacionesBinder VariacionesBinder { get; set; }
        private IDeudasBinder DeudasBinder { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        /// <summary>
        /// Asks the container on every read instead of keeping an instance, as do the other
        /// container-backed properties below.
        /// </summary>
        private IEmpresaService EmpresaService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IEmpresaService>(); } }
        private ICalculoIRPFService CalculoIRPFService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<ICalculoIRPFService>(); } }
        private ICalculoNominasService CalculoNominasService { get; set; }
        private IEREService EreService { get; set; }
        private IDatosAtrasoService DatosAtrasoService { get; set; }

        private IBonusService BonusService
        {
            get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IBonusService>(); }
        }

        private IFormulaService FormulaService
        {
            get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IFormulaService>(); }
        }

        private IMovimientoAfiliacionService MovimientoAfiliacionService { get; set; }
        private IAsesorDeskService AsesorDeskService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IAsesorDeskService>(); } }

        private IBloqueoDeProcesosService BloqueoDeProcesosService { get { return Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IBloqueoDeProcesosService>(); } }

        public static IEventAggregator EventAggregator
        {
            get
            {
                // A null result from Resolve is not cached, so the next read tries the container
                // again.
                if (eventAggregator == null)
                {
                    eventAggregator = Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IEventAggregator>();
                }

                return eventAggregator;
            }
        }

        public bool TrabajadorNoResidente(int idFicha)
        {
            var ficha = RepositoryFactory.GetById<Ficha>(idFicha);
            // A missing ficha or one without IRPF data counts as resident and gives false.
            return ficha != null && ficha.DatosIrpf != null && ficha.DatosIrpf.TrabajadorNoResidente;
        }

        public void UpdateIdentificadorLlamamiento(int fichaId, string identificador)
        {
            // Igual que UpdateIdentificadorContrato, con el número de registro del llamamiento.
            var ficha = RepositoryFactory.GetById<Ficha>(fichaId);
            // Dashes and spaces are removed and the ends trimmed, so "12-34 56" is stored as
            // "123456". Only the affiliation part of the contract data is saved.
            ficha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroLlamamiento = identificador.Replace("-", "").Replace(" ", "").Trim();
            RepositoryFactory.SaveOrUpdate(ficha.DatosContrato.DatosContratoAfiliacion);
        }

        public IList<TrabajadorDto> GetTrabajadoresByNaf(string naf, int? idToExclude = default(int?))
        {
            // A null idToExclude becomes 0, so then only a worker whose Id is 0 is left out of the
            // match.
            int idExcluido = idToExclude ?? 0;
            // ToList runs the query first, and the projection to DTOs then maps the loaded
            // entities.
            return RepositoryFactory.GetAll<Trabajador>().Where(t => t.NAF == naf && t.Id != idExcluido)
                .ToList().ProjectedAsCollection<Trabajador, TrabajadorDto>(TypeAdapter);
        }

        public IList<TrabajadorDto> GetTrabajadoresByNifCif(string nifCif, int? idToExclude = default(int?))
        {
            int idExcluido = idToExclude ?? 0;
            return RepositoryFactory.GetAll<Trabajador>().Where(t => t.NifCif == nifCif && t.Id != idExcluido)
                .ToList().ProjectedAsCollection<Trabajador, TrabajadorDto>(TypeAdapter);
        }

        public TrabajadorDto GetTrabajadorByCodigoEmpresaYTrabajador(string codigoEmpresa, string codigoTrabajador)
        {
            int idTrabajador = GetIdTrabajadorByCodes(codigoEmpresa, codigoTrabajador);
            // GetIdTrabajadorByCodes returns 0 when the codes match no worker, and that case gives
            // null rather than a DTO.
            return idTrabajador == 0 ? null : GetById(idTrabajador);
        }

        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenioById(int convenioEmpresaId)
        {
            var convenio = RepositoryFactory.GetById<ConvenioEmpresa>(convenioEmpresaId);
            // An unknown convenio id gives an empty list, so callers can iterate without a null
            // check.
            return convenio == null ? new List<ConceptoSalarialConvenioDto>() : GetConceptosSalarialesDeConvenioByEntity(convenio);
        }

        public IList<CategoriaProfesionalArtistaDto> GetCategoriasProfesionalArtista()
        {
            return RepositoryFactory.GetAll<CategoriaProfesionalArtista>().ToList()
                .ProjectedAsCollection<CategoriaProfesionalArtista, CategoriaProfesionalArtistaDto>(TypeAdapter);
        }

        /// <summary>
        /// True when the stored ficha has a different tarifa from the one being edited and already
        /// has calculated payrolls.
        /// </summary>
        public bool CambioDeGrupoDeTarifaConNominasCalculadas(FichaDto ficha)
        {
            var fichaGuardada = RepositoryFactory.GetById<Ficha>(ficha.Id);
            // A ficha not yet stored, or one whose tarifa is unchanged, returns false before any
            // payroll is queried.
            if (fichaGuardada == null || fichaGuardada.DatosContrato.Tarifa == ficha.DatosContrato.Tarifa) return false;
            // Any payroll of this ficha counts, whatever tarifa it was calculated with.
            return RepositoryFactory.GetAll<Nomina>().Any(n => n.Ficha.Id == ficha.Id);
        }

        public HRInfinity SaveHRInfinityModificacion(Ficha ficha, Trabajador trabajador, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subTipo, HRInfinity hrInfinity)
        {
            // A new record comes from the factory only when none is passed in. The type and
            // subtype are written in either case, so an existing record is re-labelled and saved
            // as the same instance it is returned as.
            if (hrInfinity == null) hrInfinity = HRInfinityFactory.CreateHRInfinity(trabajador, ficha, tipoMedida, subTipo);
            hrInfinity.TipoMedida = tipoMedida;
            hrInfinity.SubtipoMedida = subTipo;
            RepositoryFactory.SaveOrUpdate(hrInfinity);
            return hrInfinity;
        }

        /// <summary>
        /// Records one day-and-hour variation through GenerarVariacion and returns the stored entity,
        /// found again like IntroducirVariacion does.
        /// </summary>
        public VariacionDiaYHora IntroducirVariacionDiaHora(int trabajadorId, int anyo, int mes, TipoDiaYHoraEnum tipo, IList<DiaVariacionDto> dias, int numeroFicha)
        {
            // Fecha takes the current time, and ActualizarDescripcion fills Descripcion from the
            // DTO's data; the later lookup matches on that text.
            var variacionDto = new VariacionDiaYHoraDto { Anyo = anyo, Mes = mes, Tipo = tipo, Fecha = DateTime.Now, Dias = dias };
            variacionDto.ActualizarDescripcion();
            GenerarVariacion(trabajadorId, new List<VariacionBaseDto> { variacionDto }, numeroFicha);
            // The variation is found by type, month, year and description, and the one with the
            // largest Id is returned; null when nothing matches.
            return RepositoryFactory.GetAll<VariacionDiaYHora>()
                .Where(v => v.Tipo == tipo && v.Mes == mes && v.Anyo == anyo && v.Descripcion == variacionDto.Descripcion)
                .OrderByDescending(v => v.Id).FirstOrDefault();
        }

        /// <summary>
        /// The IT periods of an INSS company file (FIE) that are not yet recorded as a variation of
        /// a worker with that NAF, or that bring an alta the recorded one lacks; forzarProceso lists
        /// them all.
        /// </summary>
        public IList<VariacionPeriodoITListadoDto> GetVariacionesFromDatosFicheroINSS(FicheroINSSEmpresaDto datosFichero, bool forzarProceso = false)
        {
            var result = new List<VariacionPeriodoITListadoDto>();
            // A company with no worker list is treated as empty, and each IT period of each worker
            // yields one listing entry.
            foreach (var empresa in datosFichero.DatosINSSEmpresa)
            {
                foreach (var trabajador in empresa.DatosTrabajadores ?? new List<DatosTrabajadorDto>())
                {
                    foreach (var it in trabajador.DatosIncapacidadesTemporales)
                    {
                        // The file's IT segment is copied field by field into the 20240611 DTO,
                        // which builds the listing entry and is used for the duplicate check
                        // below.
                        var datos = new DatosIncapacidadTemporal_20240611Dto
                        {
                            CabeceraSegmento = it.CabeceraSegmento, EntidadResponsable = it.EntidadResponsable, FechaBajaIT = it.FechaBajaIT,
                            IndicadorRecaida = it.IndicadorRecaida, FechaProcesoInicial = it.FechaProcesoInicial, FechaProcesoAnterior = it.FechaProcesoAnterior,
                            DiasAcumulados = it.DiasAcumulados, FechaProcesoITInexistente = it.FechaProcesoITInexistente, CausaITProcesoInexistente = it.CausaITProcesoInexistente,
                            Contingencia = it.Contingencia, IndicadorCarencia = it.IndicadorCarencia, TipoProceso = it.TipoProceso, DuracionEstimada = it.DuracionEstimada,
                            FechaFinPagoDelegado = it.FechaFinPagoDelegado, CausaFinPagoDelegado = it.CausaFinPagoDelegado, FechaFinIT = it.FechaFinIT, CausaFinIT = it.CausaFinIT,
                            ParteBajaAnulado = it.ParteBajaAnulado, ModalidadPago = it.ModalidadPago, Reservado = it.Reservado
                        };
                        var listado = datos.CrearVariacionITListado20240611(empresa, trabajador);
                        // An entry is kept unless a stored IT variation of a worker with the same
                        // NAF has the same baja date and, when the file gives an end date, that
                        // same alta. For example, a stored period with no alta and a file period
                        // with the same baja but an alta are listed, so the alta can be added. A
                        // file period with no end matches any stored one with its baja and is
                        // skipped.
                        if (forzarProceso || !RepositoryFactory.GetAll<Trabajador>().Where(t => t.NAF == listado.NAF).SelectMany(t => t.Fichas)
                                .SelectMany(f => f.Variaciones).OfType<VariacionPeriodoIT>().Any(v => v.FechaBaja == datos.FechaBajaIT && (datos.FechaFinIT == null || v.FechaAlta == datos.FechaFinIT)))
                            result.Add(listado);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Records each chosen IT period of an INSS file as a variation of the last ficha of the
        /// worker with its NAF; periods of unknown workers are skipped. A period already recorded
        /// takes the file's alta, on the variation and on the copies the payslips carried into the
        /// months after it or a duplicated record took, on any of the worker's records; a copy in
        /// a month after the alta's is removed from its record, as the payslip of the month before
        /// removes it (AddVariacionITMesSiguiente), and so is a copy on a record that starts after
        /// the alta. A last ficha that holds no copy and starts by the alta (the worker screen's
        /// duplicate carries none) is given the period as a new one is, dated on the month the
        /// ficha starts where that is after the leave's, as its payslips read their own month's.
        /// Every earlier ficha that the period overlaps and that holds no copy of it (a new period's
        /// first, a change of conditions made during the leave) is given the period too, dated on the
        /// later of the leave's month and the month the ficha starts, and the last ficha takes its
        /// copy as above: GenerarVariacion, which stores the last ficha's, refuses a ficha that ends
        /// before the alta (so the earlier ones' are added here) or starts after it (so the last one
        /// then takes none).
        /// </summary>
        public void AgregarIncidenciasFicherosINSS(List<VariacionPeriodoITListadoDto> list)
        {
            foreach (var item in list)
            {
                // The first worker with the NAF is used, and of their fichas the one with the
                // highest Numero. A worker with no fichas is skipped like an unknown one.
                var trabajador = RepositoryFactory.GetAll<Trabajador>().FirstOrDefault(t => t.NAF == item.NAF);
                var ficha = trabajador == null ? null : trabajador.Fichas.OrderByDescending(f => f.Numero).FirstOrDefault();
                if (ficha == null) continue;
                var datos = item.DatosIncapacidadTemporal;
                // Copies are matched on the baja date alone across all of the worker's fichas, and
                // each is paired with its ficha so the removal below knows the owner. ToList takes
                // a snapshot, so RemoveVariacion can change a ficha's collection while the loop
                // runs over it.
                var guardadas = trabajador.Fichas.SelectMany(f => f.Variaciones.OfType<VariacionPeriodoIT>().Where(v => v.FechaBaja == datos.FechaBajaIT)
                    .Select(v => new { Ficha = f, Variacion = v })).ToList();
                if (guardadas.Count > 0)
                {
                    foreach (var guardada in guardadas)
                    {
                        guardada.Variacion.FechaAlta = datos.FechaFinIT;
                        guardada.Variacion.ActualizarDescripcion();
                        // For example, a copy dated in month 5 of a leave whose alta falls in
                        // month 4 is before day 1 of month 5 and is removed. A null FechaFinIT
                        // compares false with both dates, so an open leave removes no copy.
                        if (datos.FechaFinIT < new DateTime(guardada.Variacion.Anyo, guardada.Variacion.Mes, 1) || datos.FechaFinIT < guardada.Ficha.FechaInicio)
                            guardada.Ficha.RemoveVariacion(guardada.Variacion);
                    }
                    // Saved once for the whole worker after every copy has been updated.
                    RepositoryFactory.SaveOrUpdate(trabajador);
                }
                // Without an alta the leave is checked as running to DateTime.MaxValue, so every
                // earlier ficha active from the baja on qualifies unless it already holds a copy.
                var anteriores = trabajador.Fichas.Where(f => f != ficha && f.EstaActiva(datos.FechaBajaIT, datos.FechaFinIT ?? DateTime.MaxValue)
                    && !guardadas.Any(g => g.Ficha == f)).ToList();
                // One DTO serves every ficha given the period. Only Anyo and Mes are rewritten
                // before each use, and Recaida is true only for the file value "S".
                var variacionDto = new VariacionPeriodoITDto
                {
                    Anyo = datos.FechaBajaIT.Year,
                    Mes = datos.FechaBajaIT.Month,
                    Tipo = datos.GetTipoSituacionPeriodo(),
                    FechaBaja = datos.FechaBajaIT,
                    FechaAlta = datos.FechaFinIT,
                    FechaBajaInicial = datos.FechaProcesoInicial,
                    Recaida = datos.IndicadorRecaida == "S",
                    ParteAccidente = new DatosParteAccidenteDto()
                };
                foreach (var anterior in anteriores)
                {
                    // For example, a baja in month 3 and a ficha starting in month 5 give Mes 5. A
                    // null FechaInicio compares false, so the baja's month is taken and Value is
                    // never read.
                    var desde = anterior.FechaInicio > datos.FechaBajaIT ? anterior.FechaInicio.Value : datos.FechaBajaIT;
                    variacionDto.Anyo = desde.Year;
                    variacionDto.Mes = desde.Month;
                    anterior.AddVariacion(VariacionesBinder.GetVariacionFromDto(variacionDto));
                }
                // The worker is saved only when some earlier ficha was given the period.
                if (anteriores.Count > 0)
                    RepositoryFactory.SaveOrUpdate(trabajador);
                // A worker with stored copies skips the last ficha when it already holds one, or
                // when the alta falls before it starts. A worker with no copies always reaches
                // GenerarVariacion.
                if (guardadas.Count > 0 && (guardadas.Any(g => g.Ficha == ficha) || datos.FechaFinIT < ficha.FechaInicio))
                    continue;
                // The month moves to the ficha's start only when the period already exists
                // elsewhere. For example, a baja in month 3 on a last ficha starting in month 4
                // gives month 4 if earlier fichas took the period, but month 3 if this is its
                // first recording.
                var mes = (guardadas.Count > 0 || anteriores.Count > 0) && ficha.FechaInicio > datos.FechaBajaIT ? ficha.FechaInicio.Value : datos.FechaBajaIT;
                variacionDto.Anyo = mes.Year;
                variacionDto.Mes = mes.Month;
                // The last ficha is chosen by its Numero, and GenerarVariacion stores the
                // variation there.
                GenerarVariacion(trabajador.Id, new List<VariacionBaseDto> { variacionDto }, ficha.Numero);
            }
        }
    }
}
