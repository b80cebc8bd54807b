using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
  /// <summary>
  /// Pays the ordinary hours accrued above the accrued days times the contract's daily hours.
  /// </summary>
  public class ValorHoraExcesoMaximoHorasMensualJornadaLaboralCalculator : ConceptoSalarialTrabajadorCalculator
  {
    /// <summary>
    /// Set by DoCalcularImporte and shown as units by DoCrearConcepto, so the amount must be
    /// calculated first.
    /// </summary>
    private decimal numHorasMes = 0;
    public ValorHoraExcesoMaximoHorasMensualJornadaLaboralCalculator(ConceptoSalarialTrabajador concepto)
      : base(concepto)
    {
      // This item is left out of salary reductions.
      this.ExcluidoReduccionSalarial = true;
    }

    #region Métodos Heredados

    public override decimal DoCalcularImporte(ICalculoNomina calculo)
    {
      if (calculo == null)
        throw new ArgumentNullException("calculo");

      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      //Calcular Horas Máximas de exceso del trabajador
      numHorasMes = calculo.HorasDevengadas - ((calculo.DiasDevengados) * calculo.Ficha.DatosContrato.HorasTrabajoDia.Safe());

      // Hours below the expected working day are not deducted, so the excess is clamped at 0.
      if (numHorasMes < 0)
        numHorasMes = 0;

      decimal importe = 0;
      // Overtime, night, holiday and night-holiday items are priced at zero, but numHorasMes still
      // holds the excess hours.
      if (!this.concepto.EsHoraExtra() && !this.concepto.EsNocturnidad() && !this.concepto.EsFestividad() && !this.concepto.EsFestividadNocturna()) // Únicas horas imputables a este concepto son horas ordinarias
      {
        importe = this.concepto.Importe * numHorasMes;
      }

      return importe;
    }

    public override Concepto DoCrearConcepto(ICalculoNomina calculo)
    {
      if (this.concepto == null)
        throw new ArgumentNullException("concepto");

      var importe = this.CalcularImporte(calculo);
      return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                        this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                        numHorasMes,
                                                        this.concepto.Importe,
                                                        importe,
                                                        0,
                                                        false,
                                                        this.concepto.EsHoraExtra(),
                                                        null,
                                                        this.concepto.ClaveCalculo);
    }

    public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
    {
      // En las pagas extra el cálculo de este concepto siempre será 0, ya que lo que se toma en cuenta
      // son las horas de exceso en relación a la jornada máxima. Si el calculo viene de un finiquito, las
      // horas se retiren a las horas correspondientes del mes en que se produce el finiquito, y no sólo a las
      // del importe prorrateado de la paga extra
      return decimal.Zero;
    }

    #endregion
  }
}
