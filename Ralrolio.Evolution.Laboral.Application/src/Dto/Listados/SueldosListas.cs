/*
 * Bundles six lists of payroll domain entities (nominas, pagas extra, finiquitos, atrasos, bonus
 * and liquidaciones) into one data-contract object so they travel together through serialization.
 * Only the private fields are marked [DataMember], so the serializer reads and writes them
 * directly and never runs the property setters. Nothing here creates the lists, so each property
 * returns null until a caller or the serializer assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    [DataContract]
    public class SueldosListas
    {
        #region campos

        /// <summary>
        /// Serialized by field; callers reach it through Nominas, and the other five fields follow
        /// the same pattern.
        /// </summary>
        [DataMember]
        private List<Nomina> nominas;

        [DataMember]
        private List<ReciboPagaExtra> pagasExtra;

        [DataMember]
        private List<ReciboFiniquito> finiquitos;

        [DataMember]
        private List<DatosAtraso> datosAtrasos;

        [DataMember]
        private List<Bonus> bonus;

        [DataMember]
        private List<DatosLiquidacion> datosLiquidacion;

        #endregion campos

        #region Propiedades

        public List<Nomina> Nominas
        {
            get { return nominas; }
            set
            {
                // Compares references, not contents: assigning the same list instance is skipped,
                // while a different list with equal items replaces the old one. The setter raises
                // no notification, so the guard only avoids a redundant store.
                if (value != nominas)
                {
                    nominas = value;
                }
            }
        }

        public List<ReciboPagaExtra> PagasExtra
        {
            get { return pagasExtra; }
            set
            {
                if (value != pagasExtra)
                {
                    pagasExtra = value;
                }
            }
        }

        public List<ReciboFiniquito> Finiquitos
        {
            get { return finiquitos; }
            set
            {
                if (value != finiquitos)
                {
                    finiquitos = value;
                }
            }
        }

        public List<DatosAtraso> DatosAtrasos
        {
            get { return datosAtrasos; }
            set
            {
                if (value != datosAtrasos)
                {
                    datosAtrasos = value;
                }
            }
        }

        public List<Bonus> Bonus
        {
            get { return bonus; }
            set
            {
                if (value != bonus)
                {
                    bonus = value;
                }
            }
        }

        public List<DatosLiquidacion> DatosLiquidacion
        {
            get { return datosLiquidacion; }
            set
            {
                if (value != datosLiquidacion)
                {
                    datosLiquidacion = value;
                }
            }
        }

        #endregion 
    }
}
