namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    /// <summary>
    /// Values follow declaration order starting at 0.
    /// </summary>
    public enum EAgenciaTributariaPresentacionIrpf
    {
        AEAT,
        [System.ComponentModel.Description("AEAT")]
        Estado = AEAT,
        [System.ComponentModel.Description("AEAT")]
        NORMAL = AEAT,
        Alava,
        [System.ComponentModel.Description("Alava")]
        Araba = Alava,
        [System.ComponentModel.Description("Alava")]
        ALAVA_80113 = Alava,
        Gipuzkoa,
        [System.ComponentModel.Description("Gipuzkoa")]
        Guipuzcoa = Gipuzkoa,
        [System.ComponentModel.Description("Gipuzkoa")]
        GUIPUZCOA_111A = Gipuzkoa,
        Bizkaia,
        [System.ComponentModel.Description("Bizkaia")]
        Vizcaya = Bizkaia,
        [System.ComponentModel.Description("Bizkaia")]
        VIZCAYA = Bizkaia,
        Navarra,
        [System.ComponentModel.Description("Navarra")]
        NAVARRA_N50014 = Navarra,
        IAN = Navarra,
        None = 5,
    }
}
