/*
 * Carries a code and a description, marked with MapFrom naming SituacionAplicacion; neither
 * property sends change notification. ToString shows only Descripcion in the current culture, and
 * a null Descripcion yields an empty string.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
  [MapFrom(typeof(SituacionAplicacion))]
  public class SituacionAplicacionDto : BaseDto
  {
    public string Codigo
    {
      get => codigo;
      set => codigo = value;
    }

    public string Descripcion
    {
      get => descripcion;
      set => descripcion = value;
    }

    private string codigo;
    private string descripcion;

    #region Operaciones

    public override string ToString()
    {
      return string.Format(CultureInfo.CurrentCulture, "{0}", Descripcion);
    }

    #endregion
  }
}
