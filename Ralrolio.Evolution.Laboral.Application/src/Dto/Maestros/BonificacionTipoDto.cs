/*
 * Carries a type record with a code, a description and a flag, marked with MapFrom naming
 * BonificacionTipo. Codigo and Descripcion are plain field-backed properties that send no change
 * notification. Only ConceptosActivados calls NotifyOfPropertyChange when set.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
  [MapFrom(typeof(BonificacionTipo))]
  public class BonificacionTipoDto : BaseDto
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

    private bool conceptosActivados;

    public bool ConceptosActivados
    {
      get
      {
        return conceptosActivados;
      }
      set
      {
        conceptosActivados = value;
        NotifyOfPropertyChange("ConceptosActivados");
      }
    }

    private string codigo;
    private string descripcion;

    #region Operaciones

    /// <summary>
    /// Shows only Descripcion, so two entries with the same description display alike. A null
    /// Descripcion yields an empty string.
    /// </summary>
    public override string ToString()
    {
      return string.Format(CultureInfo.CurrentCulture, "{0}", Descripcion);
    }

    #endregion
  }
}
