/*
 * Kinds of tax declaration. Values are assigned by position, from Modelo111 = 0 through Modelo296
 * = 15, then the simulations as 16 to 19.
 */
namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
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
        /// <summary>
        /// Comes after the simulation kinds and takes 20. Inserting a member anywhere earlier
        /// shifts the value of every member after it.
        /// </summary>
        Modelo345,
    }
}
