/*
 * Three person kinds. An unset value defaults to Empresa, which is 0.
 */
namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    public enum TipoPersonaEnum
    {
        Empresa,
        Trabajador,
        Representante
    }
}
