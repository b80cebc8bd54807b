/*
 * Runs this module's reference-data updaters against one database context in a fixed order,
 * handing each step to a shared seeder helper. UpdateData reads the module's applied-updater
 * history once and creates one helper. It then makes one EjecutarUpdater call per updater type,
 * passing the same prefix, history snapshot and context every time. For most entries it also
 * builds a new instance of the updater only to read its UltimaActualizacion value and format it as
 * text; six entries pass string.Empty instead. Nothing is caught here, so the first exception ends
 * the method and the entries after it do not run.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Infraestructure.Data.Seeders;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Seeders
{
    /// <summary>
    /// Lists, in a fixed order, the reference-data updaters for this module and hands each one to
    /// the shared seeder helper along with the stored history of updaters already applied.
    /// </summary>
    public class RalrolioLaboralDatabaseSeederHelper
    {
        #region Propiedades y atributos
        /// <summary>
        /// Prefix that both filters the history rows read in UpdateData and is passed to every
        /// EjecutarUpdater call. Changing it changes which existing history rows are seen as
        /// belonging to this module.
        /// </summary>
        private string Prefijo = "Laboral_";
        #endregion

        #region Métodos y funciones
        /// <summary>
        /// Expects a context that maps HistoricoUpdater. One helper instance and one history list
        /// are shared by every call below. If any call throws, the ones after it in this method do
        /// not run.
        /// </summary>
        public void UpdateData(DbContext context)
        {
            // The history is read once, before any updater runs, and only rows whose Updater value
            // starts with the prefix are kept. Rows written during this call are not in this list,
            // so every later call in this method sees the same snapshot.
            IList<HistoricoUpdater> historicoUpdater = context.Set<HistoricoUpdater>().Where(h => h.Updater.StartsWith(Prefijo)).ToList();
            // A single helper serves every call, so any state it keeps between calls carries over
            // from one updater to the next in this order.
            RalrolioDatabaseSeederHelper laboralSeeder = new RalrolioDatabaseSeederHelper();

            // Calls run top to bottom in the order written. Moving a line changes which updaters
            // have already touched the context when the next one starts, so keep new entries in
            // dependency order. Each call gets the prefix, the history snapshot and the same
            // context as the others.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LiteralesUpdater), new LiteralesUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // C# evaluates arguments left to right, so the typeof value is taken first. Then a new
            // instance is constructed and its UltimaActualizacion is read and formatted, and only
            // after that does EjecutarUpdater run. A constructor or property getter that throws
            // therefore stops the method without EjecutarUpdater ever being called for this entry.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoRelacionLaboralCaracterEspecialUpdater), new TipoRelacionLaboralCaracterEspecialUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // This updater and the others given string.Empty receive no timestamp text, and no
            // instance of them is created here. Check how EjecutarUpdater treats an empty value
            // before giving one of them a timestamp or taking one away.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosPagasGarantiasUpdater), string.Empty);
            // Second of the six entries in this method that pass string.Empty. As with
            // ConceptosPagasGarantiasUpdater just above, this class is named only through typeof
            // and is never constructed here.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoDocumentoNifUpdater), string.Empty);
            // In this custom format, dd and MM pad day and month to two digits, mm and ss do the
            // same for minutes and seconds, and hh writes the hour on a 12-hour clock with no
            // AM/PM marker. For example, a time of 14:07:09 is written as 02:07:09.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosSalarialesCalculadosUpdater), new ConceptosSalarialesCalculadosUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // In a .NET custom format string, the / and : characters are replaced by the current
            // culture's date and time separators. The exact text passed here therefore depends on
            // the culture of the thread that runs this method, not only on the stored value.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoTrabajadoresExcluidosCotizacionDesempleoUpdater), new TipoTrabajadoresExcluidosCotizacionDesempleoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Third string.Empty entry. It sits between two timestamped entries, and the empty
            // value changes only the last argument, not its place in the run order.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoTrabajadoresExtrangerosContingentesUpdater), string.Empty);
            // Fourth string.Empty entry; like the others it still receives the same prefix,
            // history snapshot and context.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(MutuaAccidenteUpdater), string.Empty);
            // The instance built here is used only to read UltimaActualizacion and is not kept;
            // the value handed to EjecutarUpdater as the updater is the Type, not this object.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ContratosUpdater), new ContratosUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Every timestamped entry repeats one pattern: the class in typeof and the class in
            // new must be the same. Nothing in this method checks that they match, so a mismatch
            // would pair one updater's type with another's timestamp.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LayoutsUpdater), new LayoutsUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(FicheroBasesTrabajadorEnviadoUpdater), new FicheroBasesTrabajadorEnviadoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Fifth string.Empty entry. It runs right after FicheroBasesTrabajadorEnviadoUpdater
            // and well before CalendarioUpdater and FestivoUpdater further down.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(DatosCalendariosNewPhilosophyUpdater), string.Empty);
            // ConceptosCRAEnConceptosSalarialesUpdater runs first, and its Aux counterpart on the
            // next line runs second.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosCRAEnConceptosSalarialesUpdater), new ConceptosCRAEnConceptosSalarialesUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosCRAEnConceptosSalarialesAuxUpdater), new ConceptosCRAEnConceptosSalarialesAuxUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoSituacionExclusionSocialUpdater), new TipoSituacionExclusionSocialUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // PorcentajeIRPF2016Updater runs here, long before the PorcentajeIRPF removal and
            // creation entries further down, so those later entries start after this call has
            // returned.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PorcentajeIRPF2016Updater), new PorcentajeIRPF2016Updater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Sixth and last string.Empty entry. Every entry below this one passes a formatted
            // timestamp built from its own new instance.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CodigosCNAEUpdater), string.Empty);
            // From here the list continues with timestamped entries only, each still using the
            // same snapshot read at the top of the method.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(Actualizacion2017Updater), new Actualizacion2017Updater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(SituacionAplicacionUpdater), new SituacionAplicacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // BonificacionUpdater runs before BonificacionLineaUpdater and
            // BonificacionFijoMensualUpdater, so both of those start after this call has returned.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ColectivoIncentivadoUpdater), new ColectivoIncentivadoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(BonificacionUpdater), new BonificacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(BonificacionLineaUpdater), new BonificacionLineaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Last of the three Bonificacion entries; it runs after BonificacionLineaUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(BonificacionFijoMensualUpdater), new BonificacionFijoMensualUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // RegimenesUpdater comes before every Cotizacion, GrupoTarifa and Limite entry in this
            // method, so all of them run after this call has returned.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(RegimenesUpdater), new RegimenesUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ModalidadPescaUpdater and ZonaMaritimaUpdater both run before
            // ZonaGrupoRegimenMarUpdater, which appears much further down.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ModalidadPescaUpdater), new ModalidadPescaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ZonaMaritimaUpdater), new ZonaMaritimaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // GrupoCategoriaProfesionalArtistaUpdater runs directly before
            // CategoriaProfesionalArtistaUpdater, and both run before
            // GrupoTarifaRegimenArtistasUpdater and LimiteRegimenArtistasUpdater below.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(GrupoCategoriaProfesionalArtistaUpdater), new GrupoCategoriaProfesionalArtistaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CategoriaProfesionalArtistaUpdater), new CategoriaProfesionalArtistaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // This entry and the creation entries that follow it in this block are kept in
            // sequence. Moving one past another changes what data is present when each runs.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(EliminarBasesCotizacionUpdater), new EliminarBasesCotizacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // First creation entry after EliminarBasesCotizacionUpdater; the other four Cotizacion
            // entries follow it in the order listed.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CotizacionFormacionUpdater), new CotizacionFormacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CotizacionRegimenGeneralUpdater), new CotizacionRegimenGeneralUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // CommonCotizacionUpdater runs after CotizacionRegimenGeneralUpdater and before
            // CotizacionRegimenAgrarioUpdater and CotizacionRegimenMarUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CommonCotizacionUpdater), new CommonCotizacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CotizacionRegimenAgrarioUpdater), new CotizacionRegimenAgrarioUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Last Cotizacion entry; the GrupoTarifa block that follows starts only after this
            // call returns.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CotizacionRegimenMarUpdater), new CotizacionRegimenMarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Keep this entry ahead of GrupoTarifaUpdater and the regime-specific and limit
            // entries after it, so that each of them runs with this one already handled.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(EliminarGrupoTarifaUpdater), new EliminarGrupoTarifaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // First GrupoTarifa creation entry after the removal entry above; the three
            // regime-specific GrupoTarifa entries follow it.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(GrupoTarifaUpdater), new GrupoTarifaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(GrupoTarifaRegimenArtistasUpdater), new GrupoTarifaRegimenArtistasUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(GrupoTarifaRegimenEmpleadosHogarUpdater), new GrupoTarifaRegimenEmpleadosHogarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // GrupoTarifaRegimenMarUpdater runs before both ZonaGrupoRegimenMarUpdater and
            // LimiteGrupoRegimenMarUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(GrupoTarifaRegimenMarUpdater), new GrupoTarifaRegimenMarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The Limite entries begin here, after all four GrupoTarifa entries have been called.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LimiteGrupoTarifaUpdater), new LimiteGrupoTarifaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LimiteRegimenArtistasUpdater), new LimiteRegimenArtistasUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LimiteRegimenEmpleadosHogarUpdater), new LimiteRegimenEmpleadosHogarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ZonaGrupoRegimenMarUpdater runs between LimiteRegimenEmpleadosHogarUpdater and
            // LimiteGrupoRegimenMarUpdater, so it sits after every GrupoTarifa entry.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ZonaGrupoRegimenMarUpdater), new ZonaGrupoRegimenMarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LimiteGrupoRegimenMarUpdater), new LimiteGrupoRegimenMarUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The four CNAE entries from here on run back to back in the order listed.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(EliminarPorcentajeCNAEUpdater), new EliminarPorcentajeCNAEUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // CrearCodigoCNAEUpdater runs long after CodigosCNAEUpdater, which is higher up in the
            // list and was passed string.Empty.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CrearCodigoCNAEUpdater), new CrearCodigoCNAEUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LineaCodigoCNAEUpdater), new LineaCodigoCNAEUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Last of the four CNAE entries; EliminarPorcentajeOcupacionUpdater starts after it.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PorcentajeCNAEUpdater), new PorcentajeCNAEUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Keep this entry directly ahead of PorcentajeOcupacionUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(EliminarPorcentajeOcupacionUpdater), new EliminarPorcentajeOcupacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Runs directly after its removal entry and before the IRPF block.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PorcentajeOcupacionUpdater), new PorcentajeOcupacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The IRPF entries from here through LineaPorcentajeIRPFUpdater stay in this sequence.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(EliminarPorcentajeIRPFUpdater), new EliminarPorcentajeIRPFUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // PorcentajeIRPFUpdater follows its removal entry and comes before
            // MinoracionDiscapacitadosUpdater and LineaPorcentajeIRPFUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PorcentajeIRPFUpdater), new PorcentajeIRPFUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(MinoracionDiscapacitadosUpdater), new MinoracionDiscapacitadosUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Closes the IRPF sequence; CalendarioUpdater starts after it returns.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(LineaPorcentajeIRPFUpdater), new LineaPorcentajeIRPFUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // CalendarioUpdater runs directly before FestivoUpdater.
            // DatosCalendariosNewPhilosophyUpdater ran much earlier with string.Empty.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CalendarioUpdater), new CalendarioUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(FestivoUpdater), new FestivoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // PlantillaVariacionMasivaPorDefectoUpdater and ConvenioSeguridadSocialUpdater run
            // between the calendar entries and the Pais entry.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PlantillaVariacionMasivaPorDefectoUpdater), new PlantillaVariacionMasivaPorDefectoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConvenioSeguridadSocialUpdater is a separate type from ConvenioUpdater, which runs
            // much later, after the PostTraspaso entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConvenioSeguridadSocialUpdater), new ConvenioSeguridadSocialUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Pais, Provincia and Poblacion run in this order, one after another.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PaisUpdater), new PaisUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ProvinciaUpdater), new ProvinciaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Last of the three location entries; it runs after ProvinciaUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PoblacionUpdater), new PoblacionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The percepcion key entry runs before its subkey entry.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ClavePercepcionIrpfUpdater), new ClavePercepcionIrpfUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Runs directly after ClavePercepcionIrpfUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(SubClavePercepcionIrpfUpdater), new SubClavePercepcionIrpfUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoCausaBajaCendarsUpdater), new TipoCausaBajaCendarsUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The two TipoCausaBaja entries run one after the other, with
            // TipoCausaBajaCendarsUpdater first.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoCausaBajaCertEmpresaUpdater), new TipoCausaBajaCertEmpresaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoReduccionJornadaUpdater), new TipoReduccionJornadaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // DiasDescuentoPagaExtraUpdater runs well before PagaExtraCategoriaUpdater and
            // PagaExtraTrabajadorUpdater in the block after the PostTraspaso entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(DiasDescuentoPagaExtraUpdater), new DiasDescuentoPagaExtraUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(AtrasosUpdater), new AtrasosUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(BancoUpdater), new BancoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConceptosSalarialesMaestrosDuplicadoUpdater runs before both PostTraspaso entries
            // and before the ConceptosSalariales Id entries further down.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosSalarialesMaestrosDuplicadoUpdater), new ConceptosSalarialesMaestrosDuplicadoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoCondicionCalculoUpdater), new TipoCondicionCalculoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // TipoCondicionCalculoDuplicadoUpdater runs directly after
            // TipoCondicionCalculoUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoCondicionCalculoDuplicadoUpdater), new TipoCondicionCalculoDuplicadoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // The two PostTraspaso entries run one after the other, after every entry above them.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PostTraspasoUpdater), new PostTraspasoUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Second PostTraspaso entry; this class has no Updater suffix, but it is passed in the
            // same way as the others.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PostTraspasoNominasTramos), new PostTraspasoNominasTramos().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConceptosSalarialesGeneralesConvenioUpdater runs after both PostTraspaso entries and
            // before PagaExtraCategoriaUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosSalarialesGeneralesConvenioUpdater), new ConceptosSalarialesGeneralesConvenioUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // The pay-extra, salary-concept and CRA entries from here to
            // CorreccionConceptosVariacionesUpdater run in the order shown, after the PostTraspaso
            // entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PagaExtraCategoriaUpdater), new PagaExtraCategoriaUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConceptosSalarialesIdUpdater runs before ConceptosSalarialesCategoriasIdUpdater, and
            // both of them run between the two PagaExtra entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosSalarialesIdUpdater), new ConceptosSalarialesIdUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosSalarialesCategoriasIdUpdater), new ConceptosSalarialesCategoriasIdUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // PagaExtraTrabajadorUpdater runs after PagaExtraCategoriaUpdater and after both Id
            // entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PagaExtraTrabajadorUpdater), new PagaExtraTrabajadorUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosCRAUpdater), new ConceptosCRAUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Runs directly after ConceptosCRAUpdater; the class name is used here exactly as it
            // is declared.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosCRAUDietaspdater), new ConceptosCRAUDietaspdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ActualizarFechasNominasUpdater), new ActualizarFechasNominasUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(DatosAntiguedadUpdater), new DatosAntiguedadUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConvenioUpdater runs after ConceptosSalarialesGeneralesConvenioUpdater and before
            // CorreccionConceptosVariacionesUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConvenioUpdater), new ConvenioUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CorreccionConceptosVariacionesUpdater), new CorreccionConceptosVariacionesUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // ImporteProrrataUpdater stands alone between blank lines and runs right after
            // CorreccionConceptosVariacionesUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ImporteProrrataUpdater), new ImporteProrrataUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(SueldoesUpdater), new SueldoesUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // UserPermissionsUpdater runs after SueldoesUpdater and before ConceptosMEIUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(UserPermissionsUpdater), new UserPermissionsUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptosMEIUpdater), new ConceptosMEIUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // The two AcumuladoIRPF entries run in this order.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(AcumuladoIRPFUpdater), new AcumuladoIRPFUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Runs directly after AcumuladoIRPFUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(AcumuladoIRPF2Updater), new AcumuladoIRPF2Updater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // ConceptoCRAUpdater is a different type from ConceptosCRAUpdater higher up; both are
            // called, and that one comes first.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ConceptoCRAUpdater), new ConceptoCRAUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TipoDomicilioUpdater), new TipoDomicilioUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // FPHIBUpdater runs after TipoDomicilioUpdater and before
            // ParametrizacionClockInUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(FPHIBUpdater), new FPHIBUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // ParametrizacionClockInUpdater stands alone and runs before HRInfinityUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(ParametrizacionClockInUpdater), new ParametrizacionClockInUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // HRInfinityUpdater runs before TraduccionCodigosHRUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(HRInfinityUpdater), new HRInfinityUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Runs directly after HRInfinityUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(TraduccionCodigosHRUpdater), new TraduccionCodigosHRUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // PlanPensionUpdater runs after both HR entries.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(PlanPensionUpdater), new PlanPensionUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // DietasKilometrajeUpdater runs after PlanPensionUpdater and before
            // DepartamentosAsociadosUpdater.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(DietasKilometrajeUpdater), new DietasKilometrajeUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));

            // No type appears twice in this list. A new entry appended here, before
            // CentroCosteUpdater, would run second to last.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(DepartamentosAsociadosUpdater), new DepartamentosAsociadosUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
            // Last in the list, so it runs after every other updater in this call.
            laboralSeeder.EjecutarUpdater(Prefijo, historicoUpdater, context, typeof(CentroCosteUpdater), new CentroCosteUpdater().UltimaActualizacion.ToString("dd/MM/yyyy hh:mm:ss"));
        }
        #endregion
    }
}
