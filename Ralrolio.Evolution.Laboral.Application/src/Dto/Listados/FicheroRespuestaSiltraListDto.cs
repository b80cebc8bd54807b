#region using

using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using TipoDCLRLCEnum = Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.TipoDCLRLCEnum;

#endregion //using

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
  /// <summary>
  /// Change notifications come from the base type, so each notifying property tells the bound list
  /// screen to refresh it.
  /// </summary>
  public class FicheroRespuestaSiltraListDto:BaseDto
  {
    private bool isSelected;
    /// <summary>
    /// Para determinar de puede ser seleccionado o no
    /// </summary>
    private bool isSelectable = false;

    private bool confirmarLiquidacion;

    private bool importeDCLYCalculadoNoCoinciden;
    private bool importeRLCYCalculadoNoCoinciden;

    /// <summary>
    /// Starts unconfirmed; only a change through the property raises a notification.
    /// </summary>
    private bool confirmado = false;

    private bool solicitarCalculos;

    public FicheroRespuestaSiltraListDto()
    {
      // Initialised so a newly built instance always starts with an empty worker list; the setter
      // has no null guard, so assigning null leaves it null.
      this.Trabajadores = new ObservableCollection<InfoTrabajadorSiltraDto>();
    }

    #region Cabecera del fichero de respuesta

    /// <summary>
    /// Código 55 del fichero DCL de TGSS.
    /// </summary>
    public string Autorizado { get; set; }

    /// <summary>
    /// Ruta completa del fichero de respuesta.
    /// </summary>
    public string RutaFicheroRespuesta { get; set; }

    /// <summary>
    /// Nombre del fichero de respuesta del cliente Siltra.
    /// </summary>
    public string FicheroRespuesta { get; set; }

    /// <summary>
    /// Código 1 del fichero DCL de TGSS.
    /// </summary>
    public string CodigoEmpresa { get; set; }

    /// <summary>
    /// Código 2 del fichero DCL de TGSS.
    /// </summary>
    public string RazonSocialEmpresa { get; set; }

    /// <summary>
    /// Código 3 del fichero DCL de TGSS.
    /// </summary>
    public string CCC { get; set; }

    /// <summary>
    /// Código 4 del fichero DCL de TGSS.
    /// </summary>
    public string Regimen { get; set; }
    /// <summary>
    /// Código 5 del fichero DCL de TGSS.
    /// </summary>
    public string Periodo { get; set; }

    /// <summary>
    /// Campo 5 del periodo
    /// </summary>
    public DateTime PeriodoDesde { get; set; }

    /// <summary>
    /// Campo 6 del periodo
    /// </summary>
    public DateTime PeriodoHasta { get; set; }

    /// <summary>
    /// Código 6 del fichero DCL de TGSS.
    /// </summary>
    public int NumeroTrabajadores { get; set; }

    /// <summary>
    /// Código 53 del fichero DCL de TGSS.
    /// </summary>
    public string Tipo { get; set; }

    /// <summary>
    /// Tipo de liquidacion segun TGSS
    /// </summary>
    public TipoLiquidacionEnum TipoLiqudacion
    {
      get
      {
        // Any code other than these six, including null or empty, reads as L00, so
        // L00 cannot tell a real L00 from an unrecognised or missing type; the match is
        // exact and case-sensitive.
        switch (this.Tipo)
        {
          case "L00" : return TipoLiquidacionEnum.L00;
          case "L02" : return TipoLiquidacionEnum.L02;
          case "L03" : return TipoLiquidacionEnum.L03;
          case "L13" : return TipoLiquidacionEnum.L13;
          case "L90" : return TipoLiquidacionEnum.L90;
          case "L91" : return TipoLiquidacionEnum.L91;
          default: return TipoLiquidacionEnum.L00;
          
        }
      }
    }

    /// <summary>
    /// Código 9 del fichero DCL de TGSS.
    /// </summary>
    public DateTime? FechaControlLiquidacion { get; set; }

    /// <summary>
    /// Código 10 del fichero DCL de TGSS.
    /// </summary>
    public DateTime? FechaRecaudacion { get; set; }

    /// <summary>
    /// Código 11 del fichero DCL de TGSS.
    /// </summary>
    public string CuotaALiquidar { get; set; }

    /// <summary>
    /// Convierte el código del tipo de DCL Total/Exonerada/No exonerada en el correspondiente a la referencia RD
    /// totales/ParcialExonerada/ParcialNoExonerada/
    /// </summary>
    public TipoDCLRLCEnum? TipoDCLRLC
    {
      get
      {
        // Null, and any text other than the three exact literals (case and spacing included), maps
        // to Totales, so the property never actually returns null despite its nullable type.
        var cuotaLiquidar = this.CuotaALiquidar;
        if (cuotaLiquidar != null)
          switch (cuotaLiquidar)
          {
            case "Total":
              return TipoDCLRLCEnum.Totales;
            case "Exonerada":
              return TipoDCLRLCEnum.ParcialExonerada;
            case "No exonerada":
              return TipoDCLRLCEnum.ParcialNoExonerada;
            default:
              return TipoDCLRLCEnum.Totales;
              
          }
        return TipoDCLRLCEnum.Totales;
      }
      
    }


    /// <summary>
    /// Código 12 del fichero DCL de TGSS.
    /// </summary>
    public decimal ImporteDCL { get; set; }

    /// <summary>
    /// Calculo del importe resuelto por liquidación calculada
    /// </summary>
    public decimal? ImporteCalculado { get; set; }

    /// <summary>
    /// Calculo del importe que figura en los ficheros TC1 y 2 paa la liquidación calculada
    /// </summary>
    public decimal? ImporteCalculadoTC1 { get; set; }

    /// <summary>
    /// Flag que indica sin el importe de la liquidación coincide en DCL y el calculado
    /// </summary>
    public bool ConfirmarLiquidacion
    {
      get { return confirmarLiquidacion; }
      set
      {
        // The equality guard keeps repeated assignments from raising notifications and avoids
        // redundant refreshes in bound views.
        if (value != confirmarLiquidacion)
        {
          confirmarLiquidacion = value;
          NotifyOfPropertyChange(() => ConfirmarLiquidacion);
        }
      }
    }

    /// <summary>
    /// Si los importe de DCL y el calculado en bd son diferentes
    /// </summary>
    public bool ImporteDCLYCalculadoNoCoinciden
    {
      get { return importeDCLYCalculadoNoCoinciden; }
      set
      {
        // Unlike the other flags, this setter raises the change notification on every assignment,
        // even when the value is unchanged, so bound views refresh each time it is set.
        importeDCLYCalculadoNoCoinciden = value;
        NotifyOfPropertyChange(() => ImporteDCLYCalculadoNoCoinciden);
      }
    }

    /// <summary>
    /// Si los importe de RLC y el calculado en bd son diferentes
    /// </summary>
    public bool ImporteRLCYCalculadoNoCoinciden
    {
      get { return importeRLCYCalculadoNoCoinciden; }
      set
      {
        // Raises the notification on every assignment, even when the value is the same, matching
        // the DCL mismatch flag rather than the guarded setters.
        importeRLCYCalculadoNoCoinciden = value;
        NotifyOfPropertyChange(() => ImporteRLCYCalculadoNoCoinciden);
      }
    }

    /// <summary>
    /// Indica si la liquidación ya ha sido confirmada y creada en la BBDD maestra
    /// </summary>
    public bool Confirmado
    {
      get { return confirmado; }
      set
      {
        if (value != confirmado)
        {
          confirmado = value;
          NotifyOfPropertyChange(() => Confirmado);
        }
      }
    }

    /// <summary>
    /// Indica si se deben solicitar los cálculos de líquidación
    /// </summary>
    public bool SolicitarCalculos
    {
      get { return solicitarCalculos; }
      set
      {
        if (value != solicitarCalculos)
        {
          solicitarCalculos = value;
          NotifyOfPropertyChange(() => SolicitarCalculos);
        }
      }
    }


    /// <summary>
    /// Lineas del DCL
    /// </summary>
    public ObservableCollection<InfoLineaDCLDto> Lineas
    {
      get
      {
        // Created lazily so readers never get null, even after the setter was given null; the next
        // read then replaces it with a new empty collection.
        if (lineas == null)
          lineas = new ObservableCollection<InfoLineaDCLDto>();
        return lineas;
      }
      set
      {
        // Replacing the collection notifies the list screen; adding or removing lines is reported
        // by the collection itself.
        lineas = value;
        NotifyOfPropertyChange(() => Lineas);
      }
    }


    /// <summary>
    /// Plain property with no notification; changes made after binding are not shown until the view
    /// reads it again.
    /// </summary>
    public decimal ImporteRLC { get; set; }
    
    public string ModalidadPago { get; set; }

    #endregion //Cabecera del fichero de respuesta


    /// <summary>
    /// Plain auto-property: replacing the collection raises no change notification, so bound views
    /// only see changes made inside the current collection.
    /// </summary>
    public ObservableCollection<InfoTrabajadorSiltraDto> Trabajadores { get; set; }

    public bool IsSelected
    {
      get { return isSelected; }

      set
      {
        // Notifies only on an actual change, so selecting an already selected item raises nothing.
        if (isSelected != value)
        {
          isSelected = value;
          this.NotifyOfPropertyChange(() => IsSelected);
        }
      }
    }


    /// <summary>
    /// Para determinar de puede ser seleccionado o no
    /// </summary>
    public bool IsSelectable
    {
      get { return isSelectable; }

      set
      {
        // Starts false, so an item cannot be selected until this is set explicitly; the flag
        // itself does not stop IsSelected from being set.
        if (isSelectable != value)
        {
          isSelectable = value;
          this.NotifyOfPropertyChange(() => IsSelectable);
        }
      }
    }

    private ObservableCollection<InfoLineaDCLDto> lineas;
  }
}
