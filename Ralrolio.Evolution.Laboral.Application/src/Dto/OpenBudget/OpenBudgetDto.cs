/*
 * Groups cost-data rows and their definitions for one company code as a data contract. The
 * constructor starts both lists empty, so callers can add rows right away, although the setters
 * can still replace the lists with null.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget
{
  [DataContract]
  public class OpenBudgetDto
  {
    public OpenBudgetDto()
    {
      CostDatas = new List<CostDataDto>();
      CostDatasDefinition = new List<CostDataDefinitionDto>();
    }

    [DataMember]
    public IList<CostDataDto> CostDatas { get; set; }
    [DataMember]
    public IList<CostDataDefinitionDto> CostDatasDefinition { get; set; }
    [DataMember]
    public string CodigoEmpresa { get; set; }
  }
}
