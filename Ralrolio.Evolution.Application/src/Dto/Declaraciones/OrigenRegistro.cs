/*
 * Lists the sources a declaration record can come from, numbered 0 to 21 in order of declaration.
 */
namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    public enum OrigenRegistro
    {
        Trabajador = 0,
        TrabajadorAtraso_1,
        TrabajadorAtraso_2,
        Profesional,
        ClaveL_01,
        ClaveL_05,
        ClaveL_25,
        ClaveL_15,
        ClaveL_24,
        ClaveK_01,
        ClaveL_OtrasRetribuciones,
        ClaveI_01,
        Clave25_03,
        ClaveL_26,
        /// <summary>
        /// Otros is already the fifteenth member, so the explicit 14 matches its position.
        /// PreDeclaracion follows as 15 and ConfinancieroDATEmp as 21. A member added above this
        /// line would share 14 with Otros.
        /// </summary>
        Otros = 14,
        PreDeclaracion,
        Acumulado,
        Factura,
        Declaraciones,
        DeclaracionComplementariaSustitutiva,
        ConfinancieroDATEsp,
        ConfinancieroDATEmp,
    }
}
