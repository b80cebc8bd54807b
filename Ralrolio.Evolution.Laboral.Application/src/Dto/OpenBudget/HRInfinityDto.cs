/*
 * Holds one worker record mapped from HRInfinity, with its data kept in private fields marked as
 * data members. The descriptive values (worker, record, measure type and subtype, JSON text and
 * error) can only be set through the constructor and are read-only afterwards. SND_ID, Estado and
 * IsSelected can still change, and they raise property-change notifications only when the value
 * really differs.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget
{
  [MapFrom(typeof(HRInfinity))]
  public class HRInfinityDto : BaseDto
  {
    [DataMember]
    private string trabajador;
    [DataMember]
    private string ficha;
    [DataMember]
    private TipoMedidaEnum tipoMedida;
    [DataMember]
    private SubTipoMedidaEnum? subTipoMedida;
    [DataMember]
    private string json;
    [DataMember]
    private string snd_Id;
    [DataMember]
    private EstadoEnum estado;
    [DataMember]
    private string error;
    [DataMember]
    private bool isSelected;
    [DataMember]
    private int trabajadorId;
    [DataMember]
    private int fichaId;

    public HRInfinityDto()
    {
    }

    /// <summary>
    /// Sets only the descriptive values. SND_ID stays null, Estado holds the enum's zero value,
    /// IsSelected is false, and both ids are 0 until they are assigned.
    /// </summary>
    public HRInfinityDto(string trabajador, string ficha, TipoMedidaEnum tipoMedida, SubTipoMedidaEnum? subTipoMedida, string json, string error)
    {
      this.trabajador = trabajador;
      this.ficha = ficha;
      this.tipoMedida = tipoMedida;
      this.subTipoMedida = subTipoMedida;
      this.json = json;
      this.error = error;
    }

    public string Trabajador
    {
      get { return trabajador; }
    }
    public string Ficha
    {
      get { return ficha; }
    }

    /// <summary>
    /// These two are plain properties and raise no change notification, unlike SND_ID, Estado and
    /// IsSelected.
    /// </summary>
    public int TrabajadorId { get { return trabajadorId; } set { trabajadorId = value; } }
    public int FichaId { get { return fichaId; } set { fichaId = value; } }

    public TipoMedidaEnum TipoMedida
    {
      get { return tipoMedida; }
    }

    public SubTipoMedidaEnum? SubTipoMedida
    {
      get { return subTipoMedida; }
    }
    public string Json
    {
      get { return json; }
    }
    public string SND_ID
    {
      get { return snd_Id; }
      set
      {
        // Null or empty values are ignored, so this setter can replace the id with another
        // non-empty one but can never clear it. Assigning the same id again raises no
        // notification.
        if(!string.IsNullOrEmpty(value) && value != snd_Id)
        {
          snd_Id = value;
          NotifyOfPropertyChange("SND_ID");
        }
      }
    }
    public EstadoEnum Estado
    {
      get { return estado; }
      set
      {
        if (estado != value)
        {
          estado = value;
          NotifyOfPropertyChange("Estado");
        }
      }
    }
    public bool IsSelected
    {
      get { return isSelected; }
      set
      {
        if (isSelected != value)
        {
          isSelected = value;
          NotifyOfPropertyChange("IsSelected");
        }
      }
    }
    public string Error
    {
      get { return error; }
    }
  }
}
