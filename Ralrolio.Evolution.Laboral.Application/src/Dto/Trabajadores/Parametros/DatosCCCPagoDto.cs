/*
 * Represents one bank account used to pay a worker. It holds the account code, IBAN, SWIFT, bank,
 * an excess flag and two amounts that exclude each other. The IBAN is recomputed by
 * TrabajadorFactory.CalcularIBAN whenever the account code or the bank changes. That call writes
 * straight into the backing field by reference, and the change is then announced by hand.
 * Assigning a bank can also fill in the SWIFT code from the bank's SWIFTBIC.
 */
using System;
using System.Globalization;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros
{
    [MapFrom(typeof(DatosCCCPago))]
    public class DatosCCCPagoDto : BaseDto
    {
        private string codigoCuenta;
        /// <summary>
        /// Validation requires exactly 20 characters: the minimum and maximum are both 20.
        /// </summary>
        [StringLength(20, MinimumLength = 20)]
        public string CodigoCuenta
        {
            get
            {
                return codigoCuenta;
            }
            set
            {
                if (value == codigoCuenta) return;
                codigoCuenta = value;
                NotifyOfPropertyChange(() => CodigoCuenta);
                
                // The field is passed by ref, so the factory bypasses the CodigoIban setter and
                // its notification. That is why CodigoIban is notified explicitly on the next
                // line.
                TrabajadorFactory.CalcularIBAN(codigoCuenta, ref codigoIban);
                NotifyOfPropertyChange(() => CodigoIban);
            }
        }
        private string codigoIban;
        [IBANIsValid(true)]
        public string CodigoIban
        {
            get
            {
                // Readers get an empty string for null and an upper-cased IBAN otherwise, while
                // the setter's equality check compares against the raw stored field.
                return string.IsNullOrEmpty(codigoIban) ? string.Empty : codigoIban.ToUpper();
            }
            set
            {
                if (value == codigoIban) return;
                codigoIban = value;
                NotifyOfPropertyChange(() => CodigoIban);

            }
        }
        private string codigoSwift;
        [StringLength(11, MinimumLength = 8)]
        public string CodigoSwift
        {
            get
            {
                return codigoSwift;
            }
            set
            {
                if (value == codigoSwift) return;
                codigoSwift = value;
                NotifyOfPropertyChange(() => CodigoSwift);

            }
        }

        private decimal? importe;
        public decimal? Importe
        {
            get
            {
                return importe;
            }
            set
            {
                // Nullable Equals copes with a null value here, so clearing an already null amount
                // returns early.
                if (value.Equals(importe)) return;
                importe = value;
                // A non-null Importe clears ImporteFijo and a non-null ImporteFijo clears Importe.
                // Assigning null clears nothing, and the nested null assignment ends at the other
                // setter without recursing back.
                if(value!=null) ImporteFijo = null;
                NotifyOfPropertyChange(() => Importe);
            }
        }

        private decimal? importeFijo;
        public decimal? ImporteFijo
        {
            get
            {
                return importeFijo;
            }
            set
            {
                if (value.Equals(importeFijo)) return;
                importeFijo = value;
                if (value != null) Importe = null;
                NotifyOfPropertyChange(() => ImporteFijo);
            }
        }

        private bool excesos;
        public bool Excesos
        {
            get
            {
                return excesos;
            }
            set
            {
                if (value == excesos) return;
                excesos = value;
                NotifyOfPropertyChange(() => Excesos);
            }
        }

        private BancoDto banco;
        public BancoDto Banco
        {
            get
            {
                return banco;
            }
            set
            {
                //Este parche es para visualizar siempre el código swift en caso de que el banco tenga uno y el dto se haya mandado desde el servidor sin el código swift
                bool parcheswift = false; 
                // True when there is no SWIFT yet and the bank has one, or when the current SWIFT
                // equals the bank's. A SWIFT that differs from the bank's is therefore left
                // untouched.
                if(value!=null)
                    parcheswift = (string.IsNullOrEmpty(CodigoSwift) && value != null && !string.IsNullOrEmpty(value.SWIFTBIC)) || (!string.IsNullOrEmpty(CodigoSwift) && !string.IsNullOrEmpty(value.SWIFTBIC) && value.SWIFTBIC.CompareTo(CodigoSwift) == 0);
                // Bank references are compared directly, and assigning the same bank stops here
                // after the SWIFT check has been computed.
                if (banco == value) return;
                banco = value;
                if (banco != null && (string.IsNullOrEmpty(CodigoSwift)  || parcheswift))
                    CodigoSwift = banco.SWIFTBIC;

                NotifyOfPropertyChange(() => Banco);
                // The IBAN is rebuilt from the current account code after a bank change, again
                // through the field, so CodigoIban is notified by hand.
                TrabajadorFactory.CalcularIBAN(CodigoCuenta, ref codigoIban);
                NotifyOfPropertyChange(() => CodigoIban);
            }
        }

        public decimal maximoImporte;
        public decimal MaximoImporte
        {
            get
            {
                // Zero means no limit: it is replaced by decimal.MaxValue and stored, so a 0
                // written directly into the public field is also turned into MaxValue on the next
                // read.
                if (maximoImporte == 0)
                {
                    maximoImporte = decimal.MaxValue;
                }
                return maximoImporte;
            }
            set {
                maximoImporte = value;
                NotifyOfPropertyChange(()=> MaximoImporte);
            }
        }
                
        public override string ToString()
        {
            // Produces "SWIFT - IBAN", using the upper-cased IBAN from the getter.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", CodigoSwift, CodigoIban);
        }

    }
}
