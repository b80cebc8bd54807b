using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el tipo de aplicacion importes
    /// </summary>
    [DataContract]
    public enum TipoImportePrestacionesGarantiasEnum
    {
        /// <summary>
        /// Prestación por cuenta de la empresa
        /// </summary>
        [EnumMember]
        PrestacionEmpresa = 0,

        /// <summary>
        /// Indemnización Ministerio Trabajo ó INSS
        /// </summary>
        [EnumMember]
        IndemnizacionINSS = 1,

        /// <summary>
        /// Garantía
        /// </summary>
        [EnumMember]
        Garantia = 2
    }
}
