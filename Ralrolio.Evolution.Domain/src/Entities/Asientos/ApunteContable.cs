/*
 * Holds one line of an accounting entry. The line has a number, a date, a document, a concept and
 * a counterpart account, with links to a cost centre and to a company subaccount. Debe and Haber
 * are both nullable, so either side of the amount can be left empty.
 */
using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    using System;
    
    
    
    public class ApunteContable : Entity
    {
        /// <summary>
        /// Because this constructor is protected internal, only code in this assembly or a derived
        /// class can create an entry line.
        /// </summary>
        protected internal ApunteContable()
        {
        }
    
        public int NumeroApunte { get; set; }
        public System.DateTime Fecha { get; set; }
        public string Documento { get; set; }
        public string SubcuentaLaboral { get; set; }
        public string Contrapartida { get; set; }
        public string Concepto { get; set; }
        public Nullable<decimal> Debe { get; set; }
        public Nullable<decimal> Haber { get; set; }
        public string Factura { get; set; }
        public string TituloSubcuenta { get; set; }

        public virtual string Referencia { get; set; }

        public virtual Entities.Maestros.CentroDeCoste CentroDeCoste { get; set; }
        
        public string Auxiliar1 { get; set; }
        
        public string Auxiliar2 { get; set; }

        public virtual Entities.Maestros.CuentaContableEmpresa Subcuenta { get; set; }
    }
}
