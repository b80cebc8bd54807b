/*
 * Describes one salary concept on a payslip, adding a quantity, an amount, an earning and a
 * deduction to the shared concept fields. The Formatted getters turn these numbers into text,
 * blanking zero values, and some of them also hide output when ImprimirDesglose is off. The Es
 * flags classify the line from Codigo, ClaveCalculo and DistribucionPagaExtra, and
 * EsPercepcionSalarial holds only when none of the other perception flags match. Every flag is
 * recomputed on each read, so changing Codigo changes every classification at once.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
  [MapFrom(typeof(ConceptoSalarialNomina))]
  public class ConceptoSalarialNominaDto : ConceptoDto
  {
    public decimal Cantidad { get; set; }
    /// <summary>
    /// Codigo must be non-null here because Equals is called on it. A matching code alone is not
    /// enough: Cantidad must also be positive.
    /// </summary>
    public bool IsDiasIndemnizacionVacacionesDisfrutadas
    {
      get
      {
        return (Codigo.Equals("48") || 
                Codigo.Equals("46") || 
                Codigo.Equals("49") ||
                Codigo.Equals("55") || 
                Codigo.Equals("47") ||
                Codigo.Equals("58")) && Cantidad > 0;
      }
    }
    /// <summary>
    /// Codes 50, 51 and 52 also satisfy EsIndemnizacionOSuplido, so one line can count as both.
    /// </summary>
    public bool IsDiasGarantias
    {
      get { return (Codigo.Equals("50") || Codigo.Equals("51") || Codigo.Equals("52")) && Cantidad > 0; }
    }
    public string CantidadFormatted
    {
      get
      {
        // A non-positive quantity or a disabled breakdown blanks the value. IsPorcentaje is
        // checked before the day suffix, so a percentage concept with code "48" still prints "%".
        if (Cantidad <= 0 || !ImprimirDesglose)
        {
          return String.Empty;
        }
        
        if (IsPorcentaje)
        {
          return String.Format("{0} %", Cantidad.ToString("n2"));
        }
        
        if (IsDiasIndemnizacionVacacionesDisfrutadas || IsDiasGarantias)
        {
          return String.Format("{0} días", Cantidad.ToString("n2"));
        }
        return Cantidad.ToString("n2");
      }
    }
    /// <summary>
    /// Uses the same formatting as CantidadFormatted but ignores ImprimirDesglose. For example,
    /// Cantidad 3 with code "50" and no percentage gives "3.00 días" even when the breakdown is
    /// off.
    /// </summary>
    public string CantidadDesglose
    {
      get
      {
        if (Cantidad <= 0)
        {
          return String.Empty;
        }
        
        if (IsPorcentaje)
        {
          return String.Format("{0} %", Cantidad.ToString("n2"));
        }
        
        if (IsDiasIndemnizacionVacacionesDisfrutadas || IsDiasGarantias)
        {
          return String.Format("{0} días", Cantidad.ToString("n2"));
        }
        return Cantidad.ToString("n2");
      }
    }
    public decimal Importe { get; set; }
    public string ImporteFormatted
    {
      // The amount shows only when it is positive and ImprimirDesglose is set.
      get { return Importe > 0 && ImprimirDesglose ? Importe.ToString("n2") : String.Empty; }
    }
    public string CantidaImporteFormatted { get; set; }
    public decimal Devengo { get; set; }
    public string DevengoFormatted
    {
      // Unlike DeduccionFormatted, any nonzero value prints, so a negative earning still appears.
      get { return Devengo != 0 ? Devengo.ToString("n2") : String.Empty; }
    }
    public decimal Deduccion { get; set; }
    public string DeduccionFormatted
    {
      get { return Deduccion > 0 ? Deduccion.ToString("n2") : String.Empty; }
    }

    public bool HasDevengoODeduccionOIndemnizacion
    {
      // Decides whether the line has anything to show. It is true for a positive earning or
      // deduction, a positive day count under codes 46–49, 55 or 58, or a positive amount on a
      // percentage concept.
      get { return Devengo > 0 || Deduccion > 0 || IsDiasIndemnizacionVacacionesDisfrutadas || (IsPorcentaje && Importe > 0); }
    }

    public bool EsPercepcionSalarial
    {
      // Any concept not caught by the eight exclusion flags counts here, so an unlisted code falls
      // into this category by default.
      get { return !EsHoraExtra && !EsHoraComplementaria && !EsGratificacionExtraordinaria && !EsSalarioEnEspecie && !EsIndemnizacionOSuplido && !EsPrestacionEIndemnizacionDeLaSeguridadSocial && !EsIndemnizacionPorTrasladoSuspensionODespido && !EsOtraPercepcionNoSalarial; }
    }

    public bool EsHoraExtra
    {
      get { return Codigo == "16" || Codigo == "17" || Codigo == "18" || Codigo == "19"; }
    }

    public bool EsHoraComplementaria
    {
      // A null ClaveCalculo gives false.
      get { return ClaveCalculo.HasValue && (ClaveCalculo.Value == ClaveCalculoConceptoSalarial.HorasComplementarias); }
    }

    public bool EsGratificacionExtraordinaria
    {
      // Any assigned DistribucionPagaExtra marks the concept, whatever its code.
      get { return DistribucionPagaExtra.HasValue; }
    }

    public bool EsSalarioEnEspecie
    {
      get { return EsValorProductoRecibidoEnEspecie; }
    }

    public bool EsIndemnizacionOSuplido
    {
      get { return Codigo == "46" || Codigo == "50" || Codigo == "51" || Codigo == "52" || Codigo == "56"; }
    }

    public bool EsPrestacionEIndemnizacionDeLaSeguridadSocial
    {
      get { return Codigo == "47" || Codigo == "48" || Codigo == "49" || Codigo == "55"; }
    }

    public bool EsIndemnizacionPorTrasladoSuspensionODespido
    {
      get { return Codigo == "41" || Codigo == "42" || Codigo == "34" || Codigo == "35"; }
    }

    public bool EsOtraPercepcionNoSalarial
    {
      // Matching is exact string equality, so some codes are listed with and without a leading
      // zero. "037" and "37" both match, but "032" does not.
      get { return Codigo == "32" || Codigo == "33" || Codigo == "37" || Codigo == "037" || Codigo == "38" || Codigo == "038" || Codigo == "39" || Codigo == "039" || Codigo == "40" || Codigo == "040" || Codigo == "43" || Codigo == "043" || Codigo == "44"; }
    }

    public bool EsAnticipo
    {
      get { return Codigo == "287" || Codigo == "288" || Codigo == "289" || Codigo == "290"; }
    }

    public bool EsValorProductoRecibidoEnEspecie
    {
      get { return Codigo == "291" || Codigo == "292"; }
    }

    public bool EsOtrasDeducciones
    {
      get { return Codigo == "200" || Codigo == "201" || Codigo == "202" || Codigo == "203" || Codigo == "204" || Codigo == "205" || Codigo == "206" || Codigo == "207" || Codigo == "208" || Codigo == "209" || Codigo == "210" || Codigo == "211" || Codigo == "212" || Codigo == "213"; }
    }

    public bool EsDesempleo
    {
      get { return Codigo == "401" || Codigo == "411"; }
    }

    public bool EsFormacionProfesional
    {
      get { return Codigo == "402" || Codigo == "412"; }
    }

    public bool EsIrpf
    {
      get { return Codigo == "420" || Codigo == "421" || Codigo == "422" || Codigo == "423" || Codigo == "424" || Codigo == "425" || Codigo == "426" || Codigo == "427" || Codigo == "428" || Codigo == "429"; }
    }

    public bool EsContingenciaComun
    {
      get { return Codigo == "400" || Codigo == "410"; }
    }

    public bool EsFuerzaMayorOEstructural
    {
      get { return Codigo == "404"; }
    }

    public bool EsNoEstructural
    {
      get { return Codigo == "403"; }
    }

    /// <summary>
    /// This is false for any code caught by EsValorProductoRecibidoEnEspecie, EsDesempleo,
    /// EsFormacionProfesional, EsIrpf, EsContingenciaComun, EsFuerzaMayorOEstructural or
    /// EsNoEstructural. For example, "420" gives false and "16" gives true.
    /// </summary>
    public bool ConceptoAfectadoImprimirDesglose
    {
      get { return !EsValorProductoRecibidoEnEspecie && !EsDesempleo && !EsFormacionProfesional && !EsIrpf && !EsContingenciaComun && !EsFuerzaMayorOEstructural && !EsNoEstructural; }
    }

    public ClaveCalculoConceptoSalarial? ClaveCalculo { get; set; }
  }
}
