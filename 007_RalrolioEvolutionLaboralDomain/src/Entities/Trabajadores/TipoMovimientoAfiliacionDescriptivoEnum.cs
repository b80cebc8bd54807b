namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Descripción tipos de movimientos de afiliación.
    /// </summary>
    [DataContractAttribute]
    public enum TipoMovimientoAfiliacionDescriptivoEnum
    {
        /// <summary>
        /// Members carry no explicit numbers, so each takes its position starting at zero;
        /// inserting or reordering a member shifts the underlying value of every later one for
        /// anything stored or compared as an integer.
        /// </summary>
        [EnumMember]
        Alta,

        [EnumMember]
        Baja,

        [EnumMember]
        CambioContrato,

        [EnumMember]
        CambioGrupoCotizacion,

        [EnumMember]
        CambioOcupacionAT,

        [EnumMember]
        TrabajadoresSubcontratadosCedidos,

        [EnumMember]
        MovimientoAfiliacionIncidenciaJornadasReales,

        [EnumMember]
        MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas,

        [EnumMember]
        AnotacionDiasTrabajados,

        [EnumMember]
        EliminacionDiasTrabajados,

        [EnumMember]
        EliminacionMovimientoPrevioAlta,

        [EnumMember]
        EliminacionMovimientoPrevioBaja,

        [EnumMember]
        MovimientoAfiliacionAnotacionCodigoConvenioColectivo,

        [EnumMember]
        MovimientoAfiliacionModificacionCodigoConvenioColectivo,

        [EnumMember]
        MovimientoAfiliacionIncidenciaERE,

        [EnumMember]
        MovimientoAfiliacionIncidenciaHuelga,

        [EnumMember]
        MovimientoAfiliacionIncidenciaHuelgaParcial,

        [EnumMember]
        ConsultaSituacionAfiliadoEmpresa,

        [EnumMember]
        DuplicadosTA2,

        [EnumMember]
        InformeDatosCotizacion,

        [EnumMember]
        InformeDatosCotizacionRelacionLaboral,

        [EnumMember]
        MovimientoAfiliacionModificacionCNO,

        [EnumMember]
        MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias,

        [EnumMember]
        MecanizacionDiasPracticas,

        [EnumMember]
        EliminacionDiasPracticas,

        [EnumMember]
        NotificacionCuotasEmpresaPPE,

        /// <summary>
        /// Adding a new member at the end keeps the numbers of all existing members unchanged.
        /// </summary>
        [EnumMember]
        EliminacionCuotasEmpresaPPE,
    }
}
