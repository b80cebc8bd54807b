/*
 * Remesa describes a payment batch: its period, payment date, method, transfer options, state and
 * the company IBAN. Flags choose which kinds of amounts the batch pays, and it holds one
 * TrabajadorRemesa per worker entry.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Remesas
{
    public class Remesa : Entity
    {
        public int NumeroOrden { get; set; }

        public DateTime Periodo { get; set; }

        public DateTime FechaPago { get; set; }

        public MetodoPagoEnum MetodoPago { get; set; }

        public string Concepto { get; set; }

        public bool RefundirTransferencias { get; set; }

        public bool UtilizarCuentaBancoCentroTrabajador { get; set; }

        public EstadoRemesaEnum Estado { get; set; }

        /// <summary>
        /// These flags mark which sources of amounts the batch includes; this class itself never
        /// reads them.
        /// </summary>
        public bool NominasDelPeriodo { get; set; }

        public bool PagasExtra { get; set; }

        public bool Atrasos { get; set; }

        public bool Bonus { get; set; }

        public bool Anticipos { get; set; }

        public bool EmbargosJudiciales { get; set; }

        public bool FiniquitosImportesNominas { get; set; }

        public bool FiniquitosImportesLiquidacion { get; set; }

        public int EmpresaLaboralId { get; set; }

        /// <summary>
        /// Contendrá el iban de la empresa
        /// </summary>
        public string IBAN { get; set; }

        public virtual System.Collections.Generic.IList<TrabajadorRemesa> Trabajadores { get; set; }

        /// <summary>
        /// Throws on null and creates the list on first use. There is no duplicate check, so adding
        /// the same entry twice lists it twice. Returns the batch itself so calls can be chained.
        /// </summary>
        public Remesa AddTrabajador(TrabajadorRemesa trabajador)
        {
            if (trabajador == null)
            {
                throw new ArgumentNullException("trabajador");
            }

            if (Trabajadores == null)
            {
                Trabajadores = new System.Collections.Generic.List<TrabajadorRemesa>();
            }

            Trabajadores.Add(trabajador);
            return this;
        }
    }
}
