/*
 * Bindable object mapped from the ClausulaContratoCentro entity. It links one master clause with
 * an applied flag and an order number. Each setter raises a change notification only when the
 * value really changes. New instances start as applied.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(ClausulaContratoCentro))]
    public class ClausulaContratoCentroDto : BaseDto
    {
        ClausulaContratoDto clausulaContratoMaestro;

        public ClausulaContratoCentroDto()
        {
            // New clauses count as applied unless a caller turns the flag off.
            IsApplied = true;
        }

        [ExplicitExpansion]
        [Required(ErrorMessage = "Debe seleccionar una cláusula maestra")]
        public ClausulaContratoDto ClausulaContratoMaestro
        {
            set
            {
                // Null is ignored, so once a master clause is set it cannot be cleared through
                // this property; the Required message applies only while none was ever set.
                if (value != clausulaContratoMaestro && value != null)
                {
                    clausulaContratoMaestro = value;
                    NotifyOfPropertyChange(() => ClausulaContratoMaestro);
                }
            }
            get { return clausulaContratoMaestro; }
        }
        private bool isApplied;

        public bool IsApplied
        {
            get { return isApplied; }
            set { if (value != isApplied) { isApplied = value; NotifyOfPropertyChange(() => IsApplied); }; }
        }
        private int numeroOrden;
        public int NumeroOrden
        {
            get { return numeroOrden; }
            set { if (value != numeroOrden) { numeroOrden = value; NotifyOfPropertyChange(() => NumeroOrden); }; }
        }

        /// <summary>
        /// Shows the master clause's own text, or an empty string when no master is set, so an
        /// unfinished row displays blank.
        /// </summary>
        public override string ToString()
        {
            if (ClausulaContratoMaestro != null)
                return String.Format(CultureInfo.CurrentCulture, ClausulaContratoMaestro.ToString());
            else return string.Empty;
        }
    }
}
