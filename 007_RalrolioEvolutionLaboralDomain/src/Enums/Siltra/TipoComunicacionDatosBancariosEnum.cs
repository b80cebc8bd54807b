using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// No code attributes here, so only the member name and its position identify each value.
    /// </summary>
    [DataContract]
    public enum TipoComunicacionDatosBancariosEnum
    {
        [EnumMember]
        TipoComunicacionDatosBancariosEnum_AltaModificacion,
        [System.ComponentModel.Description("TipoComunicacionDatosBancariosEnum_AltaModificacion")]
        ALTA_MODIFICACION = TipoComunicacionDatosBancariosEnum_AltaModificacion,
        [EnumMember]
        TipoComunicacionDatosBancariosEnum_Baja,
        [System.ComponentModel.Description("TipoComunicacionDatosBancariosEnum_Baja")]
        BAJA = TipoComunicacionDatosBancariosEnum_Baja,
        Alta = TipoComunicacionDatosBancariosEnum_AltaModificacion,
    }

    
}
