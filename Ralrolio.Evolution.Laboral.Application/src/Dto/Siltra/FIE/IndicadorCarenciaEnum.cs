namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Enumeración de los indicadores del campo indicadorCarenciaINSS
    /// </summary>
    public enum IndicadorCarenciaEnum
    {
        /// <summary>
        /// "S
        ///     Se acredita carencia"
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("S")]
        [System.ComponentModel.Description("Se acredita carencia")]
        SeAcreditaCarencia,

        /// <summary>
        /// "N
        ///     No se acredita carencia"
        /// </summary>
        [System.ComponentModel.Description("No se acredita carencia")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("N")]
        NoSeAcreditaCarencia,

        /// <summary>
        /// "<P>Consulta la Dir. Prov. del INSS
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("P")]
        [System.ComponentModel.Description("Consulta la Dir. Prov. del INSS")]
        ConsultaDireccionProvincialINSS
    }
}
