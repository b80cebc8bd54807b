namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Colectivo por el que el contrato tiene reducción de cuotas; su número es el código que se
    /// comunica en el contrato.
    /// </summary>
    public enum TipoColectivoReduccionCuotasEnum
    {
        SectoresProfesionalesEmpleo,

        SectoresProfesionalesEmpleoEmpresasInclusion,

        PrivacionLibertadReinsercionSocial,

        PrivacionLibertadReinsercionSocialPES,

        GarantiaJuvenil
    }
}
