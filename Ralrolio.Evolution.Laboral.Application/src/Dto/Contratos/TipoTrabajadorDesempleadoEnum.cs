namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Enumerado para las cosas que se pueden recibir via Dto.
    /// </summary>
    public enum TipoTrabajadorDesempleadoEnum
    {
        /// <summary>
        /// No tener experiencia laboral o estar
        /// ésta era inferior a tres meses. 
        /// </summary>
        NoTenerExperienciaLaboralOEstaEsInferior3Meses = 8,

        /// <summary>
        /// Proceder de ““Sectores Prioritarios de Actividad
        /// Aprobados por el Servicio ““Público de Empleo
        /// Estatal”” según normativa reglamentaria.
        /// </summary>
        ProcederDeOtroSectorActividadQueDetermineReglamentariamente = 9,

        /// <summary>
        /// Haber estado inscrito de forma ininterrumpida en la
        /// Oficina de Empleo al menos durante doce meses
        /// durante los dieciocho meses anteriores a la
        /// contratación.
        /// </summary>
        DesempleadoInscritoIninterrumpidamenteOficinaEmpleoAlMenos12MesesDurante18MesesAntesContratacion = 10,

        /// <summary>
        /// Ser menor de 30 años. 
        /// </summary>
        Menor30Anyos = 11,

        /// <summary>
        /// Haber estado inscritos como desempleados al menos 12
        /// meses en los dieciocho meses anteriores a la fecha
        /// de la contratación. 
        /// </summary>
        InscritoComoDesempleadoAlMenos12MesesEn18MesesAnteriores = 12,

        /// <summary>
        /// Ser beneficiario del programa de recualificación
        /// profesional. 
        /// </summary>
        SerBeneficiarioProgramaRecualificacion = 13,

        /// <summary>
        /// Carecer de título oficial de enseñanza obligatoria o
        /// de título de formación profesional o de certificado
        /// de profesionalidad. 
        /// </summary>
        CarecerDeTituloOficialEnsenyanzaObligatoriaOTíiuloFormacionProfesionalOCertificadoProfesionalidad = 16,

        /// <summary>
        /// Persona beneficiaria del Sistema Nacional de
        /// Garantía Juvenil.
        /// </summary>
        PersonaBeneficiariaDelSistemaNacionalGarantiaJuvenil = 17,

        /// <summary>
        /// 98 = Mujeres y hombres menores de 35 años que
        /// tengan reconocido un grado de discapacidad igual o
        /// superior al 33 por ciento.
        /// </summary>
        Menor35AnyosConDiscapacidadIgualSuperior33 = 98
    }
}
