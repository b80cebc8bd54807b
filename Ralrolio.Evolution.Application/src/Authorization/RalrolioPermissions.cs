/*
 * Names four permission kinds, numbered 0 to 3 by their order of declaration.
 */
namespace Ralrolio.Evolution.Application.Authorization
{
    public enum RalrolioPermissions
    {
        CreateEmpresa,
        UpdateEmpresa,
        DeleteEmpresa,
        AccesoTrabajadores
    }
}
