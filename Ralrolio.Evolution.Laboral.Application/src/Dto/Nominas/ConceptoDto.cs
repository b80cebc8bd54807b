/*
 * Holds the fields shared by the payroll concept DTOs: code, description, type, display flags and
 * linked concepts. It also exposes the text code as an integer through two equivalent getters.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
  [MapFrom(typeof(Concepto))]
  public class ConceptoDto : BaseDto
  {

    public string Codigo { get; set; }
    /// <summary>
    /// A null or non-numeric code makes TryParse fail and leave val at 0, so the result is 0. "037"
    /// parses to 37, the same as "37".
    /// </summary>
    public int CodigoInt
    {
      get
      {
        int val = 0;
        if (Int32.TryParse(this.Codigo, out val))
        {
          return val;
        }
        else
        {
          return 0;
        }
      }
    }
    public string Descripcion { get; set; }
    public bool ReciboSeparado { get; set; }
    public virtual NominaDto Nomina { get; set; }
    public bool IsPorcentaje { get; set; }
    public bool IsHoraExtra { get; set; }
    public TipoConceptoEnum Tipo { get; set; }
    public Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios.DistribucionPagasExtra? DistribucionPagaExtra { get; set; }
    /// <summary>
    /// Gives the same result as CodigoInt; the null-or-empty test only returns early, before
    /// TryParse is called.
    /// </summary>
    public int CodigoEntero
    {
      get
      {
        int val = 0;
        if (String.IsNullOrEmpty(Codigo) || !Int32.TryParse(Codigo, out val))
        {
          return 0;
        }
        return val;
      }
    }

    public bool ImprimirDesglose { get; set; }
    public IList<ConceptoDto> ConceptosAsociados { get; set; }
  }
}
