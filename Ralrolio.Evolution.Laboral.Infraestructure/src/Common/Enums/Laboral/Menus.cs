namespace Ralrolio.Evolution.Laboral.Infraestructure.Common.Enums.Laboral
{
    /// <summary>
    /// The labour menu's submenus that are found by their Action (the value's name).
    /// </summary>
    public enum Menus
    {
        Empresas,
        FundacionesAportacion,
        DocumentacionAdicional,
        ImpresosTrabajadores,
        AFI,
        FDI,
        FIE,
        CRA,
        ComplementariasBases,
        CotizacionesSiltra,
        Contratosdetrabajo,
        CertificadosEmpresa,
        FLC,
        FPH,
        MenuAportacionPlanPension,
        FicheroBases,
        DocumentosBorrador,
        DocumentosConsolidados,
        SolicitudesyLecturas,
        OtrasOpciones
    }
}
