/*
 * Builds EmpresaLaboral instances with default flags and letter texts, then attaches a base
 * empresa and a main centro. The main centro is built from the given calculation conditions,
 * regimen, country, concepto and IRPF presentation settings. The short overload creates the base
 * empresa itself and delegates to the full one. The CentroCoste helpers create cost centres either
 * empty or with a code and description.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Factories.Empresas
{
  using System.Collections.Generic;

  using Ralrolio.Evolution.Domain.Entities.Empresas;
  using Ralrolio.Evolution.Domain.Entities.Maestros;
  using Ralrolio.Evolution.Domain.Factories.Empresas;
  using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
  using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

  public class EmpresaLaboralFactory
  {
    /// <summary>
    /// Convenience overload that creates a fresh base empresa through EmpresaFactory and passes
    /// every other argument on unchanged.
    /// </summary>
    public static EmpresaLaboral CreateEmpresa(IList<CondicionCalculoEmpresa> condicionesCalculo, Regimen general, PeriodoPresentacionIrpf trimestral, FormatoPresentacionIrpf telematica, AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpfEstatal, Pais espanya, ConceptosPagasGarantias conceptoDos)
    {
      return CreateEmpresa(EmpresaFactory.CreateEmpresa(), condicionesCalculo, general, trimestral, telematica, agenciaTributariaPresentacionIrpfEstatal, espanya, conceptoDos);
    }

    public static EmpresaLaboral CreateEmpresa(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresa, IList<CondicionCalculoEmpresa> condicionesCalculo, Regimen general, PeriodoPresentacionIrpf trimestral, FormatoPresentacionIrpf telematica, AgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpfEstatal, Pais espanya, ConceptosPagasGarantias conceptoDos)
    {
      // All five Modelo flags start as true. The notification text keeps bracketed tokens such as
      // [FechaFinContrato] and [CausaDeBaja] exactly as written, since nothing in this factory
      // replaces them.
      var empresaLaboral = new EmpresaLaboral()
      {
        Modelo111Trimestral = true,
        Modelo216Trimestral = true,
        Modelo190Anual = true,
        Modelo296Anual = true,
        Modelo345Anual = true,
        TextoCartaFiniquito = "\t El suscrito trabajador cesa en la prestación de sus servicios por cuenta de la empresa y recibe en este acto la liquidación de sus partes proporcionales en la cuantía y detalle que se expresan al pie, con cuyo percibo reconoce hallarse saldado y finiquitado por todos los conceptos con la referida empresa, por lo que se compromete a nada más pedir ni reclamar.",
        TextoNotificacionFinContrato = "\tEl próximo día [FechaFinContrato], por el motivo de [CausaDeBaja], finaliza el contrato de trabajo [DescripcionContrato], suscrito con Vd. en fecha [FechaInicio]. \r\n\r\nEn cumplimiento de las disposiciones vigentes aplicables, se le notifica que con dicha fecha quedará rescindida a todos los efectos legales su relación laboral con esta empresa, causando baja en la misma. \r\n\r\nAsimismo se adjunta la propuesta de finiquito realizada con los datos y previsiones del día de hoy."
      };

      empresaLaboral.AssignEmpresa(empresa);
      // CentroFactory takes the country and conceptoDos before the three IRPF values, which is not
      // the order of this method's parameters. Any reordering must keep each value going to the
      // right argument.
      empresaLaboral.AssignMainCentro(CentroFactory.CreateMainCentro(condicionesCalculo, general, espanya, conceptoDos, trimestral, telematica, agenciaTributariaPresentacionIrpfEstatal));
      return empresaLaboral;
    }

    /// <summary>
    /// No checks are made, so a null or empty codigo or descripcion is stored as given.
    /// </summary>
    public static CentroCoste CreateCentroCoste(string codigo, string descripcion)
    {
      return new CentroCoste() { Codigo = codigo, Descripcion = descripcion };
    }

    /// <summary>
    /// Returns a CentroCoste with every property at its default, for callers that fill it in later.
    /// </summary>
    public static CentroCoste CreateCentroCoste()
    {
      return new CentroCoste();
    }
  }
}
