namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Modalidad de pago de IT
    /// </summary>
    public enum ModalidadPagoEnum
    {
        /// <summary>
        /// 1-Pago directo
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("1")]
        [System.ComponentModel.Description("Pago directo")]
        PagoDirecto,

        /// <summary>
        /// 2.Pago delegado
        /// </summary>
        [System.ComponentModel.Description("Pago delegado")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("2")]
        PagoDelegado   
    }
}
