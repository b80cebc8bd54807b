/*
 * Holds nine decimal amounts of a remittance as a plain data contract. Every property is a
 * DataMember so serializers include it, and nothing here sums or checks the amounts.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Remesas;

using System.Runtime.Serialization;

[DataContract]
public class ImportesRemesaDto
{
    [DataMember]
    public decimal Importe { get; set; }

    [DataMember]
    public decimal ImporteAtrasos { get; set; }

    [DataMember]
    public decimal ImporteBonus { get; set; }

    [DataMember]
    public decimal ImporteNominas { get; set; }

    [DataMember]
    public decimal ImportePagasExtra { get; set; }

    [DataMember]
    public decimal ImporteFiniquitosLiquidacion { get; set; }

    [DataMember]
    public decimal ImporteFiniquitosNomina { get; set; }

    [DataMember]
    public decimal ImporteAnticipos { get; set; }

    [DataMember]
    public decimal ImporteFijoCuenta { get; set; }
}
