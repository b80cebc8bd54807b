namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Tipo de comunicación de un contrato al Servicio Público de Empleo (Contrat@): de él dependen
    /// el fichero XML que se genera y los documentos que se imprimen.
    /// </summary>
    public enum TipoComunicacionContratoEnum
    {
        NoDefinido,

        /// <summary>
        /// Contrato inicial sin bonificación.
        /// </summary>
        InicioBase,

        /// <summary>
        /// Contrato inicial bonificado.
        /// </summary>
        InicioBonificado,

        /// <summary>
        /// Contrato (modelo 140).
        /// </summary>
        ContratoModelo140,

        /// <summary>
        /// Comunicación del contenido del contrato (modelo 141).
        /// </summary>
        ComunicacionModelo141,

        Contrato,

        /// <summary>
        /// Contrato de aprendices en formación profesional dual.
        /// </summary>
        AprendicesFPDual,

        /// <summary>
        /// Transformación en indefinido.
        /// </summary>
        Transformacion,

        /// <summary>
        /// Llamamiento de un fijo discontinuo.
        /// </summary>
        Llamamiento,

        /// <summary>
        /// Copia básica del contrato.
        /// </summary>
        CopiaBasica,

        /// <summary>
        /// Pacto de horas complementarias.
        /// </summary>
        HorasComplementarias,

        Prorroga,

        Alta,

        AltaBonificable,

        Baja,

        /// <summary>
        /// Envío telemático de la comunicación.
        /// </summary>
        EnvioTelematico,
        /// <summary>
        /// Further kinds the contract services and helpers name; spelling variants stand for the
        /// same value.
        /// </summary>
        Precontrato,
        PreContrato,
        Precontratacion,
        PrecontratoContratoOferta,
        PreciContratoInicio,
        Comunicacion,
        ComunicacionContrato,
        Comunicacioncopiabasica,
        Contratacion,
        ContratoInicio,
        Inicial,
        Copia,
        EmisionAltaTrabajoGratuitoConCopiaBasica,
        AltaGenerandoContrato,
        AltaSinGenerarContrato,
        Anterior_sistema_registro,
        CambioPrevisto,
        ConversionEnDefinitivo,
        Trabajador
    }
}
