/*
 * Has no access modifier, so it is internal to the assembly; its one method returns whether a
 * given Convenio is vigente.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    interface IConvenioVigenciaCalculator
    {
        bool ConvenioIsVigente(Convenio convenio);
    }
}
