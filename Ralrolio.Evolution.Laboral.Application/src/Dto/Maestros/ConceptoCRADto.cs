/*
 * Carries a concept record marked with MapFrom naming ConceptoCRA, holding a code, a description
 * and two flags. No setter here calls NotifyOfPropertyChange, so every property is a plain
 * field-backed value.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
  [MapFrom(typeof(ConceptoCRA))]
  public class ConceptoCRADto : BaseDto
  {
    /// <summary>
    /// Marked required, but no length limit is declared.
    /// </summary>
    [IsRequired]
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

    public bool InclusionBBCC
    {
      get => inclusionBBCC;
      set => inclusionBBCC = value;
    }

    private string codigo;
    private string descripcion;
    private bool inclusionBBCC;

    /// <summary>
    /// Stored separately from InclusionBBCC; this class sets no relation between the two flags.
    /// </summary>
    public bool ExclusionBBCC
    {
      get => exclusionBBCC;
      set => exclusionBBCC = value;
    }

    private bool exclusionBBCC;

    #region Propiedades

    /// <summary>
    /// Gives the same text as ToString; for example, "01" and "Salario" give "01 - Salario".
    /// </summary>
    public string CodigoDescripcion
    {
      get
      {
        return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo,
          Descripcion);
      }
    }

    #endregion

    #region Operaciones

    public override string ToString()
    {
      return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
    }

    #endregion
  }
}
