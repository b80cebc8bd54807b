namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Utilizado para el campo origenResolucionIP
    /// </summary>
    public enum OrigenResolucionIPEnum
    {
        /// <summary>
        /// 1-A instancia de parte (trabajador)
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("1")]
        [System.ComponentModel.Description("A instancia de parte(trabajador)")]
        AInstanciaParteTrabajador,

        /// <summary>
        /// 2-A propuesta del Serv. Público de Salud
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("2")]
        [System.ComponentModel.Description("A propuesta del Serv. Público de Salud")]
        APropuestaServicioPublicoSalud,

        /// <summary>
        /// 3-A propuesta del INSS
        /// </summary>
        [System.ComponentModel.Description("A propuesta del INSS")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("3")]
        APropuestaINSS,

        /// <summary>
        /// 4-Inspección de Trabajo
        /// </summary>
        [System.ComponentModel.Description("Inspección de Trabajo")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("4")]
        InspeccionTrabajo,

        /// <summary>
        /// 5-A propuesta de la Mutua
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("5")]
        [System.ComponentModel.Description("A propuesta de la Mutua")]
        APropuestaMutua,

        /// <summary>
        /// 6-Empresa colaboradora
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("6")]
        [System.ComponentModel.Description("Empresa colaboradora")]
        EmpresaColaboradora,

        /// <summary>
        /// 7-Resolución judicial
        /// </summary>
        [System.ComponentModel.Description("Resolución judicial")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("7")]
        SentenciaJuridica
    }
}
