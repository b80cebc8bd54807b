/*
 * BonificacionNomina holds one bonus or reduction applied in a payroll, with its amounts, dates
 * and numeric code. It also holds the LineaBonificacionNomina lines that carry the bonus onto
 * individual concepts. AnyadirLineaBonificacion links each new line back to this bonus and adds
 * its Importe to the running total. The exemption properties classify the bonus purely by fixed
 * sets of Codigo values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Bonificaciones que se abonaran en una nómina
    /// </summary>
    public class BonificacionNomina : Entity
    {
        /// <summary>
        /// Constructor protegido.
        /// </summary>
        protected internal BonificacionNomina()
        {
            // Starting with an empty list lets lines be added straight after creation.
            // AnyadirLineaBonificacion still re-creates the list if it is later set to null.
            Lineas = new List<LineaBonificacionNomina>();
        }

        public decimal Importe { get; set; }

        public decimal Cantidad { get; set; }

        public decimal Valor { get; set; }

        public string Descripcion { get; set; }

        public DateTime FechaAplicacion { get; set; }

        public DateTime Inicio { get; set; }

        public DateTime Fin { get; set; }

        public int Codigo { get; set; }

        public int ClaveIncentivo { get; set; }

        public int Identificador { get; set; }
        
        /// <summary>
        /// Lineas que representan a esta bonificacion en la nomina
        /// </summary>
        public virtual IList<LineaBonificacionNomina> Lineas { get; set; }

        public TipoBonificacionEnum Tipo { get; set; }

        /// <summary>
        /// Throws on null, and ignores a line already in Lineas, so that line's Importe is never
        /// counted twice. Importe accumulates on top of any value already set: lines of 40 and 25
        /// added to a bonus starting at 0 leave Importe at 65.
        /// </summary>
        public void AnyadirLineaBonificacion(LineaBonificacionNomina linea)
        {
            if (linea == null)
            {
                throw new ArgumentNullException("linea");
            }

            if (Lineas == null)
            {
                Lineas = new List<LineaBonificacionNomina>();
            }
            if (!Lineas.Contains(linea))
            {
                Lineas.Add(linea);
                linea.WithBonificacion(this);
                Importe += linea.Importe;
            }
        }
        
        public decimal DiasAltaBonificados { get; set; }

        public decimal DiasBajaBonificados { get; set; }

        public decimal DiasBajaEREBonificados{ get; set; }

        /// <summary>
        /// True only for the seven listed codes; this set shares no code with
        /// ExoneracionCuotasMenor100.
        /// </summary>
        public  bool ExoneracionCuotasTotal 
        { 
                 get { return (Codigo == 435 || Codigo == 437 || Codigo == 459 || Codigo == 461 || 
                               Codigo == 481 || Codigo == 483 || Codigo == 561); }
        }
        public  bool ExoneracionCuotasMenor100
        {
            get
            {
                // Codes 438 through 458 form one unbroken run here, with 436 apart from it. Code
                // 491 falls in neither set, so it gives false for both exemption properties.
                return (Codigo == 436 || Codigo == 438 || (Codigo >= 439 &&  Codigo <= 446 ) || 
                        (Codigo >= 447 && Codigo <= 458 ) || Codigo == 460 || (Codigo >= 462 && Codigo <= 480 ) || Codigo == 482 || 
                        (Codigo >= 484 && Codigo <= 490 ) || 
                        (Codigo >= 492 && Codigo <= 495 ) || Codigo == 562);           
            }
        }

        public bool ExoneracionCuotas
        {
            get
            {
                return ExoneracionCuotasTotal || ExoneracionCuotasMenor100;
            }
        }

        public bool AplicaContingenciasComunesExceptoIT
        {
            get
            {
                // Only code 116 makes this true, independently of the exemption properties.
                return Codigo == 116;
            }
        }
    }
}
