using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones
{
    /// <summary>
    /// Tipo TC1
    /// </summary>
    [DataContract]
    public enum TipoTc1
    {
        /// <summary>
        /// Contingencias Comunes
        /// </summary>
        [EnumMember]
        C = 0,

        /// <summary>
        /// Solidaridad
        /// </summary>
        [EnumMember]
        S = 1,

        /// <summary>
        /// Bonificaciones
        /// </summary>
        [EnumMember]
        B = 2,

        /// <summary>
        /// COMPLEMENTO DE COTIZACIÓN A ACCIDENTES DE TRABAJO Y ENFERMEDADES PROFESIONALES NO DE MUTUAS
        /// </summary>
        [EnumMember]
        A = 3,

        /// <summary>
        /// HORAS EXTRAORDINARIAS
        /// </summary>
        [EnumMember]
        O = 4,

        /// <summary>
        /// PARTE EMPRESARIAL
        /// </summary>
        [EnumMember]
        E = 5,

        /// <summary>
        /// PARTE TRABAJADOR
        /// </summary>
        [EnumMember]
        T = 6
    }
}
