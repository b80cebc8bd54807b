/*
 * Seeds the Laboral module's database in stages through the IDatabaseSeeder contract. RequiredData
 * adds nothing. InstallData fills the master tables by running a long fixed list of populaters
 * against one context. UpdateData hands the context to RalrolioLaboralDatabaseSeederHelper.
 * TestOrDevelopmentData adds sample company data and then runs an updater over it. Each stage
 * works only on the context its caller passes in.
 */
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Seeders;

public class RalrolioLaboralDatabaseSeeder : IDatabaseSeeder
{
    private string Prefijo = "Laboral_";

    /// <summary>
    /// Set to true at the start of InstallData and never reset inside this class, so once an
    /// install has run on an instance it stays true.
    /// </summary>
    private bool EsInstall { get; set; }

    /// <summary>
    /// Fixed value given through the IDatabaseSeeder contract; how seeders are ranked by it is up
    /// to the caller.
    /// </summary>
    public int Order => 1;

    /// <summary>
    /// The body is empty, so this seeder writes nothing at this stage and its rows come only from
    /// the other three methods.
    /// </summary>
    public void RequiredData<TContext>(TContext context) where TContext : DbContext
    {
    }

    public void InstallData<TContext>(TContext context) where TContext : DbContext
    {
        // Raised before any populater runs, so the flag is already true even if a populater below
        // throws.
        this.EsInstall = true;
            // Populaters run one at a time in this listed order on the same context, so each one
            // sees whatever the entries above it have written; moving an entry changes what
            // already exists when each later populater runs.
            new PorcentajeIRPFPopulater().Populate(context);
            // Each populater class is called through either Populate or
            // PopulateWithAssociateObject; keep the call a class already uses when moving it or
            // adding new entries.
            new MinoracionDiscapacitadosPopulater().PopulateWithAssociateObject(context);
            new LineaPorcentajeIRPFPopulater().PopulateWithAssociateObject(context);
            new RegimenesPopulaters().Populate(context);
            new MutuasAccidentesPopulater().Populate(context);
            new ZonaPescaPopulater().Populate(context);
            new ModalidadPescaPopulate().Populate(context);
            new ZonaMaritimaPopulater().PopulateWithAssociateObject(context);
            new ConceptosCRAPopulater().Populate(context);
            new GrupoCNOPopulater().Populate(context);
            new CNOPopulater().Populate(context);
            new OcupacionesPopulater().Populate(context);
            new ConceptosSalarialesPopulater().Populate(context);
            new ConceptosPagasGarantiasPopulater().Populate(context);
            new ContratoPopulater().Populate(context);
            new TiposAnotacionesPopulater().Populate(context);
            new TipoDomicilioPopulater().Populate(context);
            new ModalidadPrevencionRiesgosLaboralesPopulater().Populate(context);
            new TipoCondicionCalculoEmpresaPopulater().Populate(context);
            new TipoCondicionCalculoTrabajadorPopulater().Populate(context);
            new PeriodoPresentacionIrpfPopulater().Populate(context);
            new FormatoPresentacionIrpfPopulater().Populate(context);
            new AgenciaTributariaPresentacionIrpfPopulater().Populate(context);
            new TipoEmpresarioPopulater().Populate(context);
            new FormaPagoPopulater().Populate(context);
            new BonificacionPopulater().Populate(context);
            new BonificacionLineaPopulater().Populate(context);
            new BonificacionTipoPopulater().Populate(context);
            new ColectivoIncentivadoPopulater().Populate(context);
            new SituacionAplicacionPopulater().Populate(context);
            new ConvenioSeguridadSocialPopulater().Populate(context);
            new TipoDocumentoNifPopulater().Populate(context);
            new TipoCausaBajaCendarPopulater().Populate(context);
            new TipoCausaBajaCertEmpresaPopulater().Populate(context);
            new TiposRelacionLaboralCaracterEspecialPopulater().Populate(context);
            new TipoSituacionExclusionSocialPopulater().Populate(context);
            new TipoMujerReincorporadaPopulater().Populate(context);
            new TipoCausaCambioPuestoTrabajoPopulater().Populate(context);
            new TipoTrabajadoresExtrangerosContingentesPopulater().Populate(context);
            new TipoTrabajadorExcedenteSectorIndustrialPopulater().Populate(context);
            new TipoRelacionParentescoEmpresarioPopulater().Populate(context);
            new TipoReduccionJornadaPopulater().Populate(context);
            new TipoContrato540Populater().Populate(context);
            new TipoSubcontratacionPopulater().Populate(context);
            new TipoCotizacionTrabajadorPopulater().Populate(context);
            new BonificacionImportePopulater().Populate(context);
            new ClavePercepcionIrpfPopulater().Populate(context);
            new SubClavePercepcionIrpfPopulater().Populate(context);
            new TipoEnvioAutorizadoSistemaRedPopulater().Populate(context);
            new TipoEnvioAutorizadoSistemaSiltraPopulater().Populate(context);
            new TipoAtrasosPopulater().Populate(context);
            new LugarAccidentePopulater().Populate(context);
            new TipoTrabajoPopulater().Populate(context);
            new ActividadFisicaPopulater().Populate(context);
            new AgenteMaterialPopulater().Populate(context);
            new DesviacionPopulater().Populate(context);
            new ComoSeHaLesionadoPopulater().Populate(context);
            new LesionPopulater().Populate(context);
            new ParteDelCuerpoPopulater().Populate(context);
            new TipoActuacionPopulater().Populate(context);
            new TipoTrabajadoresExcluidosCotizacionDesempleoPopulater().Populate(context);
            new TitulacionAcademicaPopulater().Populate(context);
            // From here to the end every call uses PopulateWithAssociateObject, and these
            // Cotizacion, GrupoTarifa, Limite and PorcentajeOcupacion populaters all run after the
            // plain populaters above.
            new CotizacionFormacionPopulater().PopulateWithAssociateObject(context);
            new CotizacionRegimenGeneralPopulater().PopulateWithAssociateObject(context);
            new CommonCotizacionPopulater().PopulateWithAssociateObject(context);
            new CotizacionRegimenAgrarioPopulater().PopulateWithAssociateObject(context);
            new CotizacionRegimenMarPopulater().PopulateWithAssociateObject(context);
            new GrupoTarifaPopulater().PopulateWithAssociateObject(context);
            new GrupoTarifaRegimenArtistasPopulater().PopulateWithAssociateObject(context);
            new GrupoTarifaRegimenEmpleadosHogarPopulater().PopulateWithAssociateObject(context);
            new GrupoTarifaRegimenMarPopulater().PopulateWithAssociateObject(context);
            new LimiteGrupoTarifaPopulater().PopulateWithAssociateObject(context);
            new LimiteRegimenArtistasPopulater().PopulateWithAssociateObject(context);
            new LimiteRegimenEmpleadosHogarPopulater().PopulateWithAssociateObject(context);
            new ZonaGrupoRegimenMarPopulater().PopulateWithAssociateObject(context);
            new LimiteGrupoRegimenMarPopulater().PopulateWithAssociateObject(context);
            // No exception is caught in this method, so a failing populater stops the install and
            // the populaters after it do not run.
            new PorcentajeOcupacionPopulater().PopulateWithAssociateObject(context);
    }

    public void UpdateData<TContext>(TContext context) where TContext : DbContext
    {
        // A new helper is created on each call and given the same context, so no helper state
        // carries over between updates.
        var serviciosPopulater = new RalrolioLaboralDatabaseSeederHelper();

        serviciosPopulater.UpdateData(context);
    }


    /// <summary>
    /// Runs only the sample company populater and one updater, in that order, on the context passed
    /// in.
    /// </summary>
    public void TestOrDevelopmentData<TContext>(TContext context) where TContext : DbContext
    {
        // Must stay ahead of the updater below, which needs the sample agreement this populater
        // creates.
        new Populaters.DevelopmentData.EmpresaLaboralPopulater().Populate(context); 
        // The sample agreement is made after the update that gives every agreement the general
        // concepts (salary base, seniority...), so it gets them here.
        new Updaters.ConceptosSalarialesGeneralesConvenioUpdater().Update(context);
    }
}
