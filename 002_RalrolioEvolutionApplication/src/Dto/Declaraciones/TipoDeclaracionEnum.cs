namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Members are numbered implicitly, so a new filing type should be appended at the end to keep
    /// stored values stable.
    /// </summary>
    public enum TipoDeclaracionEnum
    {
        Modelo111,
        Modelo216,
        Modelo111Navarra,
        Modelo216Navarra,
        Modelo111Vizcaya,
        Modelo216Vizcaya,
        Modelo111Guipuzcoa,
        Modelo216Guipuzcoa,
        Modelo111Alava,
        Modelo216Alava,
        Modelo190,
        Modelo190Navarra,
        Modelo190Guipuzcoa,
        Modelo190Vizcaya,
        Modelo190Alava,
        Modelo296,
        // Simulations of the foral 111 and 216 declarations, kinds of their own.
        RetencionEImporte_IRPF_111_GIPUZKOA_SIMULACION,
        RetencionEImporte_IRPF_111_VITORIA_SIMULACION,
        DeclaracionTrimestral_IRPF_216_GIPUZKOA_SIMULACION,
        DeclaracionTrimestral_IRPF_216_VITORIA_SIMULACION,
        // The same declarations under the names the declaration screens use.
        Modelo111AEAT = Modelo111,
        Modelo111NAVARRA = Modelo111Navarra,
        Modelo111VIZCAYA = Modelo111Vizcaya,
        Modelo111GUIPUZCOA = Modelo111Guipuzcoa,
        Modelo111ALAVA = Modelo111Alava,
        Modelo216AEAT = Modelo216,
        Modelo216NAVARRA = Modelo216Navarra,
        Modelo216VIZCAYA = Modelo216Vizcaya,
        Modelo216GUIPUZCOA = Modelo216Guipuzcoa,
        Modelo216ALAVA = Modelo216Alava,
        RetencionEImporte_IRPF_111 = Modelo111,
        RetencionEImporte_IRPF_111_GIPUZKOA = Modelo111Guipuzcoa,
        RetencionEImporte_IRPF_111_NAVARRA = Modelo111Navarra,
        DeclaracionTrimestral_IRPF_216 = Modelo216,
        DeclaracionTrimestral_IRPF_216_GIPUZKOA = Modelo216Guipuzcoa,
        DeclaracionTrimestral_IRPF_216_NAVARRA = Modelo216Navarra,
        InformacionPerceptores_IRPF_190 = Modelo190
    }
}
