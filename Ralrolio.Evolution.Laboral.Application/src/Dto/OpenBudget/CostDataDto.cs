/*
 * Carries one cost-data row as a data contract, holding year, month, company, worker, salary
 * concept and the accrual or deduction value, all as strings. ToString writes the six values in
 * that order, separated by semicolons, with null values giving empty segments.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget
{
  [DataContract]
  public class CostDataDto
  {
    public CostDataDto()
    {
    }

    [DataMember]
    public string Anyo { get; set; }
    [DataMember]
    public string Mes { get; set; }
    [DataMember]
    public string CodigoEmpresa { get; set; }
    [DataMember]
    public string CodigoTrabajador { get; set; }
    [DataMember]
    public string CodigoConceptoSalarial { get; set; }
    [DataMember]
    public string DevengoDeduccion { get; set; }

    public override string ToString()
    {
      return Anyo + ";" + Mes + ";" + CodigoEmpresa + ";" + CodigoTrabajador + ";" + CodigoConceptoSalarial + ";" + DevengoDeduccion;
    }
  }
}
