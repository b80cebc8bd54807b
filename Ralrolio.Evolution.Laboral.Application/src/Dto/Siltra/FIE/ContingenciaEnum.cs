namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Enumerado para le campo motivo ITCCAT de los mensajes ITCCALTA/ITCCBAJ.
    /// </summary>
    public enum ContingenciaEnum
    {
        /// <summary>
        /// 1-Enfermedad común
        /// </summary>
        [System.ComponentModel.Description("Enfermedad común")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("1")]
        EnfermedadComun,

        /// <summary>
        /// 2-Accidente no laboral
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("2")]
        [System.ComponentModel.Description("Accidente no laboral")]
        AccidenteNoLaboral,

        /// <summary>
        /// 3-Accidente de trabajao
        /// </summary>
        [System.ComponentModel.Description("Accidente de trabajao")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("3")]
        AccidenteTrabajo,

        /// <summary>
        /// 4-Enfermedad profesional
        /// </summary>
        [Core.Infraestructure.Utils.DataAnnotations.Value("4")]
        [System.ComponentModel.Description("Enfermedad profesional")]
        EnfermedadProfesional,

        /// <summary>
        /// 5-Periodo de observación
        /// </summary>
        [System.ComponentModel.Description("Periodo de observación")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("5")]
        PeriodoObservacion,

        /// <summary>
        /// En blanco: contingencia no informada
        /// </summary>
        [System.ComponentModel.Description("No informada")]
        [Core.Infraestructure.Utils.DataAnnotations.Value("")]
        NULL
    }
}
