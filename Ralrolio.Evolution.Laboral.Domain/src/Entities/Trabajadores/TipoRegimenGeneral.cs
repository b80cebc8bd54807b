/*
 * Lists five special schemes within the general regime, numbered 1 to 5. No member is 0, so an
 * unset field of this type holds an unnamed value. Each member is serialized by its name, so
 * renaming one changes the data contract.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de régimen general.
    /// </summary>
    [DataContractAttribute]
    public enum TipoRegimenGeneral
    {
        [EnumMember]
        Regimen_general_Sistema_Especial_manipulado_y_empaquetado_de_tomate_fresco = 1,

        [EnumMember]
        Regimen_general_Sistema_Especial_Frutas_hortalizas_y_conservas_vegetales = 2,

        [EnumMember]
        Regimen_general_Sistema_Especial_empresas_de_hosteleria = 3,

        [EnumMember]
        Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_exibicion = 4,

        [EnumMember]
        Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_estudio_de_mercado = 5,
    }
}
