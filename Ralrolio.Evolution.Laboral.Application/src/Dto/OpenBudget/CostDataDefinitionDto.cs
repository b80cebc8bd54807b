/*
 * Describes one row of a cost-data definition as a data contract. Table name and source name are
 * fixed values. Only the salary concept code and description can be set, and Field5 to Field9
 * always read as empty strings. ToString joins all nine values in declaration order with eight
 * semicolons.
 */
using Ralrolio.Core.Application.Dto.Base;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget
{
  /// <summary>
  /// Representa la definición de los datos de coste (tabla hdic_extcostdata).
  /// </summary>
  [DataContract]
  public class CostDataDefinitionDto
  {
    public CostDataDefinitionDto()
    {
    }

    [DataMember]
    public string TableName
    {
      get { return "hdic_extcostdata"; }
      // The empty private setter throws away any value assigned, including one coming from
      // deserialization, so the getter always returns the constant.
      private set { }
    }
    [DataMember]
    public string SourceName
    {
      get { return "ESPP"; }
      private set { }
    }
    [DataMember]
    public string CodigoConceptoSalarial { get; set; }
    [DataMember]
    public string DescripcionConceptoSalarial { get; set; }
    [DataMember]
    public string Field5
    {
      get { return string.Empty; }
      private set { }
    }
    [DataMember]
    public string Field6
    {
      get { return string.Empty; }
      private set { }
    }
    [DataMember]
    public string Field7
    {
      get { return string.Empty; }
      private set { }
    }
    [DataMember]
    public string Field8
    {
      get { return string.Empty; }
      private set { }
    }
    [DataMember]
    public string Field9
    {
      get { return string.Empty; }
      private set { }
    }

    public override string ToString()
    {
      // A null code or description becomes an empty segment, because string concatenation treats
      // null as empty, so the output always has nine segments.
      return TableName + ";" + SourceName + ";" + CodigoConceptoSalarial + ";" + DescripcionConceptoSalarial + ";" + Field5 + ";" + Field6 + ";" + Field7 + ";" + Field8 + ";" + Field9;
    }
  }
}
