/*
 * Holds one worker's line within a remittance: the worker and its ids, the IBAN, a total Importe,
 * one amount for each payment category and three reference strings. All of these are plain
 * auto-properties with no change notification.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Remesas
{
  [MapFrom(typeof(Domain.Entities.Remesas.TrabajadorRemesa))]
  public class TrabajadorRemesaDto : BaseDto
  {
    public TrabajadorRemesaDto()
    {
    }

    [DataMember]
    public TrabajadorListadoDto Trabajador { get; set; }
    [DataMember]
    public int TrabajadorId { get; set; }
    /// <summary>
    /// Nullable, so a line can exist without a record id, while TrabajadorId is always a value.
    /// </summary>
    [DataMember]
    public int? FichaId { get; set; }
    [DataMember]
    public string IBAN { get; set; }
    /// <summary>
    /// Nothing in this class links this total to the category amounts below. RemesaDto.Importe sums
    /// only this property.
    /// </summary>
    [DataMember]
    public decimal Importe { get; set; }

    /// <summary>
    /// There is one amount for each payment-type flag of RemesaDto. Each is kept separately here,
    /// and nothing in this class adds them up.
    /// </summary>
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
    public decimal ImporteBonus { get; set; }
    [DataMember]
    public decimal ImporteEmbargos { get; set; }
    [DataMember]
    public decimal ImporteAtrasos { get; set; }
    [DataMember]
    public string Expediente { get; set; }

    [DataMember]
    public string ReferenciaDietas { get; set; }
    [DataMember]
    public string ReferenciaSueldos { get; set; }
  }
}
