/*
 * Holds an employer contribution line: its base, its percentage and its amount, plus the
 * percentage rendered as display text.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
  [MapFrom(typeof(ConceptoAportacionEmpresa))]
  public class ConceptoAportacionEmpresaDto : ConceptoDto
  {
    public decimal Base { get; set; }
    public decimal Porcentaje { get; set; }
    public string TipoFormatted
    {
      // A zero or negative percentage gives an empty string; 4.5 gives "4.50 %" where the culture
      // uses a dot.
      get { return Porcentaje > 0 ? String.Format("{0} %", Porcentaje.ToString("n2")) : String.Empty; }
    }
    public decimal Aportacion { get; set; }
  }
}
