using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de contrato con grupo 540 Contrato el valor (cotiza tipo mínimo)
    /// </summary>
    [DataContract]
    public enum TipoContrato540Enum
    {
        /// <summary>
        /// INDEFINIDO CON PERSONAS TRABAJADORAS CON DISCAPACIDAD EN EMPRESAS ORDINARIAS Y EXTRAORDINARIAS DE INSERCIÓN, ASÍ COMO PARA EMPRESAS CONSTITUIDAS COMO CENTROS ESPECIALES DE EMPLEO (COTIZA A TIPO MÍNIMO)
        /// </summary>
        [EnumMember]
        IndefinidoCotizaTipoMinimo=0,

        /// <summary>
        /// DURACIÓN DETERMINADA CON PERSONAS TRABAJADORAS CON DISCAPACIDAD EN CENTROS ESPECIALES DE EMPLEO (COTIZA A TIPO MÍNIMO)
        /// </summary>
        [EnumMember]
        DuracionDeterminadaCcotizaTipoMinimo=1,
        FijoDiscontinuo = 2,

    }
}
