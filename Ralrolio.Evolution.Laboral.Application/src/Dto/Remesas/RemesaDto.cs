/*
 * Holds a payment remittance for binding and change notification: order number, period, payment
 * date, method, bank account, company and the workers with their amounts. Eight flags choose what
 * is being paid. Anticipos and EmbargosJudiciales each exclude every other flag. The remaining six
 * can be combined freely, and setting any of them clears those two. Each change to Periodo or to a
 * flag rebuilds Concepto, the transfer text, from scratch. The total Importe is recomputed from
 * the workers on every read.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Remesas
{
  [MapFrom(typeof(Domain.Entities.Remesas.Remesa))]
  public class RemesaDto : BaseDto
  {
    [DataMember]
    private int numeroOrden;
    [DataMember]
    private DateTime periodo;
    [DataMember]
    private DateTime fechaPago;
    [DataMember]
    private MetodoPagoEnum metodoPago;
    [DataMember]
    private string concepto;
    [DataMember]
    private bool refundirTransferencias;
    [DataMember]
    private bool utilizarCuentaBancoCentroTrabajador;
    [DataMember]
    private EstadoRemesaEnum estado;

    [DataMember]
    private bool nominasDelPeriodo;
    [DataMember]
    private bool pagasExtra;
    [DataMember]
    private bool atrasos;
    [DataMember]
    private bool bonus;
    [DataMember]
    private bool anticipos;
    [DataMember]
    private bool embargosJudiciales;
    [DataMember]
    private bool finiquitosImportesNominas;
    [DataMember]
    private bool finiquitosImportesLiquidacion;

    [DataMember]
    private EmpresaLaboralListadoDto empresaLaboral;
    [DataMember]
    private CuentaBancoDto cuentaBanco;

    [DataMember]
    private ObservableCollection<TrabajadorRemesaDto> trabajadores;

    [DataMember]
    public bool isSelected = false;

    /// <summary>
    /// Consolidated transfers start switched on. Only the collection created here gets the
    /// NotifyCollectionChanged subscription, because the Trabajadores setter does not subscribe a
    /// new collection.
    /// </summary>
    public RemesaDto()
    {
      refundirTransferencias = true;
      trabajadores = new ObservableCollection<TrabajadorRemesaDto>();
      trabajadores.CollectionChanged += NotifyCollectionChanged;
    }

    public int NumeroOrden
    {
      get => numeroOrden;
      set
      {
        if (value != numeroOrden)
        {
          numeroOrden = value;
          NotifyOfPropertyChange("NumeroOrden");
        }
      }
    }

    /// <summary>
    /// The comparison uses the incoming value, but the stored value has been passed through
    /// StartOfMonth. So a value that differs from the stored one only in what StartOfMonth removes
    /// still counts as a change: it stores the same period again, notifies, and rebuilds Concepto.
    /// </summary>
    public DateTime Periodo
    {
      get => periodo;
      set
      {
        if (value != periodo)
        {
          periodo = value.StartOfMonth();
          NotifyOfPropertyChange("Periodo");
          // Concepto ends with the month of Periodo, so it has to be rebuilt after every period
          // change.
          SetConceptoTransferencia();
        }
      }
    }

    public DateTime FechaPago
    {
      get => fechaPago;
      set
      {
        if (value != fechaPago)
        {
          // The stored value goes through StartOfDay, so reading back may return something other
          // than what was assigned.
          fechaPago = value.StartOfDay();
          NotifyOfPropertyChange("FechaPago");
        }
      }
    }

    public MetodoPagoEnum MetodoPago
    {
      get => metodoPago;
      set
      {
        if (value != metodoPago)
        {
          metodoPago = value;
          NotifyOfPropertyChange("MetodoPago");
        }
      }
    }

    public string Concepto
    {
      get => concepto;
      set
      {
        if (value != concepto)
        {
          concepto = value;
          NotifyOfPropertyChange("Concepto");
        }
      }
    }

    public bool RefundirTransferencias
    {
      get => refundirTransferencias;
      set
      {
        if (value != refundirTransferencias)
        {
          refundirTransferencias = value;
          NotifyOfPropertyChange("RefundirTransferencias");
        }
      }
    }

    public bool UtilizarCuentaBancoCentroTrabajador
    {
      get => utilizarCuentaBancoCentroTrabajador;
      set
      {
        if (value != utilizarCuentaBancoCentroTrabajador)
        {
          utilizarCuentaBancoCentroTrabajador = value;
          NotifyOfPropertyChange("UtilizarCuentaBancoCentroTrabajador");
        }
      }
    }

    public EstadoRemesaEnum Estado
    {
      get => estado;
      set
      {
        if (value != estado)
        {
          estado = value;
          NotifyOfPropertyChange("Estado");
        }
      }
    }

    public bool NominasDelPeriodo
    {
      get => nominasDelPeriodo;
      set
      {
        if (value != nominasDelPeriodo)
        {
          nominasDelPeriodo = value;

          // When a regular payment type is switched on, the two exclusive types are cleared. The
          // fields are written directly rather than through their setters, so no setter runs again
          // and Concepto is rebuilt only once, below. Switching the flag off clears nothing. The
          // same pattern is repeated in PagasExtra, Atrasos, Bonus and both Finiquitos flags.
          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("NominasDelPeriodo");
          SetConceptoTransferencia();
        }
      }
    }

    public bool PagasExtra
    {
      get => pagasExtra;
      set
      {
        if (value != pagasExtra)
        {
          pagasExtra = value;

          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("PagasExtra");
          SetConceptoTransferencia();
        }
      }
    }

    public bool Atrasos
    {
      get => atrasos;
      set
      {
        if (value != atrasos)
        {
          atrasos = value;

          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("Atrasos");
          SetConceptoTransferencia();
        }
      }
    }

    public bool Bonus
    {
      get => bonus;
      set
      {
        if (value != bonus)
        {
          bonus = value;

          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("Bonus");
          SetConceptoTransferencia();
        }
      }
    }

    public bool Anticipos
    {
      get => anticipos;
      set
      {
        if (value != anticipos)
        {
          anticipos = value;

          // Advances exclude every other payment type, so turning this on clears all seven other
          // flags. For example, with NominasDelPeriodo and Bonus set, setting Anticipos leaves
          // Anticipos as the only flag that is true. Setting any regular flag afterwards clears
          // Anticipos again.
          if (value)
          {
            nominasDelPeriodo = false;
            NotifyOfPropertyChange(() => NominasDelPeriodo);
            pagasExtra = false;
            NotifyOfPropertyChange(() => PagasExtra);
            atrasos = false;
            NotifyOfPropertyChange(() => Atrasos);
            bonus = false;
            NotifyOfPropertyChange(() => Bonus);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
            finiquitosImportesNominas = false;
            NotifyOfPropertyChange(() => FiniquitosImportesNominas);
            finiquitosImportesLiquidacion = false;
            NotifyOfPropertyChange(() => FiniquitosImportesLiquidacion);
          }

          NotifyOfPropertyChange("Anticipos");
          SetConceptoTransferencia();
        }
      }
    }

    public bool EmbargosJudiciales
    {
      get => embargosJudiciales;
      set
      {
        if (value != embargosJudiciales)
        {
          embargosJudiciales = value;

          // Judicial garnishments are exclusive in the same way as Anticipos: turning this on
          // clears the other seven flags, including Anticipos.
          if (value)
          {
            nominasDelPeriodo = false;
            NotifyOfPropertyChange(() => NominasDelPeriodo);
            pagasExtra = false;
            NotifyOfPropertyChange(() => PagasExtra);
            atrasos = false;
            NotifyOfPropertyChange(() => Atrasos);
            bonus = false;
            NotifyOfPropertyChange(() => Bonus);
            finiquitosImportesNominas = false;
            NotifyOfPropertyChange(() => FiniquitosImportesNominas);
            finiquitosImportesLiquidacion = false;
            NotifyOfPropertyChange(() => FiniquitosImportesLiquidacion);
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
          }

          NotifyOfPropertyChange("EmbargosJudiciales");
          SetConceptoTransferencia();
        }
      }
    }

    public bool FiniquitosImportesNominas
    {
      get => finiquitosImportesNominas;
      set
      {
        if (value != finiquitosImportesNominas)
        {
          finiquitosImportesNominas = value;

          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("FiniquitosImportesNominas");
          SetConceptoTransferencia();
        }
      }
    }

    public bool FiniquitosImportesLiquidacion
    {
      get => finiquitosImportesLiquidacion;
      set
      {
        if (value != finiquitosImportesLiquidacion)
        {
          finiquitosImportesLiquidacion = value;

          if (value)
          {
            anticipos = false;
            NotifyOfPropertyChange(() => Anticipos);
            embargosJudiciales = false;
            NotifyOfPropertyChange(() => EmbargosJudiciales);
          }

          NotifyOfPropertyChange("FiniquitosImportesLiquidacion");
          SetConceptoTransferencia();
        }
      }
    }

    [IsRequired]
    public EmpresaLaboralListadoDto EmpresaLaboral
    {
      get => empresaLaboral;
      set
      {
        if (value != empresaLaboral)
        {
          empresaLaboral = value;
          NotifyOfPropertyChange("EmpresaLaboral");
          // EmpresaLaboralString is derived from EmpresaLaboral, so it is notified together with
          // it.
          NotifyOfPropertyChange(() => EmpresaLaboralString);
        }
      }
    }

    /// <summary>
    /// Returns an empty string when no company is set, and otherwise returns the company's
    /// ToString.
    /// </summary>
    public string EmpresaLaboralString
    {
      get
      {
        if (empresaLaboral == null)
        {
          return string.Empty;
        }
        return empresaLaboral.ToString();
      }
    }

    /// <summary>
    /// A plain value that nothing in this class keeps in step with EmpresaLaboral.
    /// </summary>
    [DataMember]
    public int EmpresaLaboralId { get; set; }

    [DataMember]
    public string IBAN { get; set; }

    [IsRequired]
    public CuentaBancoDto CuentaBanco
    {
      get => cuentaBanco;
      set
      {
        if (value != cuentaBanco)
        {
          cuentaBanco = value;
          NotifyOfPropertyChange("CuentaBanco");

          // The account's IBAN is copied on assignment. Setting the account to null leaves the
          // last IBAN in place.
          if (cuentaBanco != null)
          {
            IBAN = value.IBAN;
          }
        }
      }
    }

    public ObservableCollection<TrabajadorRemesaDto> Trabajadores
    {
      get => trabajadores;
      set
      {
        if (trabajadores != value)
        {
          trabajadores = value;
          NotifyOfPropertyChange("Trabajadores");
        }
      }
    }

    /// <summary>
    /// Rebuilds the transfer text in a fixed order. It starts with "PAGO DE ", then adds a word for
    /// Nominas, PagasExtra, EmbargosJudiciales or either Finiquitos flag, each followed by a slash,
    /// and then adds " DE " and the upper-cased month name of Periodo. Every assignment goes
    /// through the Concepto setter, so each step raises its own notification.
    /// </summary>
    private void SetConceptoTransferencia()
    {
      Concepto = string.Empty;

      if (string.IsNullOrEmpty(Concepto))
      {
        Concepto += "PAGO DE ";
      }

      // Atrasos, Bonus and Anticipos add no word. With only those flags set, the text goes
      // straight from "PAGO DE " to " DE " and the month.
      if (NominasDelPeriodo && !Concepto.Contains("NOMINA"))
      {
        Concepto += "NOMINA/";
      }

      if (PagasExtra && !Concepto.Contains("PAGA EXTRA"))
      {
        Concepto += "PAGA EXTRA/";
      }

      if (EmbargosJudiciales && !Concepto.Contains("EMBARGO JUDICIAL"))
      {
        Concepto += "EMBARGO JUDICIAL/";
      }

      // Both kinds of final settlement share a single word, so setting both flags still adds
      // "FINIQUITO/" only once.
      if (FiniquitosImportesNominas || FiniquitosImportesLiquidacion)
      {
        if (!Concepto.Contains("FINIQUITO"))
          Concepto += "FINIQUITO/";
      }

      // Removes the slash left after the last word. For example, "PAGO DE NOMINA/PAGA EXTRA/"
      // becomes "PAGO DE NOMINA/PAGA EXTRA" before the month is appended.
      if (Concepto != null && Concepto.Length > 0 && Concepto[Concepto.Length - 1] == '/')
      {
        Concepto = Concepto.Substring(0,Concepto.Length - 1);
      }

      if(!Concepto.Contains(" DE " + Periodo.Month.GetMonthName().ToUpper()))
      Concepto += " DE " + Periodo.Month.GetMonthName().ToUpper();
    }

    /// <summary>
    /// Returns true when at least one of the eight payment-type flags is set.
    /// </summary>
    public bool HasAnyCheckChecked()
    {
      return NominasDelPeriodo || PagasExtra || Atrasos || Bonus || Anticipos || EmbargosJudiciales || FiniquitosImportesNominas || FiniquitosImportesLiquidacion;
    }

    public decimal Importe
    {
      get
      {
        // Sums each worker's Importe at the moment of reading. It gives 0 for a null collection
        // and also for an empty one, and it does not use the per-category amounts.
        return Trabajadores?.Sum(x => x.Importe) ?? 0;
      }
    }

    public bool IsSelected
    {
      get => isSelected;
      set
      {
        if (value != isSelected)
        {
          isSelected = value;
          NotifyOfPropertyChange("IsSelected");
        }
      }
    }

    public override string ToString()
    {
      // Produces text such as "3 - PAGO DE NOMINA DE " followed by the month, from NumeroOrden and
      // Concepto.
      return string.Format("{0} - {1}",NumeroOrden, Concepto);
    }
  }
}
