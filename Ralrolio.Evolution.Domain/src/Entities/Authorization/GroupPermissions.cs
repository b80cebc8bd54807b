/*
 * Permission groups are declared as plain members with no explicit values, so each member's number
 * is its position in the list.
 */
namespace Ralrolio.Evolution.Domain.Entities.Authorization
{
    /// <summary>
    /// The group of screens a permission belongs to.
    /// </summary>
    public enum GroupPermissions
    {
        /// <summary>
        /// GestionEmpresasLaboral is 0 and each later member is one more, ending with
        /// CertGeneracion at 25. Inserting or reordering a member therefore changes the number of
        /// every member after it.
        /// </summary>
        GestionEmpresasLaboral,
        GestionTrabajadoresLaboral,
        GestionTercerosLaboral,
        GestionConvenios,
        GestionProcesosLaboral,
        GestionAtrasosYBonusLaboral,
        GestionBonusLaboral,
        GestionAnticiposLaboral,
        GestionSegurosSocialesLaboral,
        GestionDocumentacionLaboral,
        GestionConfiguracionYConceptosLaboral,
        GestionEnvioNominasLaboral,
        GestionFacturacionAutomaticaLaboral,
        GestionCeseEnDropboxLaboral,
        GestionConsultasLaboral,
        GestionListadosLaboral,
        GestionCalculosLaboral,
        GestionInformesLaboral,
        GestionFormulasPersonalizablesLaboral,
        Globales,
        PorcentajesCotizacion,
        Preferencias,
        VideoTutoriales,
        ModelosTA,
        PlanPension,
        CertGeneracion
    }
}
